/*
 * Exports Tekla model objects and drawings for upload. OnInitialize must run first: it creates the
 * handle registry, caches the drawing list and turns drawing auto-fetch off, and OnCleanup
 * restores auto-fetch. When the settings are dirty, ProcessDocument writes the model objects to a
 * file, fits a minimal-area rotated box around their points, compares that box with other models'
 * stored volumes and registers the export as a linked file. ProcessTarget opens the drawing
 * matched to each sheet, writes it through WriteSheet, hashes its content, renders a preview and
 * adds an ElementRecord to the settings. DeleteDocument writes metadata from the registry and the
 * objects collected by ProcessDocument.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Tekla.Structures.Drawing;
using Tekla.Structures.DrawingInternal;

using Point = Tekla.Structures.Geometry3d.Point;

public sealed partial class DrawingExporter : UploadHandlerBase2<BasePointSettings>
{
	/// <summary>
	/// Model given to the constructor; it is used for grid building, object export, view lookup,
	/// the model path and metadata.
	/// </summary>
	private readonly Tekla.Structures.Model.Model model;
	/// <summary>
	/// Created in OnInitialize and handed to the object exporter, so its count reflects the
	/// exported handles; DeleteDocument reads it later, and OnCleanup sets it back to null.
	/// </summary>
	private HandleRegistry handleRegistry;
	/// <summary>
	/// The AutoFetch value seen at initialization, restored in OnCleanup.
	/// </summary>
	private bool previousAutoFetch;
	/// <summary>
	/// Drawings fetched once per run; ProcessTarget finds a sheet's drawing here instead of
	/// querying again.
	/// </summary>
	private List<Drawing> drawings;
	/// <summary>
	/// Filled by ProcessDocument and consumed by DeleteDocument, so DeleteDocument's metadata
	/// depends on an earlier export in the same run.
	/// </summary>
	private List<Tekla.Structures.Model.ModelObject> exportedObjects;

	public DrawingExporter(Tekla.Structures.Model.Model model)
		: base(ValidationState.GetName(), VersionProvider.GetProductVersion())
	{
		this.model = model;
	}

	/// <summary>
	/// Static, so indices persist across exporter instances for the life of the process; each new
	/// key takes the next number, for example 1, then 2.
	/// </summary>
	private static int nextFileIndex = 1;
	private static Dictionary<string, int> fileIndices = new Dictionary<string, int>();

	protected override bool TryGetError(out CommandFactory.Message error)
	{
		// Unconditionally reports an error with a fixed message and returns true.
		error = new CommandFactory.Message(StringPool.GetString(744485572), Array.Empty<object>());
		return true;
	}

	public override void OnInitialize(BasePointSettings settings)
	{
		base.OnInitialize(settings);
		handleRegistry = new HandleRegistry();
		previousAutoFetch = DrawingEnumeratorBase.AutoFetch;
		// Fetched while auto-fetch still has its previous value, before it is switched off.
		drawings = ModelHelpers2.GetDrawings();
		DrawingEnumeratorBase.AutoFetch = false;
	}

	protected override void OnCleanup()
	{
		handleRegistry = null;
		drawings?.Clear();
		exportedObjects?.Clear();
		DrawingEnumeratorBase.AutoFetch = previousAutoFetch;
		base.OnCleanup();
	}

	public override void ValidateDocument(FileItem file, BasePointSettings settings, IfcFileEntry entry, ModelUploadData data)
	{
		try
		{
			// Markups are built relative to the selected base point; a null or empty result only
			// logs a warning and writes no report.
			List<MarkupData> markups = GridBuilder.BuildGrid(model, data.Geometry, settings.SelectedBasePoint);
			if (markups == null || markups.Count == 0)
			{
				Logger.LogWarning(StringPool.GetString(744485635), null);
				return;
			}

			LinkedFile report = ReportWriter.WriteReport(file.OutputFolder, markups);
			if (report != null)
			{
				file.LinkedFiles.Add(report);
			}
		}
		catch (Exception ex)
		{
			// Every exception is logged and swallowed, so validation problems never abort the
			// upload.
			Logger.LogFatal(StringPool.GetString(744485714), ex);
		}
	}

	public override ExportResult ProcessTarget(FileItem file, BasePointSettings settings, SheetFileModel sheet, ModelUploadData data)
	{
		bool autoFetch = DrawingEnumeratorBase.AutoFetch;
		DrawingEnumeratorBase.AutoFetch = false;
		TempFileCopy tempCopy = new TempFileCopy();
		ExportResult result = null;
		try
		{
			tempCopy.LocateSourceFile();
			// Copies the located source file into a subfolder of the model's directory.
			tempCopy.CopyTo(Path.Combine(model.GetInfo().ModelPath, Path.Combine(new string[] { StringPool.GetString(744485736) })));
			// Matches the drawing whose identifier ID, as text, equals the sheet title; with no
			// match the drawing is null.
			Drawing drawing = drawings.FirstOrDefault(d => d.GetIdentifier().ID.ToString() == sheet.GetTitle());
			string contentHash = string.Empty;
			try
			{
				DrawingHandler.Instance.SetActiveDrawing(drawing, false);
			}
			catch (CannotPerformOperationDrawingNotUpToDateException ex)
			{
				// A drawing that is not up to date fails only this sheet; the finally block still
				// disposes the temp copy and closes the active drawing.
				Logger.LogError(StringPool.GetString(744485785) + sheet.Title + StringPool.GetString(744485814), ex);
				return ExportResult.Create(ExportStatus.FAILED, CommandFactory.DrawingNotUpToDate, true, sheet.GetNativeGuid());
			}

			// ExportDrawing returns a non-null result only on failure; null means the sheet was
			// handled or skipped as empty.
			result = ExportDrawing(file, tempCopy, sheet, drawing, settings, ref contentHash, data);
			if (result != null)
			{
				return result;
			}

			// RemoveIfEmpty records empty drawings here, so they return null without getting a
			// source guid or content hash.
			if (batch.SkippedDrawings.ContainsKey(sheet.GetNativeGuid()))
			{
				return null;
			}

			file.SourceGuid = sheet.GetNativeGuid();
			file.ModelGuid = data.Guid;
			file.ContentHash = contentHash;
		}
		catch (FileNotFoundException ex)
		{
			Logger.LogFatal(StringPool.GetString(744485840), ex);
			return ExportResult.Create(ExportStatus.FAILED, CommandFactory.ExportFailed, false, string.Empty);
		}
		catch (Exception ex)
		{
			Logger.LogFatal(StringPool.GetString(744485840), ex);
			return ExportResult.Create(ExportStatus.FAILED, CommandFactory.ExportFailed, false, string.Empty);
		}
		finally
		{
			// Runs on every exit, including the early returns inside the try block.
			tempCopy?.Dispose();
			DrawingHandler.Instance.CloseActiveDrawing(false);
		}

		DrawingEnumeratorBase.AutoFetch = autoFetch;
		return result;
	}

	public override ExportResult ProcessDocument(FileItem file, BasePointSettings settings, IfcFileEntry entry, ModelUploadData data)
	{
		string worldBounds = null;
		double tolerance = data.Tolerance;
		Vector32 geometry = data.Geometry;
		Vector32 anchor = data.Anchor;
		Logger.LogInfo(StringPool.GetString(744485870), null);
		// With clean settings nothing is exported and the method returns null.
		if (settings.GetIsDirty())
		{
			Tekla.Structures.Model.UI.View view = ModelHelpers2.FindViewById(model, settings.SourceId);
			file.SetCadProgram(CadProgram.Tekla);
			Logger.LogWarning(StringPool.GetString(744484878) + view?.Name + StringPool.GetString(744394899), null);
			string fileName = StringPool.GetString(744484917);
			ModelObjectExporter exporter = new ModelObjectExporter(model);
			exporter.SetHandleRegistry(handleRegistry);
			List<Point> points = new List<Point>();
			// The exporter fills points with the exported coordinates; those points feed
			// ComputeOrientedBounds below.
			exportedObjects = exporter.Export(settings.IsMarked, Path.Combine(file.OutputFolder, fileName), points, 1f, GeometryExtensions.ToPoint(geometry));
			// An empty export fails, with a message that depends on whether only marked objects
			// were requested.
			if (exportedObjects.Count < 1)
			{
				if (!settings.IsMarked)
				{
					return ExportResult.Create(ExportStatus.FAILED, CommandFactory.NoObjectsFound, false, string.Empty);
				}

				return ExportResult.Create(ExportStatus.FAILED, CommandFactory.NoMarkedObjectsFound, false, string.Empty);
			}

			Logger.LogInfo(StringPool.GetString(744484901), null);
			string localBounds;
			// The negated geometry becomes the offset, 0.5 is the padding, and the tolerance
			// serves as the rotation into world space.
			ComputeOrientedBounds(points, -geometry, 0.5, anchor, tolerance, out localBounds, out worldBounds);
			// A 20-unit margin is added on every side of the world box, so models that lie near
			// each other still count as overlapping.
			BoundingBox2 exportBounds = ParseBounds(worldBounds, 20d);
			Logger.LogWarning(StringPool.GetString(744484940), null);
			int overlapping = 0;
			int separate = 0;
			// Volumes of the same building model are skipped, as are volumes with empty bounds; a
			// volume whose bounds fail to parse is ignored and counted in neither total.
			foreach (BoundingVolume volume in ServiceLocator2.GetInstance().GetVolumeRepository().GetVolumes(settings.EndTicks))
			{
				if (entry.GetBuildingModelId() != volume.GetModelId())
				{
					if (!string.IsNullOrEmpty(volume?.GetBounds()))
					{
						try
						{
							BoundingBox2 otherBounds = ParseBounds(volume.GetBounds(), 0d);
							if (exportBounds.Overlaps(otherBounds))
							{
								overlapping++;
							}
							else
							{
								separate++;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}

			// The user is asked only when at least one other volume exists and none overlap; a
			// Primary choice cancels, and any other answer or no answer continues.
			if (separate > 0 && overlapping == 0)
			{
				MessageBoxChoice? choice = MessageBoxService.ShowDialog(CommandFactory.MessageTitle.GetText(), string.Empty, CommandFactory.NoOverlapWarning.GetText(), CommandFactory.CancelButton.FormatText(), CommandFactory.ContinueButton.FormatText());
				if (choice.HasValue && choice.Value == MessageBoxChoice.Primary)
				{
					return ExportResult.Create(ExportStatus.FAILED, CommandFactory.UploadCanceled, false, string.Empty);
				}
			}

			int handleCount = handleRegistry.GetCount();
			// 16777216 is 2^24; at or above it the user sees a warning, but the export still
			// continues.
			if (handleCount >= 16777216)
			{
				MessageBoxButtonAction okButton = new MessageBoxButtonAction { Label = StringPool.GetString(744400983), Kind = MessageBoxButtonType.Primary };
				MessageBoxService.ShowMessage(CommandFactory.MessageTitle.GetText(), CommandFactory.LargeModelWarning.GetText(), MessageBoxIcon.Warning, () => { }, new MessageBoxButtonAction[] { okButton });
			}

			CachedPageElement element = new CachedPageElement(fileName, handleCount, exporter.GetExportedSize(), 0d, localBounds);
			element.UseFileNameOnly = true;
			// Only one linked file per item may use its bare file name; a second one throws, and
			// the message names both paths.
			if (file.LinkedFiles.Any(f => f.UseFileNameOnly))
			{
				throw new Exception(StringPool.GetString(744484971) + file.SourceGuid + StringPool.GetString(744485013) + file.LinkedFiles.First(f => f.UseFileNameOnly).FilePath + StringPool.GetString(744485031) + element.FilePath);
			}

			file.LinkedFiles.Add(element);
			file.MainFile = element.FilePath;
			file.SourceGuid = entry.GetNativeGuid();
			file.ExportedSize = exporter.GetExportedSize();
		}

		return null;
	}

	/// <summary>
	/// Tries sixteen rotations about the vertical Y axis (0, 0.1, … 1.5 radians). At each one it
	/// measures the X–Z extent of the points and keeps the angle with the smallest plan area; the
	/// height comes from the unrotated Y values. It writes the box once in the local frame and once
	/// after moving it by the offset, rotation and anchor into world space.
	/// </summary>
	private static void ComputeOrientedBounds(List<Point> points, Vector32 offset, double padding, Vector32 anchor, double rotation, out string localBounds, out string worldBounds)
	{
		Vector32 center = default(Vector32);
		double bestAngle = 0d;
		double bestWidth = double.MaxValue;
		double bestDepth = double.MaxValue;
		for (float angle = 0f; angle < Math.PI / 2; angle += 0.1f)
		{
			Angles turn = Angles.Rotation(-angle);
			Point2D min = new Point2D(double.MaxValue, double.MaxValue);
			Point2D max = new Point2D(double.MinValue, double.MinValue);
			foreach (Point point in points)
			{
				Vector32 rotated = turn.Apply(new Vector32(point.X, point.Y, point.Z));
				if (rotated.X < min.X)
				{
					min.X = rotated.X;
				}

				if (rotated.Z < min.Y)
				{
					min.Y = rotated.Z;
				}

				if (rotated.X > max.X)
				{
					max.X = rotated.X;
				}

				if (rotated.Z > max.Y)
				{
					max.Y = rotated.Z;
				}
			}

			double width = max.X - min.X;
			double depth = max.Y - min.Y;
			// The strict comparison keeps the earliest angle on ties; the centre is rotated back
			// by the same angle into the unrotated frame.
			if (width * depth < bestWidth * bestDepth)
			{
				bestWidth = width;
				bestDepth = depth;
				bestAngle = angle;
				center = Angles.Rotation(angle).Apply(new Vector32((min.X + max.X) / 2d, 0d, (min.Y + max.Y) / 2d));
			}
		}

		double maxY = double.MinValue;
		double minY = double.MaxValue;
		foreach (Point point in points)
		{
			if (point.Y < minY)
			{
				minY = point.Y;
			}

			if (point.Y > maxY)
			{
				maxY = point.Y;
			}
		}

		center.Y = (maxY + minY) / 2d;
		Vector32 size;
		// The longer plan side always becomes X. For example, width 2 and depth 5 at angle 0.3
		// give size (5, h, 2) and angle 0.3 plus a quarter turn (π/2 in single precision).
		if (bestWidth >= bestDepth)
		{
			size = new Vector32(bestWidth, maxY - minY, bestDepth);
		}
		else
		{
			size = new Vector32(bestDepth, maxY - minY, bestWidth);
			bestAngle += 1.5707963705062866;
		}

		// Padding is added once per axis, so each dimension grows by 0.5 in total, not 0.5 per
		// side.
		size += new Vector32(padding, padding, padding);
		// With no points no angle wins, because the area is infinite, so the centre keeps its
		// default value with Y equal to 0, and the size is forced to zero.
		if (points.Count == 0)
		{
			size = Vector32.Zero();
		}

		// Local-frame box, stored on the cached element; its format matches what ParseBounds reads
		// back.
		localBounds = StringPool.GetString(744485072) + center.ToFormattedString(StringPool.GetString(744485108)) + StringPool.GetString(744485096) + size.ToFormattedString(StringPool.GetString(744485108)) + StringPool.GetString(744485147) + bestAngle.ToString(StringPool.GetString(744485108), CultureInfo.InvariantCulture) + StringPool.GetString(744485126);
		bestAngle += rotation;
		center = anchor + Angles.Rotation(rotation).Apply(offset + center);
		worldBounds = StringPool.GetString(744485072) + center.ToFormattedString(StringPool.GetString(744485108)) + StringPool.GetString(744485096) + size.ToFormattedString(StringPool.GetString(744485108)) + StringPool.GetString(744485147) + bestAngle.ToString(StringPool.GetString(744485108), CultureInfo.InvariantCulture) + StringPool.GetString(744485126);
	}

	public override void DeleteDocument(FileItem file, BasePointSettings settings, IfcFileEntry entry)
	{
		Logger.LogInfo(StringPool.GetString(744386971), null);
		// Metadata depends on the registry and exportedObjects from ProcessDocument in the same
		// run.
		LinkedFile metadata = MetadataWriter.Write(model, file.OutputFolder, handleRegistry, exportedObjects);
		file.LinkedFiles.Add(metadata);
	}

	/// <summary>
	/// Reads a box element with centre, size and angle attributes and widens each size component by
	/// twice the margin; for example, margin 20 turns size 100 into 140. It returns an axis-aligned
	/// box grown around the rotated, halved corner offsets.
	/// </summary>
	private static BoundingBox2 ParseBounds(string xml, double margin)
	{
		XElement element = XElement.Parse(xml);
		if (element.Name.LocalName.ToLower() != StringPool.GetString(744485180))
		{
			throw new Exception(StringPool.GetString(744485162) + xml);
		}

		Vector32 center = Vector32.Parse(element.Attribute(StringPool.GetString(744390041)).Value);
		Vector32 size = Vector32.Parse(element.Attribute(StringPool.GetString(744390026)).Value) + new Vector32(margin * 2d, margin * 2d, margin * 2d);
		double angle = double.Parse(element.Attribute(StringPool.GetString(744388270)).Value, CultureInfo.InvariantCulture);
		Angles rotation = Angles.Rotation(angle);
		Vector32[] corners = new Vector32[]
		{
			new Vector32(-size.X, -size.Y, -size.Z),
			new Vector32(-size.X, size.Y, size.Z),
			new Vector32(size.X, 0d, -size.Z),
			new Vector32(size.X, 0d, size.Z)
		};
		BoundingBox2 bounds = new BoundingBox2();
		foreach (Vector32 corner in corners)
		{
			bounds.Expand(center + rotation.Apply(corner * 0.5));
		}

		return bounds;
	}

	private ExportResult ExportDrawing(FileItem file, TempFileCopy tempCopy, SheetFileModel sheet, Drawing drawing, BasePointSettings settings, ref string contentHash, ModelUploadData data)
	{
		double tolerance = data.Tolerance;
		Vector32 anchor = data.Anchor;
		// Rotation by the tolerance combined with translation to the anchor; CreateElementRecord
		// applies it to the sheet placement.
		Angles transform = Angles.Rotation(tolerance) * Angles.Translation(anchor);
		List<ScaledDrawingItem> items = new List<ScaledDrawingItem>();
		ContainerView sheetView = drawing.GetSheet();
		double? scale = null;
		ExportWriter writer = null;
		// Without a sheet view no writer is created, and the drawing fails below.
		if (sheetView != null)
		{
			string name = ModelHelpers2.CombineByMode(sheet.Title, sheet.GetSheetNumber(), settings.GetDocument().GetNameMode());
			writer = WriteSheet(tempCopy, DrawingHandler.Instance, sheetView, sheet.GetSortOrder(), name, file.OutputFolder, out scale, settings.GetLayoutRule().UsesCodes(), sheet.GetNativeGuid(), settings);
		}

		if (writer == null)
		{
			Logger.LogFatal(StringPool.GetString(744485198) + drawing.Name, null);
			return ExportResult.Create(ExportStatus.FAILED, CommandFactory.ExportFailed, true, sheet.GetNativeGuid());
		}

		Dictionary<string, string[]> attributes = new Dictionary<string, string[]>();
		string exportPath = Path.Combine(file.OutputFolder, writer.FilePath);
		// Only the first loaded catalog state is used for hashing, the empty check and the
		// preview.
		List<FileCatalog.CatalogState> states = FileCatalog.Load(exportPath, false, false, true, true, attributes, false, null);
		List<XmlElementBase2> elements = states[0].Elements;
		List<FileCatalog.CatalogEntry> entries = states[0].Entries;
		// The hash is computed before the empty check, so contentHash is set even for a drawing
		// that is then skipped.
		contentHash = ComputeContentHash(exportPath, entries, elements);
		bool isEmpty = RemoveIfEmpty(writer, drawing, sheetView, elements, sheet);
		if (!isEmpty)
		{
			// Keyed by the same guid as the sheet file, so the preview shares its base index.
			file.PreviewFile = GetUniqueFileName(sheet.GetNativeGuid(), file.OutputFolder, StringPool.GetString(744387971));
			string previewPath = Path.Combine(file.OutputFolder, file.PreviewFile);
			ViewConfiguration configuration = new ViewConfiguration();
			configuration.SetScene(new BoundingBox3(Point2D.Zero(), Point2D.Zero()));
			configuration.SetCamera(AnchorMode.Center);
			configuration.SetViewport(Viewport.Top);
			configuration.SetInitialized(true);
			PreviewRenderer.Render(elements, entries, previewPath, configuration);
			writer.note = StringPool.GetString(744384869);
			DefaultBinding preview = new DefaultBinding(file.PreviewFile);
			preview.UseFileNameOnly = true;
			// Same rule as in ProcessDocument: only one linked file may use its bare file name.
			if (file.LinkedFiles.Any(f => f.UseFileNameOnly))
			{
				throw new Exception(StringPool.GetString(744485231) + file.SourceGuid + StringPool.GetString(744485013) + file.LinkedFiles.First(f => f.UseFileNameOnly).FilePath + StringPool.GetString(744485031) + preview.FilePath);
			}

			file.LinkedFiles.Add(preview);
			file.MainFile = preview.FilePath;
			items.Add(writer);
			ApplyLabels(writer, drawing, settings.Scene.GetCommentLabel(), settings.Scene.GetTagLabel());
			ElementRecord record = CreateElementRecord(writer, drawing, sheet, settings, transform, anchor, tolerance);
			file.Element = record;
			settings.exports.Add(record);
		}

		// Runs whether or not the drawing was empty.
		settings.imports.AddRange(settings.Entries.Values);
		// items holds the writer only for non-empty drawings.
		file.LinkedFiles.AddRange(items);
		return null;
	}

	private static ExportWriter WriteSheet(TempFileCopy tempCopy, DrawingHandler handler, ContainerView sheetView, int? sortOrder, string name, string folder, out double? scale, bool useCodes, string nativeGuid, BasePointSettings settings)
	{
		// The name comes from the sheet's native guid, so repeated exports of one sheet reuse the
		// same base number.
		string fileName = GetUniqueFileName(nativeGuid, folder, StringPool.GetString(744485276));
		ExportWriter writer = CreateExportWriter(tempCopy, handler, folder, fileName, sheetView, sortOrder, name, out scale, useCodes);
		if (writer != null)
		{
			// Content is written only when the writer could be created; a null writer is passed
			// back to the caller.
			WriteSheetContent(writer, handler, sheetView, settings);
		}

		return writer;
	}

	/// <summary>
	/// Maps the key to a stable number, then appends a separator and counter while a file with that
	/// name exists: with index 3 it tries "3", then "3" plus separator plus "0", then "1". If
	/// probing throws, the error goes to the console and the current candidate is returned.
	/// </summary>
	private static string GetUniqueFileName(string key, string folder, string extension)
	{
		int index;
		if (!fileIndices.TryGetValue(key, out index))
		{
			index = nextFileIndex++;
			fileIndices.Add(key, index);
		}

		string baseName = index.ToString();
		int suffix = 0;
		string candidate = baseName;
		try
		{
			while (File.Exists(Path.Combine(folder, candidate + extension)))
			{
				candidate = baseName + StringPool.GetString(744360157) + (suffix++).ToString();
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
		}

		return candidate + extension;
	}

	/// <summary>
	/// MD5 over each catalog entry's XML, each followed by every element at the same depth; an
	/// element matches all entries of its depth and is hashed again for each.
	/// </summary>
	private static string ComputeContentHash(string path, List<FileCatalog.CatalogEntry> entries, List<XmlElementBase2> elements)
	{
		DateTime created = File.GetCreationTime(path);
		string createdText = created.ToString();
		// A BoundsShape attribute equal to the file's creation time, or one second earlier, is
		// blanked, so a time value written at export does not change the hash.
		DateTime earlier = created.AddSeconds(-1d);
		string earlierText = earlier.ToString();
		MD5 md5 = MD5.Create();
		foreach (FileCatalog.CatalogEntry entry in entries)
		{
			MemoryStream entryStream = new MemoryStream();
			entry.ToXml().Save(entryStream);
			byte[] bytes = entryStream.ToArray();
			md5.TransformBlock(bytes, 0, bytes.Length, null, 0);
			foreach (XmlElementBase2 element in elements)
			{
				MemoryStream elementStream = new MemoryStream();
				if (element.Depth == entry.Depth)
				{
					XElement xml = element.ToElement(false, 5);
					if (element is BoundsShape)
					{
						if (xml.Attribute(StringPool.GetString(744485362)).Value == createdText || xml.Attribute(StringPool.GetString(744485362)).Value == earlierText)
						{
							xml.SetAttributeValue(StringPool.GetString(744485362), string.Empty);
						}
					}

					xml.Save(elementStream);
					bytes = elementStream.ToArray();
					md5.TransformBlock(bytes, 0, bytes.Length, null, 0);
				}
			}
		}

		// Finishes the hash with an empty final block and returns the digest as hex.
		md5.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
		return HashHelper.BytesToHex(md5.Hash);
	}

	private bool RemoveIfEmpty(ExportWriter writer, Drawing drawing, ContainerView sheetView, List<XmlElementBase2> elements, SheetFileModel sheet)
	{
		BoundingBox3 bounds = FileCatalog.ComputeBounds(elements, false, false, null);
		// A bounds width below 1e-9 counts as empty; the drawing's name is then recorded under its
		// guid, which ProcessTarget checks, and the file is deleted with failures ignored.
		if (bounds.Size().X < 1e-9f)
		{
			Logger.LogInfo(StringPool.GetString(744485352) + (sheetView != null ? StringPool.GetString(744488452) : StringPool.GetString(744488465)) + StringPool.GetString(744411404) + drawing.Name, null);
			batch.SkippedDrawings[sheet.GetNativeGuid()] = drawing.Name;
			try
			{
				File.Delete(writer.FilePath);
			}
			catch (Exception)
			{
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// For each label, fixed text (second) takes priority over a property name (first); the
	/// property name has a pattern stripped before lookup. The tag is considered only once a
	/// comment has been set.
	/// </summary>
	private static void ApplyLabels(ExportWriter writer, Drawing drawing, LabelPair commentLabel, LabelPair tagLabel)
	{
		if (commentLabel == null)
		{
			return;
		}

		if (!string.IsNullOrEmpty(commentLabel.GetSecond()))
		{
			writer.comment = commentLabel.GetSecond();
		}
		else if (!string.IsNullOrEmpty(commentLabel.GetFirst()))
		{
			string propertyName = Regex.Replace(commentLabel.GetFirst(), StringPool.GetString(744488504), string.Empty);
			writer.comment = ModelHelpers2.GetPropertyValueText(drawing, propertyName);
		}

		if (string.IsNullOrEmpty(writer.comment) || tagLabel == null)
		{
			return;
		}

		if (!string.IsNullOrEmpty(tagLabel.GetSecond()))
		{
			writer.tag = tagLabel.GetSecond();
			return;
		}

		if (!string.IsNullOrEmpty(tagLabel.GetFirst()))
		{
			string propertyName = Regex.Replace(tagLabel.GetFirst(), StringPool.GetString(744488504), string.Empty);
			writer.tag = ModelHelpers2.GetPropertyValueText(drawing, propertyName);
		}
	}

	private static ElementRecord CreateElementRecord(ExportWriter writer, Drawing drawing, SheetFileModel sheet, BasePointSettings settings, Angles transform, Vector32 anchor, double tolerance)
	{
		DrawingKind kind = DrawingKind.Sheet;
		Angles rotation = Angles.Rotation(tolerance);
		// Placement goes through both rotation and translation; size and skew are only rotated,
		// because they are extents, not positions.
		Vector32 placement = transform.Apply(writer.placement);
		Vector32 size = rotation.Apply(writer.size);
		Vector32 skew = rotation.Apply(writer.skew);
		ElementRecord record = new ElementRecord { Subtitle = sheet.DrawingExternalId, Name = writer.code };
		// The weight is the writer's rotation plus the anchor's Y, or NaN when no rotation is set.
		record.SetWeight(writer.rotation.HasValue ? writer.rotation.Value + anchor.Y : double.NaN);
		record.Code = null;
		record.StartValue = new Vector32 { X = placement.X, Y = placement.Y, Z = placement.Z };
		record.EndValue = new Vector32 { X = size.X, Y = size.Y, Z = size.Z };
		record.LimitValue = new Vector32 { X = skew.X, Y = skew.Y, Z = skew.Z };
		record.Note = writer.comment;
		record.SetMemo(writer.tag);
		record.SetScore(writer.ScaleFactor);
		record.SetOwner(kind);
		record.SetActive(writer.Source != null);
		record.SetTitle(writer.DisplayName);
		if (settings.GetLayoutRule().UsesCodes())
		{
			record.Code = GetDrawingCode(drawing, sheet);
		}

		return record;
	}

	/// <summary>
	/// The three overrides below do no work; the per-sheet and per-document steps happen in the
	/// methods above.
	/// </summary>
	public override void ReleaseTarget(FileItem file, BasePointSettings settings, SheetFileModel sheet)
	{
	}

	public override void FinalizeDocument(FileItem file, BasePointSettings settings, IfcFileEntry entry, ModelUploadData data)
	{
	}

	public override void UpdateDocument(FileItem file, BasePointSettings settings, IfcFileEntry entry, ModelUploadData data)
	{
	}
}

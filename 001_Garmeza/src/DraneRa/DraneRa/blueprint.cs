/*
 * Reads drawings from several file formats into lists of DrawingDocument sheets of FormElement
 * entities, and writes entities back out as XML. For pdf, dgn, dwg and dxf, a helper returns a
 * TextReader of text records; LoadDrawing reads it line by line and dispatches on the first token
 * to readers that append to the current sheet, and each "TABLE" record starts a new sheet. dwfx,
 * dvg and dvgz files go to package and XML readers instead and skip the record loop. After
 * reading, each sheet is scaled, offset, clipped, filtered and given a View box from
 * CombineEntities. Polyline records pass through ApplyPattern, which clips them against the
 * sheet's HatchPattern and caches the grown pattern in that shared object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

internal class DrawingLoader {
	/// <summary>
	/// Lazily yields text entities that have non-empty text and sit on an existing layer whose IsOn
	/// flag is false. The layer lookup indexes layers directly, so Order must be -1 or below
	/// layers.Count; LoadDrawing resets larger orders to -1.
	/// </summary>
	public static IEnumerable<PathText> EnumerateEntities(List<FormElement> entities, List<Layer> layers) {
		foreach (FormElement current in entities) {
			PathText text = current as PathText;
			if (text != null && text.Text != null && text.Text != string.Empty && text.Order >= 0 && layers[text.Order] != null && !layers[text.Order].IsOn) {
				yield return text;
			}
		}
	}

	/// <summary>
	/// Picks a coordinate step so the larger side of the bounds fits in 16777215 steps. The default
	/// step gives a range of about 426.4 units; a 1000-unit-wide box exceeds it, so scale becomes
	/// 1000 / 16777215, about 5.96e-5.
	/// </summary>
	public static void ComputeScale(BoundingBox2 bounds, out double scale, out double tolerance) {
		scale = 0.0000254;
		double range = scale * 16777215;

		if (range < Math.Max(bounds.Size().X, bounds.Size().Y)) {
			scale = Math.Max(bounds.Size().X, bounds.Size().Y) / 16777215;
		}
		// The tolerance is the diagonal of one square step.
		tolerance = Math.Sqrt(2) * scale;
	}

	/// <summary>
	/// Grows one box over all entities. In layout mode each entity just attaches its layout. With a
	/// font loader, embedded blobs become font faces keyed by blob name, and a later text whose
	/// Label matches a loaded face is measured from its built glyph geometry. A blob must come
	/// before the text that uses it in the list. Any failure while loading or measuring is
	/// swallowed, and the entity falls back to AttachLayout.
	/// </summary>
	public static BoundingBox2 CombineEntities(List<FormElement> entities, bool skipText, bool useLayout, FontLoader fontLoader) {
		Dictionary<string, IBinaryReader> fonts = new Dictionary<string, IBinaryReader>();
		BoundingBox2 bounds = new BoundingBox2();

		foreach (FormElement entity in entities) {
			// Compares the exact runtime type, so types derived from PathText are not skipped.
			if (skipText && entity.GetType() == typeof(PathText)) {
				continue;
			}
			if (useLayout) {
				entity.AttachLayout(bounds);
				continue;
			}
			if (fontLoader != null) {
				try {
					EmbeddedBlob blob = entity as EmbeddedBlob;
					if (blob != null) {
						FontFace face = (FontFace) fontLoader.LoadFace(blob.Data, FontLoadFlags.Default);
						if (face != null) {
							fonts[blob.Name] = face;
						}
					}
					else {
						PathText text = entity as PathText;
						IBinaryReader font;
						if (text != null && fonts.TryGetValue(text.Label, out font)) {
							BoundingBox2 textBounds = text.BuildGeometry(font, true, false, true);
							text.SetLayout(textBounds);
							bounds.Include(textBounds);
							// Text measured from its font already added its own box, so it must
							// not attach its layout again.
							continue;
						}
					}
				}
				catch {
				}
			}
			entity.AttachLayout(bounds);
		}
		return bounds;
	}

	/// <summary>
	/// Moves every entity so the combined box starts at the origin: a box with Min (5, -3) shifts
	/// everything by (-5, 3). Layouts are cleared afterwards because they describe the old
	/// position.
	/// </summary>
	public static void CenterEntities(List<FormElement> entities, bool skipText) {
		BoundingBox2 bounds = CombineEntities(entities, skipText, true, null);
		foreach (FormElement current in entities) {
			// The translation is taken from the box computed before any entity moves, so every
			// entity gets the same shift.
			current.AddAssembly(new Vector2D(-bounds.Min.X, -bounds.Min.Y));
			current.ClearLayout();
		}
	}

	/// <summary>
	/// Convenience overload: no converter or DWG option, no filter.
	/// </summary>
	public static List<DrawingDocument> LoadDrawing(string path, bool collectEndpoints, bool keepScale, bool readSections, Dictionary<string, string[]> attributes) {
		return LoadDrawing(path, collectEndpoints, keepScale, false, readSections, attributes, false, null);
	}

	/// <summary>
	/// Discards the detected file type and sheet count and passes no font loader and the fixed PDF
	/// option values true, true, false.
	/// </summary>
	public static List<DrawingDocument> LoadDrawing(string path, bool collectEndpoints, bool keepScale, bool converterOption, bool readSections, Dictionary<string, string[]> attributes, bool dwgOption, Func<string, List<FormElement>, bool> filter) {
		filetypes fileType;
		int sheetCount;
		return LoadDrawing(path, collectEndpoints, keepScale, converterOption, out fileType, out sheetCount, readSections, attributes, null, true, true, false, dwgOption, filter);
	}

	/// <summary>
	/// Main loader. It returns at least one sheet; the out parameters report the detected format
	/// and the final number of sheets.
	/// </summary>
	public static List<DrawingDocument> LoadDrawing(string path, bool collectEndpoints, bool keepScale, bool converterOption, out filetypes fileType, out int sheetCount, bool readSections, Dictionary<string, string[]> attributes, FontLoader fontLoader, bool pdfOption1, bool pdfOption2, bool pdfOption3, bool dwgOption, Func<string, List<FormElement>, bool> filter) {
		List<DrawingDocument> documents = new List<DrawingDocument>();
		// The first sheet exists before any record is read; records always go to the newest sheet
		// in the list.
		DrawingDocument document = new DrawingDocument();
		documents.Add(document);
		sheetCount = 1;
		fileType = GetFileType(path);
		// Factor by which each "data" text record is scaled about its own position; it stays 1 for
		// formats that set no value.
		double textScale = 1;
		// A single field object collects every top-level "V" record in the whole file, across
		// sheets.
		ActionField field = new ActionField();
		// Stack of the latest "V" node at each nesting level: parents[k] is the newest node at
		// level k.
		List<NestedEntity> parents = new List<NestedEntity>();
		string toolOutput = string.Empty;
		TextReader reader;
		if (fileType == filetypes.pdf) {
			textScale = 0.87;
			reader = ExternalTool.ExecuteToolWithOutput(path, out toolOutput, pdfOption1, pdfOption2, pdfOption3, 600, 20000000000);
		}
		else if (fileType == filetypes.dgn) {
			textScale = 1.225;
			reader = ProcessRunner2.ConvertToFile(path, converterOption, 1140, 15000000000);
		}
		else if (fileType == filetypes.dwfx) {
			// dwfx text is measured with embedded fonts, so a default face loader is created when
			// the caller passes none.
			if (fontLoader == null) {
				fontLoader = new FontFaceLoader();
			}
			// These formats are read whole by their own readers and return early, skipping extents
			// filtering, scaling, offset and clipping.
			PackagePathLoader.LoadPackage(path, ref document, attributes, fontLoader, filter);
			document.Entities = FilterEntities(document.Entities);
			document.View = CombineEntities(document.Entities, false, false, fontLoader);
			return documents;
		}
		else if (fileType == filetypes.dvg || fileType == filetypes.dvgz) {
			BoxCommentXmlReader.ReadComments(path, ref document, out fileType, attributes);
			document.Entities = FilterEntities(document.Entities);
			document.View = CombineEntities(document.Entities, false, false, fontLoader);
			return documents;
		}
		else if (fileType == filetypes.dwg || fileType == filetypes.dxf) {
			textScale = 1.225;
			reader = ProcessRunner2.ConvertWithFlags(path, converterOption, false, dwgOption, false, 1140, 15000000000);
		}
		else {
			throw new NotSupportedException("Unknown format");
		}
		// A converter that yields no reader means the file could not be turned into records.
		if (reader == null) {
			throw new NotSupportedException("Method LoadFromFile does not support this file format.");
		}
		double characterScale = 1;
		double dimensionScale = 1;
		// Until a DRAWING_EXTENTS record arrives, the extents span ±limit, so IsInside accepts
		// practically every point.
		double limit = 10000000000000;
		Vector2D min = new Vector2D(-limit, -limit);
		Vector2D max = new Vector2D(limit, limit);
		// Maps an image id to its normalised name so "data" records can reference images by id.
		Dictionary<int, string> images = new Dictionary<int, string>();
		// Shared with ReadText so identical data files end up as one byte array, keyed by their
		// Base64 text.
		Dictionary<string, byte[]> blobs = new Dictionary<string, byte[]>();
		// Keys are the distinct endpoints of accepted geometry; the values are only placeholders.
		Dictionary<Vector2D, int> endpoints = new Dictionary<Vector2D, int>();
		string line;
		while ((line = reader.ReadLine()) != null) {
			// An exception in a single record drops just that record; only the two error types
			// rethrown below stop the load.
			try {
				// Splitting on both spaces and commas removes empty entries, so the token
				// positions used below count only real values.
				string[] tokens = line.Split(new char[] {
					' ',
					','
				}, StringSplitOptions.RemoveEmptyEntries);

				if (tokens.Length < 1) {
					continue;
				}
				switch (tokens[0]) {
					// The message is the text after the first colon; if there is no colon, IndexOf
					// gives -1, so the whole line is used. The reader is closed before throwing
					// because the normal close at the end is never reached.
					case "ERROR":
						int errorStart = line.IndexOf(":") + 1;
						string errorMessage = line.Substring(errorStart);

						reader.Close();
						throw new NotSupportedException(errorMessage);

					case "CHYBA":
						int failureStart = line.IndexOf(":") + 1;
						string failureMessage = line.Substring(failureStart);

						reader.Close();
						throw new DrawingException(failureMessage);

					// The layer list is padded with nulls so Layers[Index] can be assigned;
					// missing indices remain null gaps.
					case "A":
						Layer layer = Layer.Parse(tokens, line);
						while (document.Layers.Count <= layer.Index) {
							document.Layers.Add(null);
						}
						document.Layers[layer.Index] = layer;
						break;

					// The offset is stored now and applied only after scaling, so it is in scaled
					// units.
					case "BACKGROUND":
						document.Offset = new Vector2D(double.Parse(tokens[1], NumberFormats.Invariant), double.Parse(tokens[2], NumberFormats.Invariant));
						break;

					case "C":
						document.Entities.Add(Triangle.Parse(tokens));
						break;

					// Precision is 5 plus the truncated base-10 log, capped at 8: 1000 gives 8,
					// 0.01 gives 3, 0.5 gives 5 because -0.30 truncates to 0. A zero value is
					// skipped, since log10(0) is negative infinity.
					case "CHARACTER_SCALING":
						characterScale = double.Parse(tokens[1], NumberFormats.Invariant);

						if (characterScale == 0) {
							break;
						}
						// This and the DIMENSION_SCALEFACTOR case write the same field, so
						// whichever record comes later wins.
						document.Pattern.Precision = Math.Min(8, 5 + (int) Math.Log10(characterScale));
						break;

					case "DIMENSION_SCALEFACTOR":
						dimensionScale = double.Parse(tokens[1], NumberFormats.Invariant);

						if (dimensionScale == 0) {
							break;
						}
						document.Pattern.Precision = Math.Min(8, 5 + (int) Math.Log10(dimensionScale));
						break;

					// Only records read after this one are filtered by these extents.
					case "DRAWING_EXTENTS":
						min = new Vector2D(double.Parse(tokens[1], NumberFormats.Invariant), double.Parse(tokens[2], NumberFormats.Invariant));
						max = new Vector2D(double.Parse(tokens[3], NumberFormats.Invariant), double.Parse(tokens[4], NumberFormats.Invariant));
						// Min is widened first and max is widened using the updated min. For
						// (0,0)-(100,50), min becomes (-5,-2.5) and max becomes (105.25,52.625).
						min += (min - max) * 0.05;
						max += (max - min) * 0.05;
						break;

					case ">>":
						ReadSegment(tokens, document.Entities, min, max, collectEndpoints, endpoints);
						break;

					// With sections enabled, ReadSection consumes the following lines from the
					// same reader up to a line that is exactly ">>ELLIPSE". With sections
					// disabled, those lines reach this loop as ordinary records.
					case "ELLIPSE":
					case ">>ELLIPSE":
						if (readSections == false) {
							break;
						}
						ContourGroup group = ReadSection(reader, min, max, collectEndpoints, endpoints);

						if (group == null) {
							break;
						}
						document.Entities.Add(group);
						break;

					case "SOUTH":
						ReadSegments(tokens, line, document.Entities);
						break;

					case "line":
						ReadArc(tokens, document.Entities, min, max, collectEndpoints, endpoints);
						break;

					// The name is the text after the first colon. A repeated image id keeps the
					// first name and adds no second blob.
					case "IMAGE":
						int imageStart = line.IndexOf(":") + 1;
						string imageName = PathText.NormalizeText(line.Substring(imageStart), ".png");

						if (images.ContainsKey(int.Parse(tokens[1]))) {
							break;
						}
						images.Add(int.Parse(tokens[1]), imageName);

						byte[] imageData = new byte[0];
						string imagePath;
						// For PDF the image pixels come from a ppm file next to the tool output,
						// which is deleted after reading; a failed delete is ignored. Other
						// formats store an empty byte array.
						if (fileType == filetypes.pdf) {
							imagePath = Path.GetDirectoryName(toolOutput) + "\\pdfimages-" + tokens[1] + ".ppm";
							if (File.Exists(imagePath)) {
								imageData = File.ReadAllBytes(imagePath);
								try {
									File.Delete(imagePath);
								}
								catch (Exception) {
								}
							}
						}
						document.Entities.Add(new EmbeddedBlob(imageName, imageData));
						break;

					// Field 8 holds the image id; an unknown id leaves the reference null.
					case "data":
						string imageReference = null;
						images.TryGetValue(int.Parse(tokens[8]), out imageReference);
						PathText text = PathText.FromRecord(tokens, line, imageReference, fileType == filetypes.pdf);
						// Scaling happens about the text's own position: move it to the origin,
						// scale, then move it back, so the anchor stays put while the size
						// changes.
						if (textScale != 1) {
							Vector2D position = text.Position;
							text.AddAssembly(-position);
							text.SetScale(textScale);
							text.AddAssembly(position);
						}
						// Text flagged in field 15 takes the clip paths of the pattern current at
						// this point; a later SPLINE_FIT record does not affect it.
						if (fileType == filetypes.pdf && Convert.ToBoolean(int.Parse(tokens[15]))) {
							text.Paths = new PathText.PathSet(document.Pattern.Lines, document.Pattern.Copies);
						}
						// The extents test runs on the position after scaling.
						if (IsInside(min, max, text.Position) == false) {
							break;
						}
						document.Entities.Add(text);
						break;

					// The arc is sampled into points and kept once if any sample lies inside the
					// extents; its first and last samples become endpoints.
					case "PSPLINE":
						Arc arc = ParseArc(tokens);
						List<Vector2D> arcPoints = new List<Vector2D>();
						List<int> arcIndices = new List<int>();

						arc.CollectItems(ref arcPoints, ref arcIndices, null);

						// Every branch that adds the arc also breaks, so an arc with several
						// points inside is added only once.
						foreach (Vector2D point in arcPoints) {
							if (IsInside(min, max, point)) {
								document.Entities.Add(arc);
								if (collectEndpoints == false) {
									break;
								}
								endpoints[arcPoints[0]] = 1;
								endpoints[arcPoints[arcPoints.Count - 1]] = 1;
								break;
							}
						}
						break;

					case "PLINE":
						ReadPolyline(tokens, line, document.Pattern, document.Entities);
						break;

					// Same rule as PSPLINE: kept if any sampled point is inside, and the first and
					// last samples are recorded as endpoints.
					case "POLYGON":
						BezierCurve curve = BezierCurve.FromStrings(tokens);
						List<Vector2D> curvePoints = new List<Vector2D>();
						List<int> curveIndices = new List<int>();

						curve.CollectItems(ref curvePoints, ref curveIndices, null);

						foreach (Vector2D point in curvePoints) {
							if (IsInside(min, max, point)) {
								document.Entities.Add(curve);
								if (collectEndpoints == false) {
									break;
								}
								endpoints[curvePoints[0]] = 1;
								endpoints[curvePoints[curvePoints.Count - 1]] = 1;
								break;
							}
						}
						break;

					case "SPLINE":
						Contour spline = Contour.Parse(tokens, fileType == filetypes.dgn);

						document.Entities.Add(spline);
						break;

					case "SPLINE_POLE":
						ReadSplinePoles(tokens, line, document.Entities);
						break;

					case "SPLINE_KNOT":
						ReadSplineKnots(tokens, line, document.Entities);
						break;

					// Replaces the whole pattern, so later PLINE, TEXT and "data" records clip
					// against it, and Precision and the ExpandedLines cache start from fresh
					// defaults.
					case "SPLINE_FIT":
						document.Pattern = ParsePattern(tokens);
						break;

					case "TEXT":
						ReadText(tokens, line, blobs, document.Entities, document.Pattern);
						break;

					// Endpoints gathered so far are emitted as point entities into the sheet that
					// is ending, and the set is cleared so the next sheet starts empty.
					case "TABLE":
						if (collectEndpoints) {
							foreach (KeyValuePair<Vector2D, int> endpoint in endpoints) {
								document.Entities.Add(new PositionValue(endpoint.Key));
							}
							endpoints.Clear();
						}
						document = new DrawingDocument();
						documents.Add(document);
						break;

					case "SOLID":
						LinkAnnotation annotation = LinkAnnotation.FromRecord(line, tokens);

						document.Entities.Add(annotation);
						break;

					// The shared field is added to the current sheet when it has no items yet.
					// That happens on the first "V" record, and again on later ones while only
					// deeper levels have been seen.
					case "V":
						if (EnumHelpers.IsEmptyOrNullSequence(field.Items)) {
							document.Entities.Add(field);
						}

						// Level 0 becomes a top-level item; level n hangs under parents[n-1]. The
						// stack is then trimmed to n entries and the new node pushed. Levels
						// 0,1,1,0 give a root a with children b and c, then a second root d.
						NestedEntity nested = NestedEntity.Parse(tokens, line);
						int level = int.Parse(tokens[1]);
						if (level == 0) {
							field.Items.Add(nested);
						}
						else if (level <= parents.Count) {
							parents[level - 1].Children.Add(nested);
						}
						if (level < parents.Count) {
							parents.RemoveRange(level, parents.Count - level);
						}
						parents.Add(nested);
						break;
				}

			}
			catch (Exception exception) {
				// Only these two types abort the whole load; any other failure just loses the
				// current line.
				if (exception is NotSupportedException || exception is DrawingException) {
					throw exception;
				}
			}
		}
		reader.Close();

		#region Normalize and split views
		// An explicit zero dimension scale falls back to the character scale, or to 0.001 when
		// that is zero too.
		if (dimensionScale == 0) dimensionScale = characterScale == 0 ? 0.001 : characterScale;

		sheetCount = documents.Count;
		foreach (DrawingDocument sheet in documents) {
			foreach (FormElement entity in sheet.Entities) {
				// Layer orders beyond the layer list become -1, so later lookups by order stay in
				// range.
				if (entity.Order >= sheet.Layers.Count) {
					entity.Order = -1;
				}
			}

			// Scaling runs before the offset and the clip test; keepScale leaves coordinates in
			// file units.
			if (dimensionScale != 1 && keepScale == false) {
				foreach (FormElement entity in sheet.Entities) {
					entity.SetScale(dimensionScale);
				}
			}

			if (sheet.Offset.HasValue) {
				foreach (FormElement entity in sheet.Entities) {
					entity.AddAssembly(sheet.Offset.Value);
				}
			}

			// The test uses the extents times the scale. With the default ±limit extents, any
			// scale above 1 pushes them past limit, so clipping runs.
			if (min.X * dimensionScale < -limit || max.X * dimensionScale > limit || min.Y * dimensionScale < -limit || max.Y * dimensionScale > limit) {
				sheet.Entities = ClipEntities(sheet.Entities, limit);
			}

			sheet.Entities = FilterEntities(sheet.Entities);

			// A sheet with no layers reports null rather than an empty list.
			if (sheet.Layers.Count < 1) {
				sheet.Layers = null;
			}
			sheet.View = CombineEntities(sheet.Entities, false, false, fontLoader);
		}
		#endregion

		return documents;
	}

	/// <summary>
	/// Drops text of size zero or less, contours with no points, and arcs that sample to no points.
	/// A null list returns null.
	/// </summary>
	protected static List<FormElement> FilterEntities(List<FormElement> entities) {
		if (entities == null) {
			return null;
		}

		List<FormElement> result = new List<FormElement>();

		foreach (FormElement entity in entities) {
			PathText text = entity as PathText;
			if (text != null && (text.Size <= 0)) {
				continue;
			}
			Contour contour = entity as Contour;
			if (contour != null && contour.Points.Count == 0) {
				continue;
			}
			Arc arc = entity as Arc;
			if (arc != null) {
				List<Vector2D> points = new List<Vector2D>();
				List<int> indices = new List<int>();
				arc.CollectItems(ref points, ref indices, null);
				if (points.Count == 0) {
					continue;
				}
			}
			result.Add(entity);
		}
		return result;
	}

	/// <summary>
	/// Keeps an entity only if its whole box lies strictly inside ±limit, so an entity touching the
	/// limit is dropped.
	/// </summary>
	protected static List<FormElement> ClipEntities(List<FormElement> entities, double limit) {
		if (entities == null) {
			return null;
		}
		List<FormElement> result = new List<FormElement>();
		foreach (FormElement entity in entities) {
			BoundingBox2 bounds = new BoundingBox2();
			entity.AttachLayout(bounds);
			if (bounds.Min.X > -limit && bounds.Min.Y > -limit && bounds.Max.X < limit && bounds.Max.Y < limit) {
				result.Add(entity);
			}
		}
		return result;
	}

	/// <summary>
	/// The path is lower-cased first, so extensions match regardless of case; anything unlisted
	/// maps to unknown, which LoadDrawing rejects.
	/// </summary>
	internal static filetypes GetFileType(string path) {
		string extension = Path.GetExtension(path.ToLower());
		switch (extension) {
			case ".dwg":
				return filetypes.dwg;
			case ".dxf":
				return filetypes.dxf;
			case ".dwfx":
				return filetypes.dwfx;
			case ".pdf":
				return filetypes.pdf;
			case ".dvg":
				return filetypes.dvg;
			case ".dvgz":
				return filetypes.dvgz;
			case ".dgn":
				return filetypes.dgn;
		}
		return filetypes.unknown;
	}

	/// <summary>
	/// Passes an empty attribute dictionary and discards the file type that the reader detects.
	/// </summary>
	public static void LoadFromXml(XElement element, ref DrawingDocument document, Func<string, bool> filter) {
		filetypes fileType;
		BoxCommentXmlReader.ReadComments(element, ref document, out fileType, new Dictionary<string, string[]>(), filter);
	}

	/// <summary>
	/// Collects the straight and arc records of one section into a group. Other records inside the
	/// section are read and ignored.
	/// </summary>
	internal static ContourGroup ReadSection(TextReader reader, Vector2D min, Vector2D max, bool collectEndpoints, Dictionary<Vector2D, int> endpoints) {
		string line = reader.ReadLine();
		List<FormElement> items = new List<FormElement>();

		while (line != ">>ELLIPSE") {
			string[] tokens = line.Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length >= 1) {
				if (tokens[0] == ">>") {
					ReadSegment(tokens, items, min, max, collectEndpoints, endpoints);
				}
				else if (tokens[0] == "line") {
					ReadArc(tokens, items, min, max, collectEndpoints, endpoints);
				}
			}

			line = reader.ReadLine();
		}

		// The group takes its depth and order from its first item; a section with nothing inside
		// the extents yields null, and the caller then adds nothing.
		if (items.Count > 0) {
			return new ContourGroup(items, items[0].Depth, items[0].Order);
		}
		else {
			return null;
		}
	}

	/// <summary>
	/// Both ends must lie inside the extents; a segment that is partly outside is dropped whole.
	/// </summary>
	private static void ReadSegment(string[] tokens, List<FormElement> entities, Vector2D min, Vector2D max, bool collectEndpoints, Dictionary<Vector2D, int> endpoints) {
		Segment segment = Segment.Parse(tokens);

		if (IsInside(min, max, segment.Start) == false) {
			return;
		}

		if (IsInside(min, max, segment.End) == false) {
			return;
		}

		entities.Add(segment);

		// Endpoints are dictionary keys, so a point shared by several segments is recorded once.
		if (collectEndpoints) {
			endpoints[segment.Start] = 1;
			endpoints[segment.End] = 1;
		}
	}

	// "PSPLINE cx cy rotation rx ry start end depth order [color]": an elliptical arc, numbers first and the ids last as in the other records.
	private static Arc ParseArc(string[] tokens) {
		return new Arc(
			new Vector2D(double.Parse(tokens[1], NumberFormats.Invariant), double.Parse(tokens[2], NumberFormats.Invariant)),
			double.Parse(tokens[3], NumberFormats.Invariant),
			double.Parse(tokens[4], NumberFormats.Invariant),
			double.Parse(tokens[5], NumberFormats.Invariant),
			double.Parse(tokens[6], NumberFormats.Invariant),
			double.Parse(tokens[7], NumberFormats.Invariant),
			int.Parse(tokens[8]),
			int.Parse(tokens[9]),
			tokens.Length > 10 ? uint.Parse(tokens[10]) : null);
	}

	/// <summary>
	/// Only the start and end points are tested against the extents; the rest of the arc is not.
	/// </summary>
	private static void ReadArc(string[] tokens, List<FormElement> entities, Vector2D min, Vector2D max, bool collectEndpoints, Dictionary<Vector2D, int> endpoints) {
		CircularArc arc = CircularArc.Parse(tokens);

		if (IsInside(min, max, arc.StartPoint) == false) {
			return;
		}
		if (IsInside(min, max, arc.EndPoint) == false) {
			return;
		}

		entities.Add(arc);

		if (collectEndpoints) {
			endpoints[arc.StartPoint] = 1;
			endpoints[arc.EndPoint] = 1;
		}
	}

	/// <summary>
	/// Replaces the contour's points with all paths in order and its triangles with indices from
	/// the even-odd triangulation of those same paths. Edges are left as they are.
	/// </summary>
	private static void SetTriangulation(Contour contour, List<List<Vector2D>> paths) {
		contour.Points.Clear();
		contour.Triangles.Clear();

		foreach (List<Vector2D> path in paths) {
			contour.Points.AddRange(path);
		}

		foreach (int index in VertexIndexer.ComputeIndices(paths, ComparisonOp.EvenOdd)) {
			contour.Triangles.Add(index);
		}
	}

	/// <summary>
	/// The first ';' part is the header, read through the whole-line tokens. Each later part is a
	/// flat run of x y pairs forming one open chain.
	/// </summary>
	private static void ReadSplineKnots(string[] tokens, string line, List<FormElement> entities) {
		string[] parts = line.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);

		// Field 2 sets both the start and end depth.
		Contour contour = new Contour(int.Parse(tokens[2]), int.Parse(tokens[2]), double.Parse(tokens[3], NumberFormats.Invariant), int.Parse(tokens[1]), null, false, null);
		int firstIndex = 0;
		for (int i = 1; i < parts.Count(); i++) {
			string[] values = parts[i].Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j < values.Count(); j += 2) {
				contour.Points.Add(new Vector2D(double.Parse(values[j], NumberFormats.Invariant), double.Parse(values[j + 1], NumberFormats.Invariant)));
			}

			// Edges join only points of the same run. With 3 points in the first run and 2 in the
			// second, edges are 0-1, 1-2 and 3-4, with no 2-3 bridge.
			for (int k = firstIndex; k < contour.Points.Count() - 1; k++) {
				contour.Edges.Add(k);
				contour.Edges.Add(k + 1);
			}

			firstIndex = contour.Points.Count();
		}
		contour.IsClosed = Convert.ToBoolean(int.Parse(tokens[4]));
		contour.Kind = (Contour.ContourKind) int.Parse(tokens[5]);

		entities.Add(contour);
	}

	/// <summary>
	/// Flattens a cubic Bézier by halving it (de Casteljau) until it is flat enough or 12 levels
	/// deep, which allows at most 4096 pieces. Each flat piece adds only its end point, so the
	/// caller must already have added p0.
	/// </summary>
	private static void SubdivideBezier(Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3, Contour contour, double tolerance, int depth) {
		// Each distance is the absolute cross product of the chord with a control point, that is,
		// the control point's distance from the chord times the chord length. Dividing the sum by
		// the squared chord length gives a ratio that does not depend on size.
		double length = p0.DistanceSquaredTo(p3);
		double distance1 = Math.Abs((p3.X - p0.X) * (p0.Y - p1.Y) - (p0.X - p1.X) * (p3.Y - p0.Y));
		double distance2 = Math.Abs((p3.X - p0.X) * (p0.Y - p2.Y) - (p0.X - p2.X) * (p3.Y - p0.Y));

		// For p0 (0,0), p1 (3,1), p2 (7,1), p3 (10,0): each cross product is 10 and the chord
		// squared is 100, so the ratio is 0.2. That curve splits at tolerance 0.1 but is kept
		// whole at 0.35. The 1e-9 term keeps a closed curve with p0 equal to p3 from dividing by
		// zero.
		if ((((distance1 + distance2) / (length + 0.000000001)) > tolerance) && depth < 12) {
			Vector2D m01 = (p0 + p1) / 2;
			Vector2D m12 = (p1 + p2) / 2;
			Vector2D m23 = (p2 + p3) / 2;
			Vector2D m012 = (m01 + m12) / 2;
			Vector2D m123 = (m12 + m23) / 2;
			Vector2D middle = (m012 + m123) / 2;
			SubdivideBezier(p0, m01, m012, middle, contour, tolerance, depth + 1);
			SubdivideBezier(middle, m123, m23, p3, contour, tolerance, depth + 1);
			return;
		}

		contour.Points.Add(p3);
	}

	/// <summary>
	/// The header gives layer, style, width and end type; each ':' part after it starts with a kind
	/// and a point. "&gt;&gt;" parts carry straight points; parts of the other looked-up kind carry
	/// two control points and an end for one cubic curve. IsLocked marks a contour that is
	/// currently being filled with curve points.
	/// </summary>
	private static void ReadPolyline(string[] tokens, string line, HatchPattern pattern, List<FormElement> entities) {
		int style = int.Parse(tokens[2]);
		double width = double.Parse(tokens[3], NumberFormats.Invariant);
		int layer = int.Parse(tokens[1]);
		int endType = int.Parse(tokens[4]);
		string[] parts = line.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
		List<Contour> contours = new List<Contour>();

		Contour current = new Contour(style, style, width, layer, null, false, null);

		foreach (string part in parts.Skip(1)) {
			string[] values = part.Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);

			string kind = values[0];

			Vector2D point = new Vector2D(double.Parse(values[1], NumberFormats.Invariant), double.Parse(values[2], NumberFormats.Invariant));

			bool startNew;
			// A new contour starts when the kind switches between straight and curve.
			if (kind == ">>" && current.IsLocked) {
				startNew = true;
			}
			else if (kind == ResourceStrings.LookupString(-337313790)) {
				startNew = !current.IsLocked;
			}
			else {
				startNew = false;
			}

			// A part whose first point differs from the current last point also starts a new
			// contour, but the pieces stay connected. A straight contour is extended to the new
			// point; after a curve, the new contour begins at the curve's last point.
			bool samePoint = current.Points.Count > 0 && current.Points[current.Points.Count - 1] == point;
			if (current.Points.Count > 0) {
				if (startNew || !samePoint) {
					Contour previous = current;
					contours.Add(current);
					current = new Contour(style, style, width, layer, null, false, null);
					if (!samePoint) {
						if (previous.IsLocked) {
							current.Points.Add(previous.Points.Last());
						}
						else {
							previous.Points.Add(point);
						}
					}
					samePoint = false;
				}
			}

			// When the start point repeats the last point, it is not added twice.
			if (!samePoint) {
				current.Points.Add(point);
			}

			if (kind == ">>") {
				current.IsLocked = false;

				for (int i = 3; i < values.Count(); i += 2) {
					current.Points.Add(new Vector2D(double.Parse(values[i], NumberFormats.Invariant), double.Parse(values[i + 1], NumberFormats.Invariant)));
				}
			}
			else if (kind == ResourceStrings.LookupString(-337313790)) {
				current.IsLocked = true;

				Vector2D control1 = new Vector2D(double.Parse(values[3], NumberFormats.Invariant), double.Parse(values[4], NumberFormats.Invariant));
				Vector2D control2 = new Vector2D(double.Parse(values[5], NumberFormats.Invariant), double.Parse(values[6], NumberFormats.Invariant));
				Vector2D end = new Vector2D(double.Parse(values[7], NumberFormats.Invariant), double.Parse(values[8], NumberFormats.Invariant));

				// The size is half the chord plus the control-polygon length, roughly the curve's
				// length. Short curves get a coarser flatness tolerance: a size of 8 gives 0.2,
				// and 25 or more gives 0.01.
				double size = (point.DistanceTo(end) + point.DistanceTo(control1) + control1.DistanceTo(control2) + control2.DistanceTo(end)) / 2;
				double tolerance = 0.01;
				if (size < 3) {
					tolerance = 0.35;
				}
				else if (size < 10) {
					tolerance = 0.2;
				}
				else if (size < 25) {
					tolerance = 0.1;
				}

				SubdivideBezier(point, control1, control2, end, current, tolerance, 0);
			}
		}

		// The contour still being built is kept only if it received points.
		if (current.Points.Count > 0) {
			contours.Add(current);
		}

		foreach (Contour contour in contours) {
			// End type 2 pushes both ends outward by half the thickness. For (0,0)-(10,0) with
			// thickness 2, the ends become (-1,0) and (11,0). This needs at least two points, and
			// a NaN direction leaves both ends unchanged.
			if (endType == 2) {
				Vector2D startDirection = contour.Points[0] - contour.Points[1];
				startDirection.Normalize();
				Vector2D endDirection = contour.Points[contour.Points.Count() - 1] - contour.Points[contour.Points.Count() - 2];
				endDirection.Normalize();
				if (!(Double.IsNaN(startDirection.X) || Double.IsNaN(endDirection.X))) {
					contour.Points[0] += startDirection * contour.Thickness * 0.5;
					contour.Points[contour.Points.Count() - 1] += endDirection * contour.Thickness * 0.5;
				}
			}

			// Only end type 1 marks the contour closed; BuildOutline draws round caps for such
			// contours.
			int closedFlag = endType != 1 ? 0 : endType;

			contour.IsClosed = Convert.ToBoolean(closedFlag);

			ApplyPattern(contour, pattern, entities);
		}
	}

	/// <summary>
	/// Each ';' part after the header is a run of x y pairs, and consecutive pairs become segments
	/// with the depth and order from fields 1 and 2. Three pairs give two segments. These segments
	/// are not checked against the extents.
	/// </summary>
	private static void ReadSegments(string[] tokens, string line, List<FormElement> entities) {
		string[] parts = line.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);

		for (int i = 1; i < parts.Count(); i++) {
			string[] values = parts[i].Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j < values.Count() - 2; j += 2) {
				Segment segment = new Segment(new Vector2D(double.Parse(values[j], NumberFormats.Invariant), double.Parse(values[j + 1], NumberFormats.Invariant)), new Vector2D(double.Parse(values[j + 2], NumberFormats.Invariant), double.Parse(values[j + 3], NumberFormats.Invariant)), int.Parse(tokens[1]), int.Parse(tokens[2]), null);
				entities.Add(segment);
			}
		}
	}

	/// <summary>
	/// Every ';' part, the first one included, describes one path. Field 5 holds its point count,
	/// field 6 is skipped, and coordinates start at field 7. The paths are then triangulated
	/// together with the even-odd rule.
	/// </summary>
	private static void ReadSplinePoles(string[] tokens, string line, List<FormElement> entities) {
		string[] parts = line.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);

		Contour contour = new Contour(int.Parse(tokens[1]), int.Parse(tokens[2]), double.Parse(tokens[3], NumberFormats.Invariant), int.Parse(tokens[4]), null, false, null);

		List<List<Vector2D>> paths = new List<List<Vector2D>>();
		for (int i = 0; i < parts.Count(); i++) {
			string[] values = parts[i].Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);
			int countIndex = 5;

			int pointCount = int.Parse(values[countIndex]);

			paths.Add(new List<Vector2D>());

			for (int j = 0; j < pointCount; j++) {
				paths[i].Add(new Vector2D(double.Parse(values[countIndex + 2 + j * 2], NumberFormats.Invariant), double.Parse(values[countIndex + 3 + j * 2], NumberFormats.Invariant)));
			}
		}

		SetTriangulation(contour, paths);

		entities.Add(contour);
	}

	/// <summary>
	/// Field 1 is the copies value. The rest are x y pairs, and each "-&gt;" opens a new path, so
	/// the list has to begin with "-&gt;" before its first pair.
	/// </summary>
	private static HatchPattern ParsePattern(string[] tokens) {
		HatchPattern pattern = new HatchPattern();

		pattern.Copies = int.Parse(tokens[1]);

		// The condition checks that a pair still fits; when "->" is found, i moves one extra step
		// so the pair is read after the marker.
		for (int i = 0; (((2 + i) + 1) < tokens.Count()); i += 2) {
			if ((tokens[2 + i] == "->")) {
				pattern.Lines.Add(new List<Vector2D>());
				i++;
			}

			pattern.Lines[pattern.Lines.Count - 1].Add(new Vector2D(double.Parse(tokens[2 + i], NumberFormats.Invariant), double.Parse(tokens[2 + i + 1], NumberFormats.Invariant)));
		}

		return pattern;
	}

	/// <summary>
	/// A zero-thickness contour becomes separate segments, n points giving n-1, with the contour's
	/// depth and order. A thick one keeps its points, gets chained edges, and is kept as one
	/// entity.
	/// </summary>
	private static void AddContour(Contour contour, List<FormElement> entities) {
		if (contour.Thickness == 0) {
			for (int i = 0; i < (contour.Points.Count - 1); i++) {
				Segment segment = new Segment(contour.Points[i], contour.Points[i + 1], contour.Depth, contour.Order, null);
				entities.Add(segment);
			}
			return;
		}

		for (int i = 0; i < contour.Points.Count() - 1; i++) {
			contour.Edges.Add(i);
			contour.Edges.Add(i + 1);
		}

		// A contour whose first and last points coincide is marked closed; otherwise the flag
		// stays as it was. This branch needs at least one point.
		if (contour.Points[0] == contour.Points[contour.Points.Count - 1]) contour.IsClosed = true;
		else contour.IsClosed = Convert.ToBoolean(contour.IsClosed);

		entities.Add(contour);
	}

	/// <summary>
	/// Turns a thick polyline into a filled outline. One side is walked forward and the other
	/// backward, with round caps added when IsClosed is set. The outline is clipped to the pattern
	/// and triangulated in place of the original points.
	/// </summary>
	private static void BuildOutline(Contour contour, HatchPattern pattern, List<FormElement> entities) {
		List<Vector2D> leftSide = new List<Vector2D>();
		List<Vector2D> outline = new List<Vector2D>();

		// The cap resolution grows with the square root of the thickness: thickness 9 gives 12 cap
		// points spaced π/13 apart.
		int capSteps = (int) (Math.Sqrt(contour.Thickness) * 4);
		float capAngle = (float) (Math.PI / (capSteps + 1));

		contour.Edges.Clear();

		Vector2D leftStart = new Vector2D(0, 0);
		Vector2D rightStart = new Vector2D(0, 0);
		Vector2D leftEnd = new Vector2D(0, 0);
		Vector2D rightEnd = new Vector2D(0, 0);
		Vector2D offset = new Vector2D(0, 0);
		Vector2D start = new Vector2D(0, 0);
		Vector2D end = new Vector2D(0, 0);
		int i;
		int count;

		for (i = 0; i < contour.Points.Count - 1; i++) {
			start = contour.Points[i];
			end = contour.Points[i + 1];

			// Runs of repeated points are skipped. A two-point contour whose points coincide
			// becomes a full circle of diameter thickness when closed (thickness 4 gives 16
			// vertices) and produces nothing otherwise.
			while (start == end) {
				if (contour.Points.Count == 2) {
					if (contour.IsClosed) {
						count = (int) (Math.Sqrt(contour.Thickness) * 8);
						float step = (float) (Math.PI * 2 / count);
						for (int j = 0; j < count; j++) {
							float x = (float) (contour.Points[i].X + contour.Thickness * 0.5 * Math.Cos(j * step));
							float y = (float) (contour.Points[i].Y + contour.Thickness * 0.5 * Math.Sin(j * step));

							leftSide.Add(new Vector2D(x, y));
						}

						PatternMapper circle = new PatternMapper((new List<List<Vector2D>>() {leftSide}).ToList<List<Vector2D>>());
						PatternMapper mapper = new PatternMapper(pattern.Lines);
						List<List<Vector2D>> circlePaths = mapper.Intersect(circle, pattern.Copies, false, pattern.Precision).ToPaths();

						SetTriangulation(contour, circlePaths);

						entities.Add(contour);
					}
					return;
				}

				i++;
				if (i + 1 > contour.Points.Count - 1) {
					break;
				}

				start = contour.Points[i];
				end = contour.Points[i + 1];
			}

			// Reached when the remaining points are all repeats, so the walk stops.
			if (start == end) {
				break;
			}

			// Swapping and negating Y turns the direction (dx, dy) into the perpendicular (dy,
			// -dx), scaled to half the thickness. Each segment is offset on its own, with no joins
			// between neighbours.
			offset = Vector2D.Normalized((end - start).Swapped) * contour.Thickness * 0.5;
			offset.Y = -offset.Y;
			leftStart = start + offset;
			rightStart = start - offset;

			// The starting cap is added only when the first pair of points was usable.
			if (contour.IsClosed && i == 0) {
				Vector2D capDirection = rightStart - start;
				float angle = (float) Math.Atan2(capDirection.Y, capDirection.X);
				for (int j = capSteps; j > 0; j--) {
					float x = (float) (contour.Points[i].X + contour.Thickness * 0.5 * Math.Cos(angle + j * capAngle));
					float y = (float) (contour.Points[i].Y + contour.Thickness * 0.5 * Math.Sin(angle + j * capAngle));

					outline.Add(new Vector2D(x, y));
				}
			}

			leftEnd = end + offset;
			rightEnd = end - offset;

			outline.Add(rightStart);
			outline.Add(rightEnd);

			leftSide.Add(leftStart);
			leftSide.Add(leftEnd);
		}

		// The end cap is centred on the last point and starts from the direction of the final side
		// offset.
		if (contour.IsClosed) {
			Vector2D capDirection = leftEnd - end;
			float angle = (float) Math.Atan2(capDirection.Y, capDirection.X);
			for (int j = capSteps; j > 0; j--) {
				float x = (float) (contour.Points[contour.Points.Count - 1].X + contour.Thickness * 0.5 * Math.Cos(angle + j * capAngle));
				float y = (float) (contour.Points[contour.Points.Count - 1].Y + contour.Thickness * 0.5 * Math.Sin(angle + j * capAngle));

				outline.Add(new Vector2D(x, y));
			}
		}

		// The other side is appended in reverse, so the outline forms one closed loop.
		for (count = leftSide.Count - 1; count > -1; count--) {
			outline.Add(leftSide[count]);
		}

		PatternMapper shape = new PatternMapper((new List<List<Vector2D>>() {outline}).ToList<List<Vector2D>>());
		PatternMapper clipper = new PatternMapper(pattern.Lines);
		List<List<Vector2D>> paths = clipper.Intersect(shape, pattern.Copies, false, pattern.Precision).ToPaths();

		SetTriangulation(contour, paths);

		entities.Add(contour);
	}

	/// <summary>
	/// Decides how a polyline contour relates to the pattern, using ClassifyPolygons results -1, 1
	/// and 0. Result 1 keeps the contour as is; -1 drops it when it is thin, otherwise it is tested
	/// against the pattern grown by half the thickness. Without pattern lines, every contour is
	/// kept.
	/// </summary>
	private static void ApplyPattern(Contour contour, HatchPattern pattern, List<FormElement> entities) {
		if (pattern.Lines.Count > 0) {
			int placement = PolygonMath.ClassifyPolygons(contour.Points, pattern.Lines, pattern.Copies);

			if (placement == -1) {
				if (contour.Thickness == 0) {
					return;
				}
			}
			if (placement == 1) {
				AddContour(contour, entities);
				return;
			}

			// The growth is half the thickness plus 0.001, or 0.001 when the thickness is zero; a
			// thickness of 0.5 gives 0.251.
			float tolerance = (float) (contour.Thickness == 0 ? 0.001 : contour.Thickness / 2 + 0.001);
			// The grown lines are cached on the shared pattern and rebuilt only when this contour
			// needs a different growth than the cache holds.
			if (pattern.ExpandedLines.Count == 0 || tolerance != pattern.Tolerance) {
				pattern.Tolerance = tolerance;
				PatternMapper mapper = new PatternMapper(pattern.Lines);
				pattern.ExpandedLines = mapper.Offset(tolerance, pattern.Precision, MatchMode.Miter, FillRule.EvenOdd).ToPaths();
			}

			int expandedPlacement = PolygonMath.ClassifyPolygons(contour.Points, pattern.ExpandedLines, pattern.Copies);

			if (expandedPlacement == -1) {
				return;
			}
			else if (expandedPlacement == 1) {
				AddContour(contour, entities);
				return;
			}

			// Contours thicker than 5 that cross the grown boundary are outlined and clipped as
			// areas.
			if (contour.Thickness > 5 && expandedPlacement == 0) {
				BuildOutline(contour, pattern, entities);
				return;
			}

			// Thinner crossing contours are clipped as open lines, and each piece is added on its
			// own. If clipping leaves nothing, the contour is outlined instead.
			if (expandedPlacement == 0) {
				PatternMapper shape = new PatternMapper(contour.Points);
				PatternMapper clipper = new PatternMapper(pattern.Lines);
				List<List<Vector2D>> paths = clipper.Intersect(shape, pattern.Copies, true, pattern.Precision).ToPaths();
				if (paths.Count == 0) {
					BuildOutline(contour, pattern, entities);
					return;
				}

				for (int i = 0; i < paths.Count; i++) {
					AddContour(new Contour(contour.Depth, contour.EndDepth, contour.Thickness, contour.Order, null, false, null) {Points = paths[i]}, entities);
				}
				return;
			}
		}
		else {
			AddContour(contour, entities);
		}
	}

	/// <summary>
	/// Builds an XML tree from "-&gt;"-separated parts under an LWPOLYLINE root.
	/// </summary>
	private static XElement BuildTree(string data) {
		XElement root = new XElement("LWPOLYLINE");

		AppendTreeNode(data.Split(new string[] {"->"}, StringSplitOptions.RemoveEmptyEntries), 0, root);

		return root;
	}

	/// <summary>
	/// Each part gives level, extents index, x, y and w, plus the text after its first ':' as data.
	/// It is placed under a parent chosen from the previous step, and the recursion goes one level
	/// deeper per part.
	/// </summary>
	private static void AppendTreeNode(string[] parts, int index, XElement parent) {
		if (!(index <= Enumerable.Count(parts) - 1)) {
			return;
		}

		string[] values = parts[index].Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);

		string[] nextValues = null;
		// The next part's level is read only while index is below Count - 2; otherwise nextLevel
		// stays 0.
		if (index < Enumerable.Count(parts) - 2) {
			nextValues = parts[index + 1].Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		}

		XElement node = new XElement("V");
		node.SetAttributeValue("extents_idx", values[1]);
		node.SetAttributeValue("x", double.Parse(values[2], NumberFormats.Invariant));
		node.SetAttributeValue("y", double.Parse(values[3], NumberFormats.Invariant));
		node.SetAttributeValue("w", double.Parse(values[4], NumberFormats.Invariant));
		int dataStart = parts[index].IndexOf(":") + 1;
		node.SetAttributeValue("data", parts[index].Substring(dataStart));

		int level = int.Parse(values[0]);
		int nextLevel = 0;
		if (nextValues != null) {
			nextLevel = int.Parse(nextValues[0]);
		}

		parent.Add(node);

		// A deeper next level nests under this node and an equal level becomes a sibling. A
		// shallower one climbs level - nextLevel ancestors: from level 2 to level 0 that climbs
		// from the level-1 parent to the root.
		if (nextLevel > level) {
			AppendTreeNode(parts, index + 1, node);
			return;
		}
		else if (nextLevel == level) {
			AppendTreeNode(parts, index + 1, parent);
			return;
		}

		XElement ancestor = parent;
		for (int i = nextLevel; i < level; i++) {
			ancestor = ancestor.Parent;
		}

		AppendTreeNode(parts, index + 1, ancestor);
	}

	/// <summary>
	/// Reads an area with attached data that comes from a file named after the first ':'. A missing
	/// file drops the record. Identical file contents are shared through the blobs dictionary.
	/// </summary>
	private static void ReadText(string[] tokens, string line, Dictionary<string, byte[]> blobs, List<FormElement> entities, HatchPattern pattern) {
		List<List<Vector2D>> clipLines = pattern.Lines;

		int dataStart = line.IndexOf(":") + 1;
		string dataPath = line.Substring(dataStart);

		if (File.Exists(dataPath) == false) {
			return;
		}
		Contour contour = Contour.Parse(tokens, false);
		int holeCount = int.Parse(tokens[5]);
		int extraCount = int.Parse(tokens[6]);
		// The hole coordinates follow the counted values and extra fields. With 2 holes and 3
		// extras they start at field 7 + 4 + 3 + 1 = 15 and fill fields 15 to 18.
		int holeStart = 7 + holeCount * 2 + extraCount + 1;
		// With clip lines, the area is clipped and each remaining point is stored in Holes in the
		// frame of the contour's first quad: point 3 is the origin, point 2 lies along u and point
		// 0 along v. This needs at least four points.
		if (clipLines.Count > 0) {
			Vector2D origin = contour.Points[3];
			Vector2D corner = contour.Points[2];
			Vector2D top = contour.Points[0];
			Vector2D axisU = corner - origin;
			Vector2D axisV = top - origin;
			Vector2D normalU = new Vector2D(axisV.Y, -axisV.X);
			Vector2D normalV = new Vector2D(-axisU.Y, axisU.X);
			// The inverse of the frame determinant. For origin (0,0), corner (2,0) and top (0,1)
			// it is 1/2, so the point (1, 0.5) maps to u 0.5 and v 0.5.
			double inverse = 1 / (axisU.X * axisV.Y - axisV.X * axisU.Y);
			Vector2D projectionU = normalU * inverse;
			Vector2D projectionV = normalV * inverse;
			PatternMapper shape = new PatternMapper((new List<List<Vector2D>>() {contour.Points}));
			PatternMapper clipper = new PatternMapper(clipLines);
			List<List<Vector2D>> paths = clipper.Intersect(shape, 0, false, pattern.Precision).ToPaths();
			SetTriangulation(contour, paths);
			// Clipping that leaves no area drops the record.
			if (contour.Points.Count == 0) {
				return;
			}
			for (int i = 0; i < contour.Points.Count; i++) {
				double u = projectionU.X * (contour.Points[i] - origin).X + projectionU.Y * (contour.Points[i] - origin).Y;
				double v = projectionV.X * (contour.Points[i] - origin).X + projectionV.Y * (contour.Points[i] - origin).Y;

				Vector2D mapped = new Vector2D(u, v);
				contour.Holes.Add(mapped);
			}
		}
		else {
			for (int i = 0; i < (holeCount * 2); i += 2) {
				contour.Holes.Add(new Vector2D(double.Parse(tokens[holeStart + i], NumberFormats.Invariant), double.Parse(tokens[holeStart + i + 1], NumberFormats.Invariant)));
			}
		}

		byte[] data = File.ReadAllBytes(dataPath);
		// The Base64 text of the whole file is the dictionary key, so repeated identical files
		// reuse the first array.
		string key = Base64Encoder.Encode(data);

		byte[] existing;
		if (blobs.TryGetValue(key, out existing)) {
			data = existing;
		}
		else {
			blobs.Add(key, data);
		}

		contour.EmbeddedData = data;

		entities.Add(contour);
	}

	/// <summary>
	/// Converts each pair of hex digits into one byte, so "0aff" gives 0x0A, 0xFF. An odd-length
	/// string fails on the last single digit.
	/// </summary>
	public static byte[] HexToBytes(string hex) {
		return Enumerable.Range(0, hex.Length)
						 .Where(index => index % 2 == 0)
						 .Select(index => Convert.ToByte(hex.Substring(index, 2), 16))
						 .ToArray();
	}

	/// <summary>
	/// All four bounds are inclusive, so a point on the edge counts as inside.
	/// </summary>
	private static bool IsInside(Vector2D min, Vector2D max, Vector2D point) {
		if (point.X >= min.X) {
			if (point.Y >= min.Y) {
				if ((point.X <= max.X) && (point.Y <= max.Y)) {
					return true;
				}
			}
		}

		return false;
	}

	public static XmlWriterSettings CreateXmlSettings() {
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.IndentChars = "\t";
		// The declaration is left out because WriteDrawing writes its own as raw text.
		settings.OmitXmlDeclaration = true;
		// UTF-8 without a byte-order mark.
		settings.Encoding = new UTF8Encoding(false);
		settings.NewLineChars = "\n";
		settings.NewLineHandling = NewLineHandling.Replace;
		return settings;
	}

	/// <summary>
	/// A .dvgz path becomes a zip holding one entry named after the file with a .dvg extension; any
	/// other path gets plain XML. Returning inside the using blocks still disposes the writer,
	/// entry, archive and stream.
	/// </summary>
	public static void SaveDrawing(List<FormElement> entities, List<Layer> layers, filetypes fileType, string path) {
		XmlWriterSettings settings = CreateXmlSettings();

		if ((Path.GetExtension(path).ToLower() == ".dvgz")) {
			using (FileStream stream = new FileStream(path, FileMode.Create)) {
				using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create)) {
					using (Stream entryStream = archive.CreateEntry(Path.GetFileNameWithoutExtension(path) + ".dvg", CompressionLevel.Optimal).Open()) {
						using (XmlWriter writer = XmlWriter.Create(entryStream, settings)) {
							WriteDrawing(writer, entities, layers, fileType);
							return;
						}
					}
				}
			}
		}
		using (XmlWriter writer = XmlWriter.Create(path, settings)) {
			WriteDrawing(writer, entities, layers, fileType);
		}
	}

	public static void WriteDrawing(XmlWriter writer, List<FormElement> entities, List<Layer> layers, filetypes fileType) {
		// Bounds come from each entity's attached layout, without font measurement.
		BoundingBox2 bounds = CombineEntities(entities, false, true, null);

		writer.WriteRaw(@"<?xml version=""1.0"" encoding=""utf-8"" ?>
");
		writer.WriteStartElement("DRAWING");
		writer.WriteAttributeString("version", "1.2");
		writer.WriteAttributeString("mins", bounds.Min.X.ToString(NumberFormats.Invariant) + ";" + bounds.Min.Y.ToString(NumberFormats.Invariant));
		writer.WriteAttributeString("maxs", bounds.Max.X.ToString(NumberFormats.Invariant) + ";" + bounds.Max.Y.ToString(NumberFormats.Invariant));
		writer.WriteAttributeString("filetype", fileType.ToString());

		// Layers must not be null here; LoadDrawing sets Layers to null for sheets with no layers.
		foreach (Layer layer in layers) {
			layer.ToXElement().WriteTo(writer);
		}
		foreach (FormElement entity in entities) {
			entity.ToXml(true, 5).WriteTo(writer);
		}
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}

	/// <summary>
	/// Builds the same DRAWING element in memory. A null entity list yields an element with only
	/// the version attribute.
	/// </summary>
	public static XElement BuildXmlDocument(List<FormElement> entities, List<Layer> layers, int decimals) {
		XElement drawing = new XElement("DRAWING", new XAttribute("version", "1.2"));

		if ((entities != null)) {
			// A format such as "#.000000" drops a leading zero: 0.5 is written as ".500000".
			string format = "#." + new string('0', decimals);
			BoundingBox2 bounds = CombineEntities(entities, false, true, null);

			drawing.Add(new XAttribute("mins", bounds.Min.X.ToString(format, NumberFormats.Invariant) + ";" + bounds.Min.Y.ToString(format, NumberFormats.Invariant)));
			drawing.Add(new XAttribute("maxs", bounds.Max.X.ToString(format, NumberFormats.Invariant) + ";" + bounds.Max.Y.ToString(format, NumberFormats.Invariant)));
			foreach (Layer layer in layers) {
				drawing.Add(layer.ToXElement());
			}

			foreach (FormElement entity in entities) {
				drawing.Add(entity.ToXml(true, decimals));
			}
		}
		return drawing;
	}

	public static void ConvertToFile(string source, string target, bool keepScale, bool converterOption, bool readSections) {
		ConvertToFile(source, target, keepScale, converterOption, 1.0, readSections);
	}

	public static void ConvertToFile(string source, string target, bool keepScale, bool converterOption, double scale, bool readSections) {
		// Only the first loaded sheet is converted; a file with several TABLE sheets loses the
		// others.
		DrawingDocument document = LoadDrawing(source, false, keepScale, converterOption, readSections, null, false, null)[0];

		foreach (FormElement entity in document.Entities) {
			entity.SetScale(scale);
		}
		// The replacements run over the whole XML text in the listed order.
		string xml = BuildXmlDocument(document.Entities, document.Layers, 6).ToString()
			.Replace(@"LINE", "Line").Replace(@"LWPOLYLINE", "Lwpolyline").Replace(@"POINT", "Point")
			.Replace(@"CIRCLE", "Circle").Replace(@"ARC", "Arc").Replace(@"POLYLINE", "Polyline").Replace(@"ELLIPSE", "Ellipse");

		File.WriteAllText(target, xml);
	}

	/// <summary>
	/// Performs the same steps as the overload above.
	/// </summary>
	public static void ConvertToFile(string source, string target, bool keepScale, bool converterOption, double scale, bool readSections, bool unused) {
		DrawingDocument document = LoadDrawing(source, false, keepScale, converterOption, readSections, null, false, null)[0];

		foreach (FormElement entity in document.Entities) {
			entity.SetScale(scale);
		}
		string xml = BuildXmlDocument(document.Entities, document.Layers, 6).ToString()
			.Replace(@"LINE", "Line").Replace(@"LWPOLYLINE", "Lwpolyline").Replace(@"POINT", "Point")
			.Replace(@"CIRCLE", "Circle").Replace(@"ARC", "Arc").Replace(@"POLYLINE", "Polyline").Replace(@"ELLIPSE", "Ellipse");

		File.WriteAllText(target, xml);
	}

	/// <summary>
	/// Replaces the leading run of characters outside the excluded set and each such run that
	/// directly follows a ';'. With replacement "X", "abc;def1" becomes "X;X1".
	/// </summary>
	public static string ReplacePattern(string input, string replacement) {
		string pattern = @"(^[^0-9TC()*#'!\[:;\\\]<>`~\+\=\|\&]*)|((?<=\;)[^0-9TC\(\)*#'!\[;\\\]<>`~\+\=\|\&]*)";

		return System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement);
	}

	/// <summary>
	/// Parses a compact stamp of the form year, month, day, 'T', time, with an optional zone. A "-"
	/// zone adds its hours and minutes and a "+" zone subtracts them, so a "+02" suffix moves the
	/// time back two hours. Empty input and the all-zero stamp return an empty string.
	/// </summary>
	private static string ParseTimestamp(string value) {
		if (string.IsNullOrWhiteSpace(value) || value == "00000000T000000")
			return string.Empty;
		string pattern = @"^(\d{4})(\d{2})?(\d{2})?T?(\d{2})?(\d{2})?(\d{2})?(Z|-|\+)?(\d{2})?(\d{2})?$";
		Match match = Regex.Match(value, pattern);

		// The digit groups after the year are optional; any that are missing parse as 0.
		int year = int.Parse(match.Groups[1].Value);
		int.TryParse(match.Groups[2].Value, out int month);
		int.TryParse(match.Groups[3].Value, out int day);
		int.TryParse(match.Groups[4].Value, out int hour);
		int.TryParse(match.Groups[5].Value, out int minute);
		int.TryParse(match.Groups[6].Value, out int second);
		Group zoneGroup = match.Groups[7];
		string zone = zoneGroup == null ? null : zoneGroup.Value;
		int.TryParse(match.Groups[8].Value, out int zoneHours);
		int.TryParse(match.Groups[9].Value, out int zoneMinutes);

		if (zone == "-")
		{
			hour += zoneHours;
			minute += zoneMinutes;
		}
		else if (zone == "+")
		{
			hour -= zoneHours;
			minute -= zoneMinutes;
		}

		return new DateTime(year, month, day, hour, minute, second).ToString();
	}

	public enum filetypes : int {unknown = 0, dwg = 1, dgn = 2, dwfx = 3, pdf = 4, dvg = 5, dvgz = 6, dxf = 7}

	/// <summary>
	/// Clip shape for a sheet, built from a SPLINE_FIT record and shared by ApplyPattern,
	/// BuildOutline, ReadText and text records.
	/// </summary>
	public sealed class HatchPattern {
		/// <summary>
		/// The growth distance that ExpandedLines was built for.
		/// </summary>
		public float Tolerance;
		public List<List<Vector2D>> Lines = new List<List<Vector2D>>();
		/// <summary>
		/// Empty until ApplyPattern first needs grown lines; rebuilt when the growth changes.
		/// </summary>
		public List<List<Vector2D>> ExpandedLines = new List<List<Vector2D>>();
		public int Copies = 1;
		/// <summary>
		/// Set from the scaling records as 5 plus the truncated log10, capped at 8.
		/// </summary>
		public int Precision = 8;
	}

	public sealed class DrawingDocument {
		public List<FormElement> Entities;
		public bool IsDirty;
		/// <summary>
		/// Null unless a BACKGROUND record was read.
		/// </summary>
		public Vector2D? Offset;
		/// <summary>
		/// Indexed by layer Index, with null gaps; LoadDrawing replaces an empty list with null.
		/// </summary>
		public List<Layer> Layers;
		public HatchPattern Pattern;
		/// <summary>
		/// Combined box of the sheet's entities, set at the end of loading.
		/// </summary>
		public BoundingBox2 View;

		public DrawingDocument() {
			Entities = new List<FormElement>();
			Layers = new List<Layer>();
			Pattern = new HatchPattern();
		}

		/// <summary>
		/// Stores the given lists themselves rather than copies.
		/// </summary>
		public DrawingDocument(List<FormElement> entities, List<Layer> layers) {
			Entities = entities;
			Layers = layers;
			Pattern = new HatchPattern();
		}

		public IEnumerable<PathText> GetEntities() {
			return DrawingLoader.EnumerateEntities(Entities, Layers);
		}

		/// <summary>
		/// Returns true as soon as an entity with a non-negative order sits on an existing layer
		/// whose IsOn is false; negative or out-of-range orders and null layers are skipped.
		/// </summary>
		public bool HasVisibleEntities() {
			if (Entities != null && Layers != null) {
				foreach (FormElement entity in Entities) {
					if (entity.Order < 0) {
						continue;
					}
					if (entity.Order < Layers.Count) {
						Layer layer = Layers[entity.Order];

						if (layer != null && layer.IsOn == false) {
							return true;
						}
					}
				}
			}
			return false;
		}
	}

	public sealed class Layer {
		public int Index;
		public bool IsOn;
		public string Name;

		/// <summary>
		/// The prefix is a looked-up string followed by 1 or 0 for IsOn, a ';', and the name with
		/// ';' characters replaced.
		/// </summary>
		public override string ToString() {
			return ResourceStrings.LookupString(-337312052) + (this.IsOn ? 1 : 0).ToString() + ";" + this.Name.Replace(";", @"\""");
		}

		/// <summary>
		/// The name passes through ReplacePattern, and the active flag is written as "True" or
		/// "False".
		/// </summary>
		public XElement ToXElement() {
			return new XElement("A",
				new XAttribute("main", DrawingLoader.ReplacePattern(this.Name, @"\""")),
				new XAttribute("active", this.IsOn.ToString()));
		}

		/// <summary>
		/// Field 1 is the index. The layer is on when fields 2 and 3 add up to more than zero, so 0
		/// and 1 give on. The name is everything after the first colon.
		/// </summary>
		public static Layer Parse(string[] tokens, string line) {
			return new Layer {
				Index = int.Parse(tokens[1], NumberFormats.Invariant),
				IsOn = (int.Parse(tokens[2], NumberFormats.Invariant) + int.Parse(tokens[3], NumberFormats.Invariant)) > 0,
				Name = line.Substring(line.IndexOf(":") + 1)
			};
		}
	}
}

/*
 * Turns plugin file records into upload entries and serializes binary data blocks into XML.
 * BuildFileEntries handles drawings and BuildRecordEntries handles models; both match each file by
 * Guid against sections or layers and can attach a PropertyDraft from CreatePropertyDraft.
 * ModelLoader returns the upload session for a host and, when validating, first runs a license
 * step. For DataBlockWriter, callers write values with WriteIntArray, which picks a block through
 * AllocateBlock and records its offset through WriteBlockHeader. WriteDataBlocks then rewrites
 * every block buffer in place, so it must run only after all values are written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;
using FluentValidation.Results;

internal static class PluginFileMapper2
{
	/// <summary>
	/// Predicate holder for List.Find over a section's items: an item matches when its Guid equals
	/// folderId, which must be set before the predicate is used.
	/// </summary>
	[CompilerGenerated]
	private sealed class FolderMatch
	{
		public string folderId;

		internal bool MatchesFolder(ProjectDataRecord record)
		{
			return record.Guid == folderId;
		}
	}

	/// <summary>
	/// Predicate holder for the layer lookup in BuildRecordEntries: a layer matches when its Guid
	/// equals collectionId.
	/// </summary>
	[CompilerGenerated]
	private sealed class CollectionMatch
	{
		public string collectionId;

		internal bool MatchesCollection(Layer layer)
		{
			return layer.Guid == collectionId;
		}
	}

	/// <summary>
	/// Holds the record being built in BuildFileEntries; a section matches when its Guid equals the
	/// record's native Guid.
	/// </summary>
	[CompilerGenerated]
	private sealed class EntryMatch
	{
		public WebFileRecord entry;

		internal bool MatchesEntry(ProjectSection section)
		{
			return section.Guid == entry.GetNativeGuid();
		}
	}

	/// <summary>
	/// Singleton instance plus a lazily filled delegate, so CreatePropertyDraft creates the
	/// property predicate once and then reuses it; only properties with a master id pass.
	/// </summary>
	[CompilerGenerated]
	[Serializable]
	private sealed class PropertyFilter
	{
		public static Func<PluginWeb_Property, bool> cachedPredicate;

		public static readonly PropertyFilter instance = new PropertyFilter();

		internal bool IsIncludedProperty(PluginWeb_Property property)
		{
			return PropertyExtensions.HasMasterId(property);
		}
	}

	/// <summary>
	/// Builds one WebFileRecord per input file, in input order. A file that is not a drawing only
	/// causes a warning and is still mapped. Notes, folder id and sort order come from the section
	/// whose Guid matches the record; those steps depend on the result of Guards.CheckNotNull,
	/// whose message names the file.
	/// </summary>
	public static List<WebFileRecord> BuildFileEntries(List<PluginWeb_File> files, List<ProjectSection> sections, FileRegistry registry, bool withProperties)
	{
		List<WebFileRecord> fileEntries = new List<WebFileRecord>();
		foreach (PluginWeb_File pluginWeb_File in files)
		{
			EntryMatch entryMatch = new EntryMatch();
			Guards.WarnUnlessTrue(pluginWeb_File.IsDrawing(), ResourceStrings.LookupString(-337330213));
			entryMatch.entry = new WebFileRecord(pluginWeb_File);
			ProjectSection section = sections.Find(entryMatch.MatchesEntry);
			if (!Guards.CheckNotNull(section, ResourceStrings.LookupString(-337330567) + pluginWeb_File.NativeCadName + ResourceStrings.LookupString(-337330578)))
			{
				FolderMatch folderMatch = new FolderMatch();
				entryMatch.entry.UpdateNotes(section.GetTitle());
				folderMatch.folderId = CadFilePropertyProvider.GetDropdownEntryId(pluginWeb_File);
				if (!string.IsNullOrEmpty(folderMatch.folderId))
				{
					entryMatch.entry.SetFolderId(folderMatch.folderId);
					// The TryParse result is ignored, so sortOrder is 0 when no item matches, the
					// payload is null or it does not parse; a payload of "12" gives 12.
					int.TryParse(section.GetItems().Find(folderMatch.MatchesFolder)?.GetPayload(), out var sortOrder);
					entryMatch.entry.SetSortOrder(sortOrder);
				}
			}
			// The title comes from property -987 when that property exists, and from the file
			// Title otherwise; it is trimmed before the suffix is stripped.
			string reference = pluginWeb_File.GetPropertyIfExists((LongId)(-987L))?.TextValue ?? pluginWeb_File.Title;
			entryMatch.entry.SetTitle(SystemHelpers.StripSuffix(reference.Trim()));
			// The label comes from property -991 when present, or from the file name, with its
			// suffix replaced by a resource string.
			string drawingNumber = SystemHelpers.ReplaceSuffix(pluginWeb_File.GetPropertyIfExists((LongId)(-991L))?.TextValue ?? pluginWeb_File.FileName, ResourceStrings.LookupString(-337330527));
			entryMatch.entry.SetLabel(drawingNumber);
			// Without withProperties the draft is set to null explicitly, not left unset.
			PropertyDraft propertyDraft = (withProperties ? CreatePropertyDraft(pluginWeb_File, entryMatch.entry) : null);
			entryMatch.entry.SetDraft(propertyDraft);
			fileEntries.Add(entryMatch.entry);
		}
		return fileEntries;
	}

	/// <summary>
	/// Model counterpart of BuildFileEntries: one IfcUploadFile per file. The display value becomes
	/// the file name, the rooms export key sets validity and the dropdown entry id becomes the
	/// folder id. The sort order comes from the matching layer, the title is always empty, and the
	/// selected flag is applied to every entry.
	/// </summary>
	public static List<IfcUploadFile> BuildRecordEntries(List<PluginWeb_File> files, List<ReportSection> sections, List<Layer> layers, bool selected, bool withProperties)
	{
		List<IfcUploadFile> uploadFiles = new List<IfcUploadFile>();
		foreach (PluginWeb_File pluginWeb_File in files)
		{
			CollectionMatch collectionMatch = new CollectionMatch();
			Guards.WarnUnlessTrue(pluginWeb_File.IsModel(), ResourceStrings.LookupString(-337330540));
			IfcUploadFile uploadFile = new IfcUploadFile(pluginWeb_File);
			string displayValue = CadFilePropertyProvider.GetDropdownDisplayValue(pluginWeb_File);
			uploadFile.ApplyFileName(displayValue);
			uploadFile.ApplyValid(pluginWeb_File.RoomsExport.Key);
			collectionMatch.collectionId = CadFilePropertyProvider.GetDropdownEntryId(pluginWeb_File);
			uploadFile.SetFolderId(collectionMatch.collectionId);
			// layers may be null; then, as when no layer matches, no sort order is set.
			Layer layer = ((layers != null) ? layers.Find(collectionMatch.MatchesCollection) : null);
			if (layer != null)
			{
				// When the layer number does not parse, a warning is logged and sortOrder, which
				// is 0 after the failed parse, is still applied.
				if (!int.TryParse(layer.GetNumber(), out var sortOrder))
				{
					Logger.LogWarning(ResourceStrings.LookupString(-337331906), null);
				}
				uploadFile.SetSortOrder(sortOrder);
			}
			uploadFile.SetTitle(string.Empty);
			string drawingNumber = SystemHelpers.ReplaceSuffix(pluginWeb_File.GetPropertyIfExists((LongId)(-991L))?.TextValue ?? pluginWeb_File.FileName, ResourceStrings.LookupString(-337335321));
			uploadFile.SetLabel(drawingNumber);
			PropertyDraft propertyDraft = (withProperties ? CreatePropertyDraft(pluginWeb_File, uploadFile) : null);
			uploadFile.SetDraft(propertyDraft);
			uploadFiles.Add(uploadFile);
			uploadFile.SetSelected(selected);
		}
		return uploadFiles;
	}

	/// <summary>
	/// Copies box data, external id and asset type from the file into a new draft, then adds the
	/// properties that have a master id as IRecordStamp items.
	/// </summary>
	private static PropertyDraft CreatePropertyDraft(PluginWeb_File file, ComponentInfo component)
	{
		// The key of the selected dropdown entry of property -988; it is null if the property,
		// dropdown, selection or key is missing.
		string idText = file.GetPropertyIfExists((LongId)(-988L))?.DropdownValue?.SelectedEntry?.Key;
		LongId? maxValue = default(LongId?);
		// maxValue stays null unless the key is non-empty and parses as a LongId.
		if (!string.IsNullOrEmpty(idText))
		{
			LongId parsedId;
			bool parsed = LongId.TryParse(idText, out parsedId);
			if (parsed)
			{
				maxValue = parsedId;
			}
		}
		PropertyDraft draft = new PropertyDraft
		{
			Deadline = file.BoxData.FolderId,
			Name = component.NativeCadName
		};
		draft.SetLabel(file.BoxData.BoxName);
		draft.Code = file.DrawingExternalId;
		draft.SetVersion(file.BoxData.MasterId);
		draft.SetNote(file.BoxData.Version);
		draft.SetUnit(file.BoxData.Path);
		// Active only for Model or IFC asset types.
		draft.SetIsActive(file.FileAssetType == ViewKind.Model || file.FileAssetType == ViewKind.IFC);
		List<PluginWeb_Property> properties = file.Properties;
		Func<PluginWeb_Property, bool> predicate = PropertyFilter.cachedPredicate;
		if (predicate == null)
		{
			predicate = PropertyFilter.instance.IsIncludedProperty;
			PropertyFilter.cachedPredicate = predicate;
		}
		draft.SetItems(properties.Where(predicate).Select(PluginWeb_Property.ToPririLorProperty).Cast<IRecordStamp>().ToList());
		draft.SetMaxValue(maxValue);
		draft.SetIsRequired(false);
		draft.SetTag(null);
		return draft;
	}
}
internal sealed class ModelLoader : IWebViewFactory
{
	/// <summary>
	/// Shared instances: Validating may load a model before returning the session, while Direct
	/// returns the session as found.
	/// </summary>
	public static readonly ModelLoader Validating = new ModelLoader(validate: true);

	public static readonly ModelLoader Direct = new ModelLoader(validate: false);

	private readonly bool validate;

	/// <summary>
	/// Private, so only the two static instances exist.
	/// </summary>
	private ModelLoader(bool validate = true)
	{
		this.validate = validate;
	}

	/// <summary>
	/// Returns null when AppSession has no session for the host. With validation and no active
	/// session it goes through LoadModel, which can also return null.
	/// </summary>
	public IUploadSessionView Load(IWebViewHost host)
	{
		IUploadSessionView session = AppSession.GetInstance(host);
		if (session == null)
		{
			return null;
		}
		if (validate && !session.HasSession())
		{
			return LoadModel(session, host);
		}
		return session;
	}

	/// <summary>
	/// Tries to assign a license automatically and otherwise asks the user through the selector. If
	/// neither yields a job, the session is refreshed and null is returned; otherwise the job is
	/// passed to RemoveModel.
	/// </summary>
	private static IUploadSessionView LoadModel(IUploadSessionView session, IWebViewHost host)
	{
		HandleCache cache = new HandleCache(session);
		// The window state is disposed on every exit, including the early null return.
		using (MessageBoxHelper.GetSession().GetWindowState(MessageCatalog.LoadingModelProgress))
		{
			ExportJob job = cache.AssignLicense();
			if (job == null)
			{
				using (new ProfilingScope())
				{
					job = cache.ShowLicenseSelector(host);
				}
			}
			if (job == null)
			{
				Logger.LogInfo(ResourceStrings.LookupString(-337371464), null);
				session.RefreshSession();
				return null;
			}
			session.RemoveModel(job);
		}
		return session;
	}
}
/// <summary>
/// Request payload holding a list of user groups; the property stores whatever reference it is
/// given, null included.
/// </summary>
internal sealed class UserGroupContainer : FileRequestBase
{
	private List<IdentifiedItem> userGroups;

	public List<IdentifiedItem> UserGroups
	{
		get
		{
			return userGroups;
		}
		set
		{
			userGroups = value;
		}
	}
}
/// <summary>
/// Base validator: a null context or instance gives a failed result instead of throwing, and
/// top-level failures are reported.
/// </summary>
internal abstract class EntityValidator2<T> : AbstractValidator<T>
{
	/// <summary>
	/// Validate(instance) runs the override below, so a failing top-level result goes through
	/// ReportFailures there and then through ReportResult here with the given options.
	/// </summary>
	public ValidationResult ValidateAndReport(T instance, MessageBoxOptions options)
	{
		ValidationResult validationResult = Validate(instance);
		if (!validationResult.IsValid)
		{
			ValidationReporter.ReportResult(validationResult, options);
		}
		return validationResult;
	}

	public override ValidationResult Validate(ValidationContext<T> context)
	{
		if (context == null || context.InstanceToValidate == null)
		{
			// A single failure whose message is formatted with this validator.
			ValidationResult failedResult = new ValidationResult();
			ValidationFailure failure = new ValidationFailure
			{
				ErrorMessage = string.Format(ResourceStrings.LookupString(-337323620), this)
			};
			failedResult.Errors.Add(failure);
			return failedResult;
		}
		ValidationResult validationResult = base.Validate(context);
		// Child contexts skip reporting, which is left to the top-level validation.
		if (!validationResult.IsValid && !context.IsChildContext)
		{
			ValidationReporter.ReportFailures(validationResult.Errors, this, context.InstanceToValidate);
		}
		return validationResult;
	}
}
internal sealed partial class DataBlockWriter
{
	/// <summary>
	/// A BinaryWriter over its own MemoryStream, tagged with the block kind that selects the
	/// encoding in WriteDataBlocks. Position and length are cast to int.
	/// </summary>
	public sealed class DataBlock
	{
		public BinaryWriter writer;

		public BlockWriterKind kind;

		public int GetPosition()
		{
			return (int)writer.BaseStream.Position;
		}

		public int GetLength()
		{
			return (int)writer.BaseStream.Length;
		}

		public void Close()
		{
			writer.Close();
			writer.Dispose();
		}
	}

	[DefaultMember("Item")]
	public sealed class DataBlockCollection : IDisposable
	{
		/// <summary>
		/// Blocks stay in creation order; AllocateBlock appends overflow blocks at the end, and
		/// block indexes are what the offset texts refer to.
		/// </summary>
		public List<DataBlock> blocks = new List<DataBlock>();

		/// <summary>
		/// One block per listed kind, in list order; duplicate kinds give separate blocks.
		/// </summary>
		public DataBlockCollection(List<BlockWriterKind> kinds)
		{
			foreach (BlockWriterKind blockKind in kinds)
			{
				blocks.Add(new DataBlock
				{
					kind = blockKind,
					writer = new BinaryWriter(new MemoryStream())
				});
			}
		}

		/// <summary>
		/// Split mode creates three blocks with fixed kinds; otherwise there is one block whose
		/// kind is the enum default.
		/// </summary>
		public DataBlockCollection(bool split)
		{
			if (split)
			{
				blocks.Add(new DataBlock
				{
					kind = BlockWriterKind.kdint_colored_writer,
					writer = new BinaryWriter(new MemoryStream())
				});
				blocks.Add(new DataBlock
				{
					kind = BlockWriterKind.kdint_three_delta_writer,
					writer = new BinaryWriter(new MemoryStream())
				});
				blocks.Add(new DataBlock
				{
					kind = BlockWriterKind.kdu16_colored_writer,
					writer = new BinaryWriter(new MemoryStream())
				});
			}
			else
			{
				blocks.Add(new DataBlock
				{
					writer = new BinaryWriter(new MemoryStream())
				});
			}
		}

		public DataBlock GetBlock(int index)
		{
			return blocks[index];
		}

		/// <summary>
		/// Closes each block's writer and empties the list, so block indexes are invalid
		/// afterwards.
		/// </summary>
		public void Dispose()
		{
			foreach (DataBlock block in blocks)
			{
				block.Close();
			}
			blocks.Clear();
		}

		/// <summary>
		/// Searches from the end, so the newest block of a kind wins, and that is where overflow
		/// blocks land. The fallback is the newest kd_null_writer block, then the last block. For
		/// kinds [A, B, A], a search for A gives 2; a search for C with no null block gives 2; an
		/// empty list gives -1.
		/// </summary>
		public int FindBlockIndex(BlockWriterKind kind)
		{
			for (int index = blocks.Count - 1; index >= 0; index--)
			{
				if (blocks[index].kind == kind)
				{
					return index;
				}
			}
			for (int index = blocks.Count - 1; index >= 0; index--)
			{
				if (blocks[index].kind == BlockWriterKind.kd_null_writer)
				{
					return index;
				}
			}
			return blocks.Count - 1;
		}

		/// <summary>
		/// If the chosen block would grow past 700,000,000 bytes, a new block with the same kind is
		/// appended and its index returned. Length 699,999,000 plus size 2,000 starts a new block;
		/// later searches for that kind find the new block first.
		/// </summary>
		public int AllocateBlock(int size, BlockWriterKind kind)
		{
			int blockIndex = FindBlockIndex(kind);
			if (blocks[blockIndex].GetLength() + size > 700000000)
			{
				DataBlock block = new DataBlock
				{
					writer = new BinaryWriter(new MemoryStream()),
					kind = blocks[blockIndex].kind
				};
				blocks.Add(block);
				return blocks.Count - 1;
			}
			return blockIndex;
		}
	}

	/// <summary>
	/// All three array fields share offset 0, so setting bytes lets the same buffer be read as
	/// shorts or ints without copying.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 2)]
	public sealed class BufferView
	{
		[FieldOffset(0)]
		public byte[] bytes;

		[FieldOffset(0)]
		public short[] shorts;

		[FieldOffset(0)]
		public int[] ints;
	}

	/// <summary>
	/// useUserOverride is false, so user settings do not change the number format.
	/// </summary>
	public static NumberFormatInfo invariantNumberFormat = new CultureInfo(ResourceStrings.LookupString(-337329421), useUserOverride: false).NumberFormat;

	/// <summary>
	/// Writes one element per block with an index-based id attribute. Each block's buffer is taken
	/// with GetBuffer, which does not copy, and is transformed in place according to its kind. The
	/// writer is flushed first so that the stream holds every written byte.
	/// </summary>
	public static void WriteDataBlocks(XmlWriter writer, DataBlockCollection blocks)
	{
		for (int i = 0; i < blocks.blocks.Count; i++)
		{
			writer.WriteStartElement(ResourceStrings.LookupString(-337302417));
			writer.WriteAttributeString(ResourceStrings.LookupString(-337329243), ResourceStrings.LookupString(-337302436) + i.ToString(ResourceStrings.LookupString(-337325544)));
			blocks.GetBlock(i).writer.Flush();
			if (blocks.GetBlock(i).kind == BlockWriterKind.kdpos_writer)
			{
				int length = blocks.GetBlock(i).GetLength();
				byte[] buffer = ((MemoryStream)blocks.GetBlock(i).writer.BaseStream).GetBuffer();
				writer.WriteAttributeString(ResourceStrings.LookupString(-337310294), ResourceStrings.LookupString(-337302338));
				byte[] copy = new byte[length];
				Buffer.BlockCopy(buffer, 0, copy, 0, length);
				// Splits the 4-byte groups into byte planes: for 8 bytes a0 a1 a2 a3 b0 b1 b2 b3
				// the result is a0 b0 a1 b1 a2 b2 a3 b3.
				for (int j = 0; j < length; j += 4)
				{
					buffer[j / 4 + 0] = copy[j];
					buffer[j / 4 + length / 4] = copy[j + 1];
					buffer[j / 4 + length / 4 * 2] = copy[j + 2];
					buffer[j / 4 + length / 4 * 3] = copy[j + 3];
				}
				writer.WriteAttributeString(ResourceStrings.LookupString(-337310314), ResourceStrings.LookupString(-337302338));
				// Runs backwards so that each byte subtracts the still-unchanged previous byte;
				// the first byte is kept. With the default unchecked arithmetic, 5, 7, 10 becomes
				// 5, 2, 3, and 3 after 250 becomes 9.
				for (int index = length - 1; index > 0; index--)
				{
					buffer[index] -= buffer[index - 1];
				}
			}
			else if (blocks.GetBlock(i).kind == BlockWriterKind.kdpos_delta_writer)
			{
				int length = blocks.GetBlock(i).GetLength();
				byte[] buffer = ((MemoryStream)blocks.GetBlock(i).writer.BaseStream).GetBuffer();
				writer.WriteAttributeString(ResourceStrings.LookupString(-337310325), ResourceStrings.LookupString(-337302338));
				byte[] copy = new byte[length];
				Buffer.BlockCopy(buffer, 0, copy, 0, length);
				// The same plane split as above with 8 planes, one per byte of each 8-byte group.
				for (int k = 0; k < length; k += 8)
				{
					buffer[k / 8 + 0] = copy[k];
					buffer[k / 8 + length / 8] = copy[k + 1];
					buffer[k / 8 + length / 8 * 2] = copy[k + 2];
					buffer[k / 8 + length / 8 * 3] = copy[k + 3];
					buffer[k / 8 + length / 8 * 4] = copy[k + 4];
					buffer[k / 8 + length / 8 * 5] = copy[k + 5];
					buffer[k / 8 + length / 8 * 6] = copy[k + 6];
					buffer[k / 8 + length / 8 * 7] = copy[k + 7];
				}
				writer.WriteAttributeString(ResourceStrings.LookupString(-337310314), ResourceStrings.LookupString(-337302338));
				for (int index = length - 1; index > 0; index--)
				{
					buffer[index] -= buffer[index - 1];
				}
			}
			else if (blocks.GetBlock(i).kind == BlockWriterKind.kdint_colored_writer || blocks.GetBlock(i).kind == BlockWriterKind.kdu16_colored_writer || blocks.GetBlock(i).kind == BlockWriterKind.kdint_writer)
			{
				// The length counted in 16-bit values; the view reads the same buffer as shorts.
				int shortCount = blocks.GetBlock(i).GetLength() / 2;
				BufferView view = new BufferView();
				view.bytes = ((MemoryStream)blocks.GetBlock(i).writer.BaseStream).GetBuffer();
				short[] shortData = view.shorts;
				if (blocks.GetBlock(i).kind == BlockWriterKind.kdu16_colored_writer)
				{
					writer.WriteAttributeString(ResourceStrings.LookupString(-337302447), ResourceStrings.LookupString(-337302338));
					short[] copy = new short[shortCount];
					Buffer.BlockCopy(shortData, 0, copy, 0, shortCount * 2);
					// Four planes of shorts: x0 x1 x2 x3 y0 y1 y2 y3 becomes x0 y0 x1 y1 x2 y2 x3
					// y3.
					for (int l = 0; l < shortCount; l += 4)
					{
						shortData[l / 4 + 0] = copy[l];
						shortData[l / 4 + shortCount / 4] = copy[l + 1];
						shortData[l / 4 + shortCount / 4 * 2] = copy[l + 2];
						shortData[l / 4 + shortCount / 4 * 3] = copy[l + 3];
					}
				}
				else if (blocks.GetBlock(i).kind == BlockWriterKind.kdint_writer)
				{
					writer.WriteAttributeString(ResourceStrings.LookupString(-337310217), ResourceStrings.LookupString(-337302338));
					short[] copy = new short[shortCount];
					Buffer.BlockCopy(shortData, 0, copy, 0, shortCount * 2);
					// Three planes of shorts: a0 a1 a2 b0 b1 b2 becomes a0 b0 a1 b1 a2 b2.
					// kdint_colored_writer blocks skip both splits and only get the delta below.
					for (int m = 0; m < shortCount; m += 3)
					{
						shortData[m / 3 + 0] = copy[m];
						shortData[m / 3 + shortCount / 3] = copy[m + 1];
						shortData[m / 3 + shortCount / 3 * 2] = copy[m + 2];
					}
				}
				writer.WriteAttributeString(ResourceStrings.LookupString(-337302351), ResourceStrings.LookupString(-337302338));
				// A delta over all shorts, run backwards like the byte delta above.
				for (int index = shortCount - 1; index > 0; index--)
				{
					shortData[index] -= shortData[index - 1];
				}
			}
			else if (blocks.GetBlock(i).kind == BlockWriterKind.kducolored_writer)
			{
				// No plane split, only a byte delta.
				int length = blocks.GetBlock(i).GetLength();
				byte[] buffer = ((MemoryStream)blocks.GetBlock(i).writer.BaseStream).GetBuffer();
				writer.WriteAttributeString(ResourceStrings.LookupString(-337310314), ResourceStrings.LookupString(-337302338));
				for (int index = length - 1; index > 0; index--)
				{
					buffer[index] -= buffer[index - 1];
				}
			}
			else if (blocks.GetBlock(i).kind == BlockWriterKind.kdint_three_delta_writer)
			{
				// Ints are read through the view and only delta-encoded.
				int intCount = blocks.GetBlock(i).GetLength() / 4;
				BufferView view = new BufferView();
				view.bytes = ((MemoryStream)blocks.GetBlock(i).writer.BaseStream).GetBuffer();
				int[] ints = view.ints;
				writer.WriteAttributeString(ResourceStrings.LookupString(-337302361), ResourceStrings.LookupString(-337302338));
				for (int index = intCount - 1; index > 0; index--)
				{
					ints[index] -= ints[index - 1];
				}
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes the offset, count and type attributes for an array and returns the offset text.
	/// </summary>
	public static string WriteBlockHeader(XmlWriter writer, DataBlockCollection blocks, int count, string type, int blockIndex, int itemSize)
	{
		MemoryStream memoryStream = null;
		// Past 700,000,000 bytes the stream's capacity is raised to 110% of what is needed, capped
		// at 2,147,483,591 and never lowered. Length 750,000,000 with count 1,000,000 and itemSize
		// 12 needs 762,000,000, so the capacity becomes 838,200,000.
		if (blocks.GetBlock(blockIndex).GetPosition() > 700000000L && blocks.GetBlock(blockIndex).writer.BaseStream is MemoryStream stream)
		{
			memoryStream = stream;
			if (memoryStream.Length + itemSize * (long)count > memoryStream.Capacity)
			{
				int capacity = Math.Max(memoryStream.Capacity, (int)Math.Min(2147483591L, (memoryStream.Length + itemSize * (long)count) * 11 / 10));
				memoryStream.Capacity = capacity;
			}
		}
		// Block 0 gives the plain position, such as "4096"; any other block gives its index, a
		// separator and the position.
		string offsetText = ((blockIndex <= 0) ? blocks.GetBlock(blockIndex).GetPosition().ToString() : (blockIndex.ToString() + ResourceStrings.LookupString(-337315907) + blocks.GetBlock(blockIndex).GetPosition()));
		writer.WriteAttributeString(ResourceStrings.LookupString(-337369434), offsetText);
		writer.WriteAttributeString(ResourceStrings.LookupString(-337302172), count.ToString());
		writer.WriteAttributeString(ResourceStrings.LookupString(-337302182), type);
		return offsetText;
	}

	/// <summary>
	/// Writes the values into a block of the matching kind and returns the offset text, which is
	/// taken before the first value is written.
	/// </summary>
	public static string WriteIntArray(XmlWriter writer, DataBlockCollection blocks, bool shortValues, int[] values, bool skipFourth, bool unsigned)
	{
		string typeName = ResourceStrings.LookupString(-337334861) + (unsigned ? ResourceStrings.LookupString(-337337752) : ResourceStrings.LookupString(-337302270)) + (shortValues ? ResourceStrings.LookupString(-337302157) : ResourceStrings.LookupString(-337302150));
		// With skipFourth every fourth value, at indexes 3, 7 and so on, is dropped: 8 values give
		// count 6 and indexes 0, 1, 2, 4, 5, 6 are written.
		int count = (skipFourth ? (values.Length / 4 * 3) : values.Length);
		BlockWriterKind kind = (shortValues ? BlockWriterKind.kdint_colored_writer : BlockWriterKind.kdint_three_delta_writer);
		// The size in bytes that AllocateBlock checks against the block limit.
		int size = (shortValues ? (count * 2) : (count * 4));
		int blockIndex = blocks.AllocateBlock(size, kind);
		string offsetText = WriteBlockHeader(writer, blocks, count, typeName, blockIndex, 12);
		for (int i = 0; i < values.Length; i++)
		{
			if (skipFourth && (i & 3) == 3)
			{
				continue;
			}
			if (unsigned)
			{
				// Short writes keep the low 16 bits, so 70000 is stored as 4464.
				if (shortValues)
				{
					blocks.GetBlock(blockIndex).writer.Write((ushort)values[i]);
				}
				else
				{
					blocks.GetBlock(blockIndex).writer.Write((uint)values[i]);
				}
			}
			else if (shortValues)
			{
				blocks.GetBlock(blockIndex).writer.Write((short)values[i]);
			}
			else
			{
				blocks.GetBlock(blockIndex).writer.Write(values[i]);
			}
		}
		return offsetText;
	}

	public static string FormatPoint(Vector2D point)
	{
		// X and Y in the invariant format, joined by a resource separator.
		return point.X.ToString(invariantNumberFormat) + ResourceStrings.LookupString(-337367599) + point.Y.ToString(invariantNumberFormat);
	}

	public static void WritePointAttribute(XmlWriter writer, string name, Vector2D point)
	{
		// Uses point.ToString() rather than FormatPoint, so the text follows Vector2D's own
		// formatting.
		writer.WriteAttributeString(name, point.ToString());
	}

	public static string FormatTriplet(Vector32 vector, string format)
	{
		// X, separator, Y, separator, Z, each formatted with the given format string and the
		// invariant number format.
		string[] parts = new string[5]
		{
			vector.X.ToString(format, invariantNumberFormat),
			ResourceStrings.LookupString(-337367599),
			null,
			null,
			null
		};
		parts[2] = vector.Y.ToString(format, invariantNumberFormat);
		parts[3] = ResourceStrings.LookupString(-337367599);
		parts[4] = vector.Z.ToString(format, invariantNumberFormat);
		return string.Concat(parts);
	}

	public static string GetAttributeValue(XmlNode node, string name)
	{
		// Returns an empty string when the attribute is absent.
		if (node.Attributes[name] != null)
		{
			return node.Attributes[name].Value;
		}
		return string.Empty;
	}

	public static int GetIntAttribute(XmlNode node, string name)
	{
		// Returns 0 when the attribute is missing or does not parse as an integer; "42" gives 42,
		// while "4.2" fails under NumberStyles.Integer and gives 0.
		if (int.TryParse(GetAttributeValue(node, name), NumberStyles.Integer, NumberFormats.Invariant, out var parsed))
		{
			return parsed;
		}
		return 0;
	}

	public static bool GetBoolAttribute(XmlNode node, string name)
	{
		// Returns false when the attribute is missing or unparsable; "True" gives true, "1" gives
		// false.
		if (bool.TryParse(GetAttributeValue(node, name), out var parsed))
		{
			return parsed;
		}
		return false;
	}

	public static string GetSafeAttribute(XmlNode node, string name)
	{
		// The value comes from GetAttributeValue, so an absent attribute yields an empty string.
		string value = GetAttributeValue(node, name);
		string result = string.Empty;
		try
		{
			result = value;
		}
		catch (Exception)
		{
		}
		return result;
	}
}
internal static class RollbackResponseMapper
{
	/// <summary>
	/// Each named rollback response maps to its own state; UnknownError and any unlisted value map
	/// to the unknown-error state.
	/// </summary>
	public static SubmitState ToResultCode(this FmApiClient.RollbackResponseEnum response)
	{
		switch (response)
		{
		case FmApiClient.RollbackResponseEnum.CommitInProgress:
			return SubmitState.pf_22147_commit_in_progress;
		case FmApiClient.RollbackResponseEnum.UploadAlreadyCommitted:
			return SubmitState.pf_22148_already_committed;
		case FmApiClient.RollbackResponseEnum.RollbackSuccessful:
			return SubmitState.pf_22149_rollback_success;
		case FmApiClient.RollbackResponseEnum.UnknownError:
		default:
			return SubmitState.pf_22146_unknown_error;
		}
	}
}
/// <summary>
/// Exception raised with the ExportAborted code.
/// </summary>
internal sealed class KeyHolder : GenerationException
{
	private static readonly string key = ResourceStrings.LookupString(-337270856);

	public KeyHolder()
		: this(key)
	{
	}

	/// <summary>
	/// A null message is replaced by the default message from the resource table.
	/// </summary>
	public KeyHolder(string message)
		: base(message ?? key, ErrorCode2.ExportAborted)
	{
	}
}

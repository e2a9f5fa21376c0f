/*
 * DrawingPackage holds the state of one set of drawings and views being prepared for export and
 * upload, together with project metadata, upload settings and counters. Apart from private fields
 * reached through Get/Set pairs, its fields are public and other code reads and writes them
 * directly. ToXml writes a chosen subset of that state to an XML string, with an optional id
 * element from CreateIdElement that hashes Content. LoadFromXml reads the same kinds of elements
 * back, but into different fields: entry elements go to ViewGuids, property elements go to
 * Parameters, and the id element goes to ActiveDrawingId.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ChangeSummary {

	public sealed class DrawingPackage
	{
		/// <summary>
		/// SelectedObjects starts as null, while most other list fields start empty, so callers
		/// must check it for null before iterating.
		/// </summary>
		public List<Tekla.Structures.Model.ModelObject> SelectedObjects = null;
		public Tekla.Structures.Model.Model Model;
		public string ModelPath;
		public Tekla.Structures.Model.BasePoint Origin;
		public bool IsEnabled;
		public string Title;
		public bool IsIncluded = false;
		public bool IsSearchable = true;
		public int? ExportId;
		public string ExportName;
		public bool IsValid = false;
		public bool IsExported;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Tekla.Structures.Drawing.Drawing> drawings;
		/// <summary>
		/// ToXml writes one child element per entry, holding its Name and Guid. LoadFromXml never
		/// refills this list; it puts those guids into ViewGuids instead.
		/// </summary>
		public List<DrawingEntry> Entries = new List<DrawingEntry>();
		public Dictionary<Tekla.Structures.Drawing.Drawing, List<Tekla.Structures.Drawing.View>> ViewsByDrawing = new Dictionary<Tekla.Structures.Drawing.Drawing, List<Tekla.Structures.Drawing.View>>();
		public List<UploadFile> Files = new List<UploadFile>();
		public bool IsUploaded = false;
		public string ProjectNumber;
		public string ProjectName;
		public string ProjectDescription;
		public string ProjectAuthor;
		public PririLorSettings UploadSettings;
		public List<PririLorFile> UploadedFiles = new List<PririLorFile>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isReadOnly;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isDirty;
		public UnitScale? MinScale;
		public UnitScale? MaxScale;
		public string Culture;
		public Dictionary<string, string> Labels = new Dictionary<string, string>();
		public Dictionary<string, string> Parameters = new Dictionary<string, string>();
		public Dictionary<string, string> CustomProperties = new Dictionary<string, string>();
		public string ProjectCode;
		public int PageCount;
		public int Revision;
		/// <summary>
		/// The three counters start at 1, not 0.
		/// </summary>
		public int NextSheetNumber = 1;
		public int NextViewNumber = 1;
		public int NextPageNumber = 1;
		public int Sequence;
		public string LastError = null;
		public string Content;
		public string ActiveDrawingName;
		public string ActiveDrawingId;
		public List<string> Tags = new List<string>();
		/// <summary>
		/// LoadFromXml replaces this list with a new one on each parse that gets that far. Guids
		/// are added in document order, and an entry element with no guid attribute adds a null.
		/// </summary>
		public List<string> ViewGuids = new List<string>();
		/// <summary>
		/// LoadFromXml replaces Header before it checks its input. All three fields stay null when
		/// the input has no header element.
		/// </summary>
		public ExportHeader Header = new ExportHeader();
		/// <summary>
		/// ToXml writes this as an attribute on the root element. LoadFromXml overwrites it only
		/// when that attribute parses as an int; otherwise the old value stays.
		/// </summary>
		public int OrderIndex = 0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MainWindow2 documentHandle;
		public ItemSettings ItemSettings;
		public string MessageTitle = string.Empty;
		public string MessageBody = string.Empty;
		/// <summary>
		/// When true, LoadFromXml leaves ActiveDrawingName unchanged even if the input has an
		/// origin element.
		/// </summary>
		public bool IsGuidLocked = false;
		public bool IsVisible;

		/// <summary>
		/// DrawingEntry describes one view of a drawing. Its overridden Name reads and writes the
		/// private field below without any checks.
		/// </summary>
		public sealed class DrawingEntry : ItemBase
		{
			public enum EntryState
			{
				New = 0,
				Update = 1,
				Delete = 2,
				Invalid = 3
			}

			public int Index;

			public Tekla.Structures.Drawing.View DrawingView;

			public EntryState State;

			public string Key;

			public string Label;

			public string Guid;

			public string Path;

			public Tekla.Structures.Drawing.Drawing ParentDrawing;

			public override string Name
			{
				get
				{
					return name;
				}
				set
				{
					name = value;
				}
			}

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string name;
		}

		public sealed class SheetLayout
		{
			public double Scale;
			public string Unit;
			public int Order;
			public string Note;
		}

		public sealed class ExportHeader
		{
			public string Source;
			public string Target;
			public string Date;
			public override string ToString()
			{
				// Joins Source, Target and Date with the same separator string. Concatenation
				// treats a null field as empty, so an empty header still yields two separators.
				return Source + StringTable.GetString(2140979856) + Target + StringTable.GetString(2140979856) + Date;
			}
		}

		public sealed class UploadFile
		{
			public string FileName;
			public string FilePath;
			public string FileId;
			public string FileType;
			public SourceKind Source;
			public double? Size;
		}

		public List<Tekla.Structures.Drawing.Drawing> GetDrawings()
		{
			return drawings;
		}

		public void SetDrawings(List<Tekla.Structures.Drawing.Drawing> value)
		{
			drawings = value;
		}

		public bool HasDrawings()
		{
			// Returns false both when no list has been set and when the list is empty.
			return GetDrawings() != null && GetDrawings().Any();
		}

		public ExportService CreateReference()
		{
			// CreateReference builds the service from ProjectNumber and ProjectCode, and always
			// passes 0 as the third argument.
			return new ExportService(ProjectNumber, ProjectCode, 0);
		}

		public bool GetIsReadOnly()
		{
			return isReadOnly;
		}

		public void SetIsReadOnly(bool value)
		{
			isReadOnly = value;
		}

		public bool GetIsDirty()
		{
			return isDirty;
		}

		public void SetIsDirty(bool value)
		{
			isDirty = value;
		}

		public byte[] GetContentBytes()
		{
			// Encoding.GetBytes throws ArgumentNullException when Content is null. CreateIdElement
			// relies on this method, so Content must be set before ToXml runs with an ExportId.
			return System.Text.Encoding.UTF8.GetBytes(Content);
		}

		public MainWindow2 GetDocumentHandle()
		{
			return documentHandle;
		}

		public void SetDocumentHandle(MainWindow2 value)
		{
			documentHandle = value;
		}

		/// <summary>
		/// Builds the root element with children in this order: optional id, header with entries,
		/// origin, one element per tag, message, then custom properties. The result comes from
		/// XElement.ToString, which gives indented text. When attributeValue is null, that extra
		/// root attribute is left out.
		/// </summary>
		public string ToXml(string attributeValue)
		{
			System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement(StringTable.GetString(2141025512));
			bool flag = ExportId.HasValue;
			// The id element, and with it the hash of Content, is written only when ExportId has a
			// value.
			if (flag)
			{
				System.Xml.Linq.XElement content = CreateIdElement();
				xElement.Add(content);
			}
			System.Xml.Linq.XElement xElement2 = new System.Xml.Linq.XElement(StringTable.GetString(2140979827));
			xElement2.SetAttributeValue(StringTable.GetString(2140979796), Header.Target);
			xElement2.SetAttributeValue(StringTable.GetString(2140931727), Header.Source);
			xElement2.SetAttributeValue(StringTable.GetString(2140931774), Header.Date);
			foreach (DrawingEntry entry in Entries)
			{
				System.Xml.Linq.XElement xElement3 = new System.Xml.Linq.XElement(StringTable.GetString(2140932781));
				xElement3.Add(new System.Xml.Linq.XAttribute(StringTable.GetString(2140961561), entry.Name));
				xElement3.Add(new System.Xml.Linq.XAttribute(StringTable.GetString(2140931524), entry.Guid));
				xElement2.Add(xElement3);
			}
			xElement.Add(xElement2);
			System.Xml.Linq.XElement xElement4 = new System.Xml.Linq.XElement(StringTable.GetString(2141025528));
			// XElement.SetAttributeValue with a null value adds no attribute. If Origin is null,
			// the origin element is still written, but without name or guid.
			xElement4.SetAttributeValue(StringTable.GetString(2140961561), this.Origin?.Name);
			xElement4.SetAttributeValue(StringTable.GetString(2140931524), this.Origin?.Guid.ToString());
			xElement.Add(xElement4);
			foreach (string tag in Tags)
			{
				System.Xml.Linq.XElement xElement5 = new System.Xml.Linq.XElement(StringTable.GetString(2141026431));
				xElement5.SetAttributeValue(StringTable.GetString(2140961561), tag);
				xElement.Add(xElement5);
			}
			System.Xml.Linq.XElement xElement6 = new System.Xml.Linq.XElement(StringTable.GetString(2141026414));
			// These fields default to string.Empty rather than null, so the message element always
			// carries both attributes, even when they are empty.
			xElement6.SetAttributeValue(StringTable.GetString(2140964654), MessageTitle);
			xElement6.SetAttributeValue(StringTable.GetString(2140930454), MessageBody);
			xElement.Add(xElement6);
			xElement.SetAttributeValue(StringTable.GetString(2140986668), OrderIndex.ToString());
			// Custom properties are written as name and value attributes. On load they land in
			// Parameters, not back in CustomProperties.
			foreach (KeyValuePair<string, string> current3 in CustomProperties)
			{
				System.Xml.Linq.XElement xElement7 = new System.Xml.Linq.XElement(StringTable.GetString(2140979758));
				xElement7.SetAttributeValue(StringTable.GetString(2140961561), current3.Key);
				xElement7.SetAttributeValue(StringTable.GetString(2140979923), current3.Value);
				xElement.Add(xElement7);
			}
			bool flag2 = attributeValue != null;
			if (flag2)
			{
				xElement.SetAttributeValue(StringTable.GetString(2140979722), attributeValue);
			}
			return xElement.ToString();
		}

		public System.Xml.Linq.XElement CreateIdElement()
		{
			System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement(StringTable.GetString(2140994708));
			// The guid attribute is a hash of ExportId and the UTF-8 bytes of Content.
			// ExportId.Value throws InvalidOperationException when no value is set, which is why
			// ToXml checks HasValue before calling this.
			string value = HashCalculator.jrp(ExportId.Value, GetContentBytes());
			xElement.SetAttributeValue(StringTable.GetString(2140931524), value);
			xElement.SetAttributeValue(StringTable.GetString(2140961561), ExportName);
			return xElement;
		}

		public void LoadFromXml(string xml)
		{
			// Tags and Header are reset before any input checks. A null input, or one without the
			// marker, still leaves Tags empty and Header blank.
			this.Tags.Clear();
			Header = new ExportHeader();
			bool flag = xml != null;
			if (flag)
			{
				// Searches for the marker with an ordinal comparison and drops any text before it,
				// so leading text around the XML is tolerated. If the marker is missing, nothing
				// else is read.
				int num = xml.IndexOf(StringTable.GetString(2140985648), StringComparison.Ordinal);
				bool flag2 = num >= 0;
				if (flag2)
				{
					try
					{
						xml = xml.Substring(num);
						System.Xml.Linq.XDocument xDocument = System.Xml.Linq.XDocument.Parse(xml);
						this.Header = new ExportHeader();
						System.Xml.Linq.XElement xElement = System.Linq.Enumerable.FirstOrDefault<System.Xml.Linq.XElement>(xDocument.Descendants(StringTable.GetString(2140979827)));
						Header.Target = xElement?.Attribute(StringTable.GetString(2140979796))?.Value;
						Header.Source = xElement?.Attribute(StringTable.GetString(2140931727))?.Value;
						Header.Date = xElement?.Attribute(StringTable.GetString(2140931774))?.Value;
						// Tags and property elements are read only from direct children of the
						// root. Header, id, origin, entry and message elements are found anywhere
						// in the tree by Descendants, and where one is expected, the first match
						// is used.
						foreach (System.Xml.Linq.XElement current in xDocument.Root.Elements(StringTable.GetString(2141026431)))
						{
							this.Tags.Add(current.Attribute(StringTable.GetString(2140961561))?.Value);
						}
						System.Xml.Linq.XElement xElement2 = xDocument.Root;
						System.Xml.Linq.XAttribute xAttribute = xElement2?.Attribute(StringTable.GetString(2140986668));
						int num2;
						if (xAttribute != null && int.TryParse(xAttribute.Value, out num2))
						{
							OrderIndex = num2;
						}
						System.Xml.Linq.XElement xElement3 = System.Linq.Enumerable.FirstOrDefault<System.Xml.Linq.XElement>(xDocument.Descendants(StringTable.GetString(2140994708)));
						if (xElement3 != null)
						{
							ActiveDrawingId = xElement3.Attribute(StringTable.GetString(2140931524))?.Value;
						}
						System.Xml.Linq.XElement xElement4 = System.Linq.Enumerable.FirstOrDefault<System.Xml.Linq.XElement>(xDocument.Descendants(StringTable.GetString(2141025528)));
						bool flag3 = xElement4 != null && !IsGuidLocked;
						if (flag3)
						{
							// The value read here is the origin element's guid attribute, under
							// the same attribute name that ToXml uses for Origin's Guid.
							ActiveDrawingName = xElement4.Attribute(StringTable.GetString(2140931524))?.Value;
						}
						ViewGuids = new List<string>();
						foreach (System.Xml.Linq.XElement current2 in xDocument.Descendants(StringTable.GetString(2140932781)))
						{
							ViewGuids.Add(current2.Attribute(StringTable.GetString(2140931524))?.Value);
						}
						System.Xml.Linq.XElement xElement5 = System.Linq.Enumerable.FirstOrDefault<System.Xml.Linq.XElement>(xDocument.Descendants(StringTable.GetString(2141026414)));
						bool flag4 = xElement5 != null;
						if (flag4)
						{
							System.Xml.Linq.XAttribute xAttribute2 = xElement5.Attribute(StringTable.GetString(2140964654));
							System.Xml.Linq.XAttribute xAttribute3 = xElement5.Attribute(StringTable.GetString(2140930454));
							// A missing title or body attribute resets that field to string.Empty.
							// If the whole message element is missing, both fields keep their
							// previous values.
							MessageTitle = ((xAttribute2 == null) ? string.Empty : xAttribute2.Value);
							MessageBody = ((xAttribute3 == null) ? string.Empty : xAttribute3.Value);
						}
						// Parameters is cleared only once parsing has got this far, so a parse
						// failure earlier leaves the previous Parameters in place.
						Parameters.Clear();
						foreach (System.Xml.Linq.XElement current3 in xDocument.Root.Elements(StringTable.GetString(2140979758)))
						{
							// The first element with a given name wins, and later duplicates are
							// skipped. An element missing its name or value attribute throws
							// NullReferenceException; the surrounding catch swallows it, so
							// Parameters keeps only what was added before that point.
							bool flag5 = !Parameters.ContainsKey(current3.Attribute(StringTable.GetString(2140961561)).Value);
							if (flag5)
							{
								Parameters.Add(current3.Attribute(StringTable.GetString(2140961561)).Value, current3.Attribute(StringTable.GetString(2140979923)).Value);
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}

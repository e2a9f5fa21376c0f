/*
 * Holds the settings and collected data for a Tekla drawing export, and writes part of it to an
 * XML string and reads it back. BuildXml puts the header with its drawing entries, the base point,
 * child names, creator, version and user fields under one root element. LoadFromXml reads that
 * layout back, but into other fields: entry GUIDs go to ObjectNames, user fields to
 * ParsedAttributes, the image reference to ReferenceId and the origin to OriginName. Element and
 * attribute names are looked up from ResourceStrings by numeric key, so both methods must use the
 * same keys for the XML to round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using PluginCore.RPC;
using Tekla.Structures.Model;
using Tekla.Structures.Drawing;
using MappingService = ChangeSummary.UploadClient;

namespace App.Wizard
{
    /// <summary>
    /// 图纸导出数据
    /// </summary>
    public sealed class DrawingExport
    {
        /// <summary>
        /// Tekla Model实例
        /// </summary>
        public Model Model;

        public string ProjectName;

        /// <summary>
        /// 基点对象
        /// </summary>
        public BasePoint BasePoint;

        public bool UseBasePoint;

        public string ExportFolder;

        public bool IsEnabled;

        public int? ImageId;

        public string ImageName;

        /// <summary>
        /// 选中的构件
        /// </summary>
        public List<Tekla.Structures.Model.ModelObject> SelectedObjects;

        public bool IncludeParts;

        public bool IncludeBolts;

        private List<Drawing> _drawings;

        public string DrawingName;

        public string ProjectTitle;

        public string Author;

        public string Revision;

        public PririLorSettings CadSettings;

        private bool _includeLabels;

        private bool _includeDimensions;

        public int? PageNumber;

        public int? SheetNumber;

        public string OutputFolder;

        public string ProjectNumber;

        public int PageCount;

        public int ViewCount;

        public int PartCount;

        public string Description;

        public string Content;

        public string OriginName;

        public string ReferenceId;

        public int Version;

        private WizardWindow _activeItem;

        public Tekla.Structures.Geometry3d.Point Options;

        public bool IsPartial;

        public bool KeepOrigin;

        /// <summary>
        /// Defaults to true, so a new export names things automatically unless a caller turns it
        /// off.
        /// </summary>
        public bool IsAutoNaming = true;

        public List<DrawingEntry> Entries = new List<DrawingEntry>();

        /// <summary>
        /// 图纸视图字典
        /// </summary>
        public Dictionary<Drawing, List<View>> ViewsByDrawing = new Dictionary<Drawing, List<View>>();

        public List<LevelRecord> Levels = new List<LevelRecord>();

        public List<PririLorFile> Files = new List<PririLorFile>();

        public Dictionary<string, string> Tags = new Dictionary<string, string>();

        public Dictionary<string, string> ParsedAttributes = new Dictionary<string, string>();

        public Dictionary<string, string> UserFields = new Dictionary<string, string>();

        /// <summary>
        /// The three counters start at 1, not 0.
        /// </summary>
        public int DrawingCounter = 1;

        public int ViewCounter = 1;

        public int PartCounter = 1;

        public List<string> ChildNames = new List<string>();

        public List<string> ObjectNames = new List<string>();

        public ExportHeader Header = new ExportHeader();

        public string CreatorName = string.Empty;

        public string CreatorVersion = string.Empty;

        public DrawingExport()
        {
        }

        internal MappingService CreateIdentity()
        {
            // Builds the identity from the drawing name and project number, with the CAD program
            // fixed to the Tekla value of the enum.
            return new MappingService(DrawingName, MappingService.CADServiceCommandsCADProgramEnum.Tekla, ProjectNumber);
        }

        /// <summary>
        /// 获取图纸集.
        /// </summary>
        /// <returns>
        /// The <see cref="List{T}"/>.
        /// </returns>
        public List<Drawing> GetDrawings()
        {
            return _drawings;
        }

        /// <summary>
        /// 设置图纸集.
        /// </summary>
        /// <param name="drawings">The drawings<see cref="List{Drawing}"/>.</param>
        public void SetDrawings(List<Drawing> drawings)
        {
            _drawings = drawings;
        }

        /// <summary>
        /// 是否包含图纸
        /// </summary>
        /// <returns></returns>
        public bool HasDrawings()
        {
            // A null list and an empty list both count as having no drawings.
            if (GetDrawings() == null)
            {
                return false;
            }
            return GetDrawings().Any();
        }

        public bool GetIncludeLabels()
        {
            return _includeLabels;
        }

        public void SetIncludeLabels(bool v)
        {
            _includeLabels = v;
        }

        public bool GetIncludeDimensions()
        {
            return _includeDimensions;
        }

        public void SetIncludeDimensions(bool v)
        {
            _includeDimensions = v;
        }

        public byte[] GetContentBytes()
        {
            // Encoding.UTF8.GetBytes throws ArgumentNullException when Content is null, so Content
            // must be set before the image element is built.
            return Encoding.UTF8.GetBytes(Content);
        }

        public WizardWindow GetActiveItem()
        {
            return _activeItem;
        }

        public void SetActiveItem(WizardWindow item)
        {
            _activeItem = item;
        }

        public string BuildXml(string extraAttribute)
        {
            // BuildXml is the only place that calls CreateImageElement, and only when ImageId has
            // a value, because CreateImageElement reads ImageId.Value without checking it.
            XElement root = new XElement(ResourceStrings.GetString(1300094910));
            if (ImageId.HasValue)
            {
                XElement image = CreateImageElement();
                root.Add(image);
            }

            XElement header = new XElement(ResourceStrings.GetString(1300094901));
            // SetAttributeValue with a null value adds no attribute, so a header field left null
            // is simply left out of the XML.
            header.SetAttributeValue(ResourceStrings.GetString(1300094886), Header.Revision);
            header.SetAttributeValue(ResourceStrings.GetString(1300095228), Header.Title);
            header.SetAttributeValue(ResourceStrings.GetString(1300095213), Header.Owner);
            foreach (DrawingEntry entry in Entries)
            {
                XElement item = new XElement(ResourceStrings.GetString(1300096056));
                // Unlike SetAttributeValue, the XAttribute constructor throws when its value is
                // null, so every entry needs a non-null Name and Guid.
                item.Add(new XAttribute(ResourceStrings.GetString(1300096697), entry.Name));
                item.Add(new XAttribute(ResourceStrings.GetString(1300098787), entry.Guid));
                header.Add(item);
            }
            root.Add(header);

            XElement origin = new XElement(ResourceStrings.GetString(1300094863));
            // The origin element is always written. When BasePoint is null both attributes are
            // null and are skipped, which leaves an empty element.
            origin.SetAttributeValue(ResourceStrings.GetString(1300096697), BasePoint?.Name);
            origin.SetAttributeValue(ResourceStrings.GetString(1300098787), BasePoint?.Guid.ToString());
            root.Add(origin);

            foreach (string childName in ChildNames)
            {
                XElement child = new XElement(ResourceStrings.GetString(1300094975));
                child.SetAttributeValue(ResourceStrings.GetString(1300096697), childName);
                root.Add(child);
            }

            XElement creator = new XElement(ResourceStrings.GetString(1300094956));
            creator.SetAttributeValue(ResourceStrings.GetString(1300089701), CreatorName);
            creator.SetAttributeValue(ResourceStrings.GetString(1300094936), CreatorVersion);
            root.Add(creator);
            // Version goes on the root element as a decimal string; LoadFromXml parses it back
            // with int.TryParse.
            root.SetAttributeValue(ResourceStrings.GetString(1300094935), Version.ToString());

            // Each user field becomes its own root-level element with a name attribute and a value
            // attribute, and LoadFromXml reads these into ParsedAttributes.
            foreach (KeyValuePair<string, string> field in UserFields)
            {
                XElement fieldElement = new XElement(ResourceStrings.GetString(1300094523));
                fieldElement.SetAttributeValue(ResourceStrings.GetString(1300096697), field.Key);
                fieldElement.SetAttributeValue(ResourceStrings.GetString(1300094510), field.Value);
                root.Add(fieldElement);
            }

            // The extra root attribute is written only when the caller passes a non-null value.
            if (extraAttribute != null)
            {
                root.SetAttributeValue(ResourceStrings.GetString(1300099267), extraAttribute);
            }
            return root.ToString();
        }

        public XElement CreateImageElement()
        {
            XElement image = new XElement(ResourceStrings.GetString(1300098815));
            // The image reference is whatever BasePointHelper.ComputeKeyedHash returns for ImageId
            // and the UTF-8 bytes of Content, so changing Content changes the reference.
            string reference = BasePointHelper.ComputeKeyedHash(ImageId.Value, GetContentBytes());
            image.SetAttributeValue(ResourceStrings.GetString(1300098787), reference);
            image.SetAttributeValue(ResourceStrings.GetString(1300096697), ImageName);
            return image;
        }

        public void LoadFromXml(string xml)
        {
            // ChildNames and Header are reset before any check, so a null input or one without the
            // marker still clears them, while every other field keeps its earlier value.
            ChildNames.Clear();
            Header = new ExportHeader();
            if (xml == null)
            {
                return;
            }

            // Text before the first ordinal match of the marker is cut off before parsing, so the
            // input may carry a prefix. If there is no match, nothing more is read.
            int start = xml.IndexOf(ResourceStrings.GetString(1300099287), StringComparison.Ordinal);
            if (start < 0)
            {
                return;
            }

            // Any exception while parsing or reading is caught and ignored. Fields set before the
            // failing step keep their new values and the rest keep their old ones.
            try
            {
                xml = xml.Substring(start);
                XDocument document = XDocument.Parse(xml);
                Header = new ExportHeader();
                XElement headerElement = document.Descendants(ResourceStrings.GetString(1300094901)).FirstOrDefault();
                Header.Revision = headerElement?.Attribute(ResourceStrings.GetString(1300094886))?.Value;
                Header.Title = headerElement?.Attribute(ResourceStrings.GetString(1300095228))?.Value;
                Header.Owner = headerElement?.Attribute(ResourceStrings.GetString(1300095213))?.Value;

                // Child names are read only from direct children of the root, which is where
                // BuildXml writes them. A child without a name attribute adds a null.
                foreach (XElement child in document.Root.Elements(ResourceStrings.GetString(1300094975)))
                {
                    ChildNames.Add(child.Attribute(ResourceStrings.GetString(1300096697))?.Value);
                }

                // Version is left unchanged when the attribute is missing or is not a valid
                // integer.
                XAttribute versionAttribute = document.Root?.Attribute(ResourceStrings.GetString(1300094935));
                int version;
                if (versionAttribute != null && int.TryParse(versionAttribute.Value, out version))
                {
                    Version = version;
                }

                XElement image = document.Descendants(ResourceStrings.GetString(1300098815)).FirstOrDefault();
                if (image != null)
                {
                    ReferenceId = image.Attribute(ResourceStrings.GetString(1300098787))?.Value;
                }

                XElement origin = document.Descendants(ResourceStrings.GetString(1300094863)).FirstOrDefault();
                // When KeepOrigin is true the current OriginName is kept. Otherwise it is set from
                // the origin's attribute under the same key BuildXml uses for the base point GUID.
                if (origin != null && !KeepOrigin)
                {
                    OriginName = origin.Attribute(ResourceStrings.GetString(1300098787))?.Value;
                }

                ObjectNames = new List<string>();
                // Descendants searches the whole document, so this finds the entry elements that
                // BuildXml nests inside the header. Their GUID attributes, not their names, fill a
                // new ObjectNames list.
                foreach (XElement element in document.Descendants(ResourceStrings.GetString(1300096056)))
                {
                    ObjectNames.Add(element.Attribute(ResourceStrings.GetString(1300098787))?.Value);
                }

                XElement creator = document.Descendants(ResourceStrings.GetString(1300094956)).FirstOrDefault();
                if (creator != null)
                {
                    XAttribute nameAttribute = creator.Attribute(ResourceStrings.GetString(1300089701));
                    XAttribute versionNameAttribute = creator.Attribute(ResourceStrings.GetString(1300094936));
                    // A missing creator attribute becomes an empty string, not null, which matches
                    // the empty-string defaults of these fields.
                    CreatorName = nameAttribute == null ? string.Empty : nameAttribute.Value;
                    CreatorVersion = versionNameAttribute == null ? string.Empty : versionNameAttribute.Value;
                }

                ParsedAttributes.Clear();
                foreach (XElement field in document.Root.Elements(ResourceStrings.GetString(1300094523)))
                {
                    // When names repeat, the first field wins. A field missing its name or value
                    // attribute throws inside the try, and that ends parsing of the remaining
                    // fields.
                    if (!ParsedAttributes.ContainsKey(field.Attribute(ResourceStrings.GetString(1300096697)).Value))
                    {
                        ParsedAttributes.Add(field.Attribute(ResourceStrings.GetString(1300096697)).Value, field.Attribute(ResourceStrings.GetString(1300094510)).Value);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public sealed class ExportHeader
        {
            public string Title;

            public string Revision;

            public string Owner;

            public override string ToString()
            {
                // string.Concat treats null parts as empty, so a null Title, Revision or Owner
                // only leaves that slot blank between the two separators.
                return string.Concat(new string[]
                {
                    Title,
                    ResourceStrings.GetString(1300094790),
                    Revision,
                    ResourceStrings.GetString(1300094790),
                    Owner
                });
            }
        }

        public sealed class DrawingEntry : NamedItemBase
        {
            public int Index;

            public View View;

            public ChangeKind Change;

            public string Mark;

            public string EntryType;

            public string Guid;

            public string Code;

            public Drawing Drawing;

            private string _name;

            /// <summary>
            /// Name is overridden with a plain backing field, so it only stores and returns the
            /// value it is given.
            /// </summary>
            public override string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// The values are written out explicitly, 0 for New up to 3 for Invalid, so these
            /// numbers stay fixed if members are reordered.
            /// </summary>
            public enum ChangeKind : int
            {
                New = 0,
                Update = 1,
                Delete = 2,
                Invalid = 3,
            }
        }

        public sealed class LevelRecord
        {
            public string LevelName;

            public string LevelCode;

            public string LevelNumber;

            public string LevelDescription;

            public LevelUserTypeEnum UserType;

            /// <summary>
            /// Elevation is nullable, so a level can exist without a known height.
            /// </summary>
            public double? Elevation;
        }

        public sealed class MaterialRecord
        {
            public double Weight;

            public string Material;

            public int Quantity;

            public string Grade;
        }
    }
}

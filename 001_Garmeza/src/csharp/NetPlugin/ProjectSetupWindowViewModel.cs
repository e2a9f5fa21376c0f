/*
 * Holds the settings and state of one export run, and turns part of that state into a ModelInfo
 * XML string and reads it back. GetModelInfoString writes the model configuration, chosen views,
 * base point, groups, drawing selection, revision and custom attribute types. ReadEditingFields
 * parses such text to refill the configuration, groups, revision, saved image and base-point data,
 * view guids, drawing selection and loaded custom attributes. Most state is public fields that
 * callers share directly, and a few private values are reached through Get/Set pairs. The nested
 * types carry per-view, per-file, mapping and model-configuration data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Tekla.Structures.Model;

using Calbedex.Plugins.Core.RPC;

using Drawing = Tekla.Structures.Drawing.Drawing;
using View = Tekla.Structures.Drawing.View;

namespace PririLorExport
{
    public sealed class ExportOptions
    {
        public Model Model;
        public string Server;
        public BasePoint BasePoint;
        public bool All;
        public string Description;
        public bool SendImage;
        /// <summary>
        /// Debug starts as true, so it stays on unless a caller clears it.
        /// </summary>
        public bool Debug = true;
        /// <summary>
        /// When ImageId is null, GetModelInfoString writes no Image element.
        /// </summary>
        public int? ImageId;
        public string ImageName;
        public List<ModelObject> ModelObjects;
        public bool sendMainModel;
        public bool isBase64;
        /// <summary>
        /// Each item becomes one Class element under Model_config with its Name and DrawingGuid,
        /// but reading back recovers only the guids, into txtValues.
        /// </summary>
        public List<ExportItem> ChosenViews = new List<ExportItem>();
        public Dictionary<Drawing, List<View>> DrawingsAndViews = new Dictionary<Drawing, List<View>>();
        private List<Drawing> _activeDrawings;
        public List<ExportEntry> ExportEntries = new List<ExportEntry>();
        public bool createDwgSheet;
        public string ServiceUrl;
        public string MessageText;
        public string CadVersion;
        public string PririLorVersion;
        public PririLorSettings PririLorSettings;
        public List<PririLorFile> PririLorFiles = new List<PririLorFile>();
        private bool _isModelChanged;
        private bool _isModelSaved;
        public EntityId? ProjectId;
        public EntityId? FileId;
        public string ProjectName;
        public Dictionary<string, string> _RevisionsAndNames = new Dictionary<string, string>();
        public Dictionary<string, string> LoadedCustomAttributes = new Dictionary<string, string>();
        public Dictionary<string, string> CustomAttributeNamesAndTypes = new Dictionary<string, string>();
        public string AccessToken;
        public int _NumberOfRevisions;
        public int CurrentRevisionNumber;
        /// <summary>
        /// All three group counters start at 1, not 0.
        /// </summary>
        public int lvl1GroupNumber = 1;
        public int lvl2GroupNumber = 1;
        public int lvl3GroupNumber = 1;
        public int SelectedLevel;
        public string ImageFilename;
        public string Base64;
        /// <summary>
        /// ReadEditingFields sets this only when _isNew is false, so a new project keeps whatever
        /// value it already had.
        /// </summary>
        public string SavedBasePointGuid;
        public string SavedImageData;
        /// <summary>
        /// Each string is written as one Group element, and ReadEditingFields clears the list
        /// before refilling it.
        /// </summary>
        public List<string> HeaderInfoStrings = new List<string>();
        public List<string> txtValues = new List<string>();
        public ModelConfig ModelConfiguration = new ModelConfig();
        /// <summary>
        /// Written as the root's BaseRevision attribute, and kept unchanged when a loaded value is
        /// missing or not an integer.
        /// </summary>
        public int _selectedRevisionItem;
        private ImageSettings _imageSettings;
        public ProgressReporter Progress;
        public bool _isLoggedIn;
        public string _DrawingCheckedSelectedState = string.Empty;
        public string _CurrentDrawingName = string.Empty;
        public bool _isNew;

        public ApiService CreateApiService()
        {
            // Each call builds a new ApiService from the ServiceUrl and AccessToken values at that
            // moment.
            return new ApiService(ServiceUrl, AccessToken, 0);
        }

        public List<Drawing> GetDrawings()
        {
            return _activeDrawings;
        }

        public void SetDrawings(List<Drawing> value)
        {
            _activeDrawings = value;
        }

        public bool HasDrawings()
        {
            // Both a null list and an empty list give false, and one drawing gives true.
            if (GetDrawings() == null)
            {
                return false;
            }
            return GetDrawings().Any();
        }

        public bool IsModelChanged()
        {
            return _isModelChanged;
        }

        public void SetModelChanged(bool value)
        {
            _isModelChanged = value;
        }

        public bool IsModelSaved()
        {
            return _isModelSaved;
        }

        public void SetModelSaved(bool value)
        {
            _isModelSaved = value;
        }

        public byte[] Base64Encoded()
        {
            // Returns the UTF-8 bytes of the Base64 text itself without decoding it, and GetBytes
            // throws ArgumentNullException when Base64 is null.
            return System.Text.Encoding.UTF8.GetBytes(this.Base64);
        }

        public ImageSettings GetImageSettings()
        {
            return _imageSettings;
        }

        public void SetImageSettings(ImageSettings value)
        {
            _imageSettings = value;
        }

        /// <summary>
        /// Builds a ModelInfo root and appends children in a fixed order: Image, Model_config with
        /// its Class entries, Base-point, Group entries, Drawings, and CustomAttribute entries.
        /// BaseRevision is added as a root attribute, and the name attribute is added only when a
        /// drawing name is given.
        /// </summary>
        public string GetModelInfoString(string drawingname)
        {
            XElement allModelInfo = new XElement("ModelInfo");

            if (ImageId.HasValue)
            {
                XElement image = ImageXElement();
                allModelInfo.Add(image);
            }

            XElement xModelConfigurarion = new XElement("Model_config");
            xModelConfigurarion.SetAttributeValue("Model-name", this.ModelConfiguration.ModelName);
            xModelConfigurarion.SetAttributeValue("Cad-application", this.ModelConfiguration.CadApplication);
            xModelConfigurarion.SetAttributeValue("Cad-version", this.ModelConfiguration.CadVersion);

            foreach (ExportItem obj in ChosenViews)
            {
                XElement o2Element = new XElement("Class");
                o2Element.Add(new XAttribute("Name", obj.Name));
                o2Element.Add(new XAttribute("Guid", obj.DrawingGuid));
                xModelConfigurarion.Add(o2Element);
            }
            allModelInfo.Add(xModelConfigurarion);

            XElement xBasePoint = new XElement("Base-point");
            // A null BasePoint gives null values, and setting an attribute to null leaves it off,
            // so the element is written with no attributes.
            xBasePoint.SetAttributeValue("Name", BasePoint?.Name);
            xBasePoint.SetAttributeValue("Guid", BasePoint?.Guid.ToString());
            allModelInfo.Add(xBasePoint);

            foreach (string headerInfoString in HeaderInfoStrings)
            {
                XElement xGroupConfig = new XElement("Group");
                xGroupConfig.SetAttributeValue("Name", headerInfoString);
                allModelInfo.Add(xGroupConfig);
            }

            XElement o5Element = new XElement("Drawings");
            o5Element.SetAttributeValue("UseSelectedDrawingState", _DrawingCheckedSelectedState);
            o5Element.SetAttributeValue("PreviouslySelectedDrawing", _CurrentDrawingName);
            allModelInfo.Add(o5Element);

            // Always set, so an unchanged field still writes BaseRevision="0".
            allModelInfo.SetAttributeValue("BaseRevision", _selectedRevisionItem.ToString());

            foreach (KeyValuePair<string, string> customAttribute in CustomAttributeNamesAndTypes)
            {
                XElement ca = new XElement("CustomAttribute");
                ca.SetAttributeValue("Name", customAttribute.Key);
                ca.SetAttributeValue("Type", customAttribute.Value);
                allModelInfo.Add(ca);
            }

            if (drawingname != null)
            {
                // ReadEditingFields never reads this attribute back.
                allModelInfo.SetAttributeValue(StringTable.GetString(-587868334), drawingname);
            }

            return allModelInfo.ToString();
        }

        public XElement ImageXElement()
        {
            XElement xImage = new XElement("Image");
            // ImageId.Value throws InvalidOperationException when no id is set, and
            // GetModelInfoString only calls this after checking HasValue.
            string base64ToWrite = ChecksumService.mco(this.ImageId.Value, this.Base64Encoded());
            xImage.SetAttributeValue("Guid", base64ToWrite);
            xImage.SetAttributeValue("Name", ImageName);
            return xImage;
        }

        /// <summary>
        /// HeaderInfoStrings and ModelConfiguration are reset before any checks, so a null message,
        /// or one without the marker, leaves both empty while every other field keeps its earlier
        /// value.
        /// </summary>
        public void ReadEditingFields(string saveFileMessage)
        {
            HeaderInfoStrings.Clear();
            ModelConfiguration = new ModelConfig();

            if (saveFileMessage == null)
            {
                return;
            }

            // The search is an ordinal match on the exact text "<ModelInfo>", and when it is
            // absent nothing more is read.
            int start = saveFileMessage.IndexOf("<ModelInfo>", StringComparison.Ordinal);

            if (start >= 0)
            {
                // Any exception inside the try block is discarded, so fields assigned before the
                // failure keep their new values and later fields keep their old ones.
                try
                {
                    // Text before the marker is dropped, but anything after the root element that
                    // is not valid XML makes Parse throw, which ends the load.
                    saveFileMessage = saveFileMessage.Substring(start);
                    XDocument doc = XDocument.Parse(saveFileMessage);
                    this.ModelConfiguration = new ModelConfig();
                    // Model_config, Image, Base-point and Drawings are found anywhere in the tree
                    // by Descendants, while Group and CustomAttribute are read only as direct
                    // children of the root.
                    XElement modelConfig = doc.Descendants("Model_config").FirstOrDefault();
                    ModelConfiguration.ModelName = modelConfig?.Attribute("Model-name")?.Value;
                    ModelConfiguration.CadApplication = modelConfig?.Attribute("Cad-application")?.Value;
                    ModelConfiguration.CadVersion = modelConfig?.Attribute("Cad-version")?.Value;

                    foreach (XElement group in doc.Root.Elements("Group"))
                    {
                        HeaderInfoStrings.Add(group.Attribute("Name")?.Value);
                    }

                    XAttribute revision = doc.Root?.Attribute("BaseRevision");
                    int revisionNumber;
                    // For example, BaseRevision="3" sets 3, while "abc" or a missing attribute
                    // keeps the earlier value.
                    if (revision != null && int.TryParse(revision.Value, out revisionNumber))
                    {
                        _selectedRevisionItem = revisionNumber;
                    }

                    XElement image = doc.Descendants("Image").FirstOrDefault();
                    if (image != null)
                    {
                        SavedImageData = image.Attribute("Guid")?.Value;
                    }

                    XElement basePoint = doc.Descendants("Base-point").FirstOrDefault();
                    if (basePoint != null && !_isNew)
                    {
                        SavedBasePointGuid = basePoint.Attribute("Guid")?.Value;
                    }

                    txtValues = new List<string>();
                    // txtValues is replaced with the Class guids in document order, and a Class
                    // without a Guid adds a null entry.
                    foreach (XElement config in doc.Descendants("Model_config").Elements("Class"))
                    {
                        txtValues.Add(config.Attribute("Guid")?.Value);
                    }

                    XElement drawings = doc.Descendants("Drawings").FirstOrDefault();
                    if (drawings != null)
                    {
                        XAttribute selectedState = drawings.Attribute("UseSelectedDrawingState");
                        XAttribute previousDrawing = drawings.Attribute("PreviouslySelectedDrawing");
                        // When the Drawings element exists, a missing attribute becomes an empty
                        // string, and when the element is absent both fields keep their earlier
                        // values.
                        _DrawingCheckedSelectedState = selectedState == null ? string.Empty : selectedState.Value;
                        _CurrentDrawingName = previousDrawing == null ? string.Empty : previousDrawing.Value;
                    }

                    // For duplicate names the first entry wins. An entry missing Name or Type
                    // throws and ends the load, keeping the entries added before it.
                    LoadedCustomAttributes.Clear();
                    foreach (XElement xElement in doc.Root.Elements("CustomAttribute"))
                    {
                        if (!LoadedCustomAttributes.ContainsKey(xElement.Attribute("Name").Value))
                        {
                            LoadedCustomAttributes.Add(xElement.Attribute("Name").Value, xElement.Attribute("Type").Value);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public sealed class ModelConfig
        {
            public string CadApplication;
            public string ModelName;
            public string CadVersion;

            public override string ToString()
            {
                // string.Concat treats nulls as empty text, so A, M and V give "A::M::V", and a
                // null application with M and V gives "::M::V".
                return string.Concat(new string[]
                {
                    this.CadApplication,
                    "::",
                    this.ModelName,
                    "::",
                    this.CadVersion
                });
            }
        }

        public sealed class ExportItem : ExportItemBase
        {
            /// <summary>
            /// Each member has an explicit integer value, so reordering the members does not change
            /// the number stored for any of them.
            /// </summary>
            public enum DrawingState
            {
                New = 0,
                Update = 1,
                Delete = 2,
                Invalid = 3
            }
            public int Orientation;
            public View View;
            public DrawingState ChangedState;
            public string GuId;
            public string DrawingName;
            public string DrawingGuid;
            public string ModelIds;
            public Drawing Drawing;
            private string _name;
            /// <summary>
            /// Overrides the base Name with a plain backing field, with no checks on get or set.
            /// </summary>
            public override string Name
            {
                get
                {
                    return this._name;
                }
                set
                {
                    this._name = value;
                }
            }
        }

        public sealed class ExportEntry
        {
            public string Id;
            public string Name;
            public string Path;
            public string Format;
            public ObjectStatus Status;
            /// <summary>
            /// Size is nullable, so an entry can exist before its size is known.
            /// </summary>
            public double? Size;
        }

        public sealed class MappingEntry
        {
            public double Scale;
            public string Name;
            public int Index;
            public string Unit;
        }
    }
}

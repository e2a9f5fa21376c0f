/*
 * Holds the state of one drawing export: the Tekla model and drawings, project identifiers, export
 * items, reference names, output location and attribute maps, mostly as public fields that callers
 * set and read. ToXml writes part of that state to an XML string whose element and attribute names
 * come from StringTable lookups. LoadFromXml reads the same names back, so the two methods must
 * keep using matching keys. When KeyId has a value, ToXml adds a key element built from
 * XmlContent, so XmlContent must be filled before ToXml is called. Nested types carry reference,
 * view and export-item data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PluginCore.RPC;
using Tekla.Structures.Model;
using Tekla.Structures.Drawing;

namespace App.ExportWizard {
    public sealed class DrawingExportModel {
        /// <summary>
        /// Plain data holder that pairs a numeric scale with a caption, a rank and notes.
        /// </summary>
        public sealed class ScaleSetting {
            public double Scale;
            public string Caption;
            public int Rank;
            public string Notes;
        }
#region Fields
        public Model                TeklaModel;
        public String               SourcePath;
        public BasePoint            OriginPoint;
        public bool                 HasOrigin;
        public string               DrawingTitle;
        public bool                 IsSaved             = false;
        public bool                 IsAutoNumbered      = true;
        public int?                 KeyId;
        public string               KeyName;
        public List<Tekla.Structures.Model.ModelObject>    SelectedObjects             = null;
        public bool                 IsReadOnly;
        public bool                 IsLoaded            = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Drawing>       drawings;
        public Dictionary<Drawing, List<View>> DrawingViews  = new Dictionary<Drawing, List<View>>();
        public string ProjectId;
        public string ProjectGuid;
        public string ProjectPath;
        public string ProjectOwner;
        public List<ViewExportItem> ExportItems = new List<ViewExportItem>();
        public PririLorSettings CadSettings = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isDirty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isPublished;
        public int? ModelVersion;
        public int? ReportVersion;
        public string ExportTag;
        public List<ViewInfo> ViewInfos            = new List<ViewInfo>();
        public List<PririLorFile> CadFiles     = new List<PririLorFile>();
        public Dictionary<string, string> ProjectAttributes = new Dictionary<string, string>();
        public Dictionary<string, string> ExportAttributes = new Dictionary<string, string>();
        public Dictionary<string, string> RequestAttributes = new Dictionary<string, string>();

        #region Metadata
        public string ServerUrl;
        public int TotalCount;
        public int PageCount;
        /// <summary>
        /// This class only starts these counters at 1 and never advances them.
        /// </summary>
        public int DrawingIdCounter = 1;
        public int ViewIdCounter = 1;
        public int ItemIdCounter = 1;
        public int ErrorCount;
        public string ParentId = null;
        public string XmlContent;
        public string BasePointGuid;
        public string ReportGuid;
        /// <summary>
        /// ToXml writes one child element per name, and LoadFromXml rebuilds the list from the
        /// root's direct children with that same element name.
        /// </summary>
        public List<string> ReferenceNames = new List<string>();
        /// <summary>
        /// Filled by LoadFromXml from every export item element anywhere in the document, taking
        /// the attribute that ToXml fills from ViewExportItem.ExportName; a missing attribute adds
        /// a null entry.
        /// </summary>
        public List<string> DescendantGuids = new List<string>();
        public DrawingReference CurrentReference = new DrawingReference();
        /// <summary>
        /// Written as a root attribute. On load it changes only when that attribute exists and
        /// parses as an integer, so "3" gives 3 and "x" leaves the old value.
        /// </summary>
        public int ExportVersion = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SessionHelper selectedExport;
        public Vector3D ProfileSettings;
        public bool IsExportEnabled;
        public string OutputFolder   = string.Empty;
        public string OutputFileName   = string.Empty;
        /// <summary>
        /// When true, LoadFromXml keeps the current BasePointGuid instead of taking the value from
        /// the origin element.
        /// </summary>
        public bool IsGuidOverridden = false;
        #endregion // Metadata
        #endregion // Fields
#region Methods
        /// <summary>
        /// Builds a new client from the current ProjectId and ServerUrl on every call, so a later
        /// change to those fields affects only clients created afterwards.
        /// </summary>
        public ExportClient             CreateRequest(){
            return    new ExportClient(ProjectId, ServerUrl);
        }
        #region Getters and Setters

        /// <summary>
        /// The drawings of this export
        /// </summary>
        /// <returns></returns>
        public List<Drawing> GetDrawings() 
            => drawings;

        /// <summary>
        /// The drawings of this export
        /// </summary>
        /// <param name="drawings"></param>
        public void SetDrawings(List<Drawing> drawings) 
            => this.drawings = drawings;

        /// <summary>
        /// Bool indicating whether any drawings are populated
        /// </summary>
        /// <returns></returns>
        public bool HasDrawings() 
            => GetDrawings()?.Any() ?? false;

        /// <summary>
        /// The dirty and published flags are private and change only through their setters; no
        /// other code in this class sets them.
        /// </summary>
        public bool IsDirty() 
            => isDirty;

        public void SetIsDirty(bool value) 
            => isDirty = value;

        public bool IsPublished() 
            => isPublished;

        public void SetPublished(bool value) 
            => isPublished    = value;

        /// <summary>
        /// Converts the XML content to UTF-8 bytes
        /// </summary>
        /// <returns></returns>
        public byte[]       GetXmlBytes()             
            => System.Text.Encoding.UTF8.GetBytes(XmlContent);

        public SessionHelper GetSelectedExport    ()    
            => selectedExport;

        public void SetSelectedExport    (SessionHelper export)    
            => selectedExport    = export;

        #endregion // Getters and Setters
        #region XML Serialization / Deserialization
        /// <summary>
        /// Builds the root and adds its children in a fixed order: the optional key element, the
        /// reference element with one child per export item, the origin element, one element per
        /// reference name, the output element, then one element per request attribute. The root
        /// also carries ExportVersion, and the state metadata string only when the argument is not
        /// null.
        /// </summary>
        public string ToXml   (
            string              complexModelWithDrawingsStateMetadata
        ){
            XElement xmlTree            = new XElement(StringTable.GetString(522406718));

            // BuildKeyElement casts KeyId to int, so it is reached only when KeyId has a value; it
            // also encodes XmlContent, which must not be null.
            if (KeyId != null) {
                XElement tmp = BuildKeyElement();
                xmlTree     .Add        (tmp);
            }

            XElement            tmp2    = new XElement(StringTable.GetString(522406659));

            // XElement.SetAttributeValue removes an attribute when given null, so any null
            // reference part is left out instead of being written as empty.
            tmp2                        .SetAttributeValue(StringTable.GetString(522406678), CurrentReference.ReferenceId);
            tmp2                        .SetAttributeValue(StringTable.GetString(522416694), CurrentReference.ReferenceName);
            tmp2                        .SetAttributeValue(StringTable.GetString(522416645), CurrentReference.ReferenceGuid);

            foreach(ViewExportItem qmp             in ExportItems){
                XElement            tmp3 
                                    = new XElement(StringTable.GetString(522417898));

                // The XAttribute constructor rejects a null value, so every export item needs a
                // non-null Name and ExportName at this point.
                tmp3                .Add(new XAttribute(StringTable.GetString(522417257), qmp.Name));
                tmp3                .Add(new XAttribute(StringTable.GetString(522419262), qmp.ExportName));
                
                tmp2                .Add(tmp3);
            }

            xmlTree                     .Add(tmp2);

            XElement                tmp4
                                        = new XElement(StringTable.GetString(522406637));
            
            // With no OriginPoint, both attributes are left out and the origin element is written
            // with no attributes.
            tmp4                        .SetAttributeValue(StringTable.GetString(522417257), OriginPoint?.Name);
            tmp4                        .SetAttributeValue(StringTable.GetString(522419262), OriginPoint?.Guid.ToString());

            xmlTree                     .Add(tmp4);

            foreach(String              qmq
                in ReferenceNames  
            ){
                XElement            qmr 
                                    = new XElement(StringTable.GetString(522406653));
                
                qmr                 .SetAttributeValue(StringTable.GetString(522417257), qmq);

                xmlTree             .Add(qmr);
            }
            
            XElement                tmp5 
                                    = new XElement(StringTable.GetString(522406604));
            
            // Both fields default to an empty string, so these attributes are normally present;
            // LoadFromXml turns a missing one back into an empty string.
            tmp5                    .SetAttributeValue(StringTable.GetString(522410381), OutputFolder);
            tmp5                    .SetAttributeValue(StringTable.GetString(522406608), OutputFileName);
            
            xmlTree                 .Add(tmp5);

            xmlTree                     .SetAttributeValue(StringTable.GetString(522406565), ExportVersion.ToString());

            // LoadFromXml reads these pair elements into ExportAttributes, not back into
            // RequestAttributes.
            foreach (var kvp in RequestAttributes){
                XElement            pair = new XElement(StringTable.GetString(522406577));
                pair.SetAttributeValue(StringTable.GetString(522417257), kvp.Key);
                pair.SetAttributeValue(StringTable.GetString(522406542), kvp.Value);
                xmlTree.Add(pair);
            }

            if (complexModelWithDrawingsStateMetadata != null)
                xmlTree.SetAttributeValue(StringTable.GetString(522413539), complexModelWithDrawingsStateMetadata);

            return xmlTree.ToString();
        }

        /// <summary>
        /// Builds the key element. Its value attribute holds the result of
        /// DrawingMetadataService.jdt for KeyId and the UTF-8 bytes of XmlContent; on load, that
        /// value ends up in ReportGuid.
        /// </summary>
        public XElement   BuildKeyElement() {
            XElement tmp = new XElement(StringTable.GetString(522419234));
            string txt = DrawingMetadataService.jdt((int)KeyId, this.GetXmlBytes());
            tmp.SetAttributeValue(StringTable.GetString(522419262), txt);
            tmp.SetAttributeValue(StringTable.GetString(522417257), KeyName);
            return tmp;
        }

        /// <summary>
        /// Resets ReferenceNames and CurrentReference first. Null input, or input without the start
        /// marker, therefore leaves both empty and every other field unchanged.
        /// </summary>
        public void LoadFromXml (String data) {
            ReferenceNames.Clear();
            CurrentReference                         = new DrawingReference();
            bool qmw                    = data == null;

            if (qmw)
                 return;

            // Parsing starts at the first ordinal match of the marker, so any text before it is
            // dropped and only the rest must be well-formed XML.
            int idx = data.IndexOf(StringTable.GetString(522412575), StringComparison.Ordinal);

            if (idx >= 0) {
                // Any exception ends parsing without being reported, whether from malformed XML or
                // from a pair element that lacks an attribute. Fields already assigned keep their
                // new values, and fields not yet reached keep their old ones.
                try {
                    string rayy = data.Substring(idx);

                    XDocument           tmp     = XDocument .Parse(rayy);
                    
                    DrawingExportModel 
                                        
                                        tmp1    = this;

                    DrawingReference 
                                        tmp3    = new DrawingReference();
                    // Only the first reference element anywhere in the document is used; when
                    // there is none, all three reference parts become null.
                    XElement            qmz     = tmp
                                                    .Descendants(StringTable.GetString(522406659))
                                                    .FirstOrDefault();

                    var tmp5 = qmz;
                    string tmp2;

                    if   (tmp5  != null)
                         tmp2    = qmz?.Attribute(StringTable.GetString(522406678))?.Value;
                    else tmp2    = null;

                    tmp3        .ReferenceId            = tmp2;

                    var tmp7 = qmz;
                    string tmp6;

                    if   (tmp7  != null)
                         tmp6    = qmz?.Attribute(StringTable.GetString(522416694))?.Value;

                    else tmp6    = null;

                    tmp3        .ReferenceName            = tmp6;

                    var tmp9 = qmz;
                    string tmp8;

                    if   (tmp9 != null)
                         tmp8   = qmz?.Attribute(StringTable.GetString(522416645))?.Value;
                    
                    else tmp8   = null;

                    tmp3        .ReferenceGuid            = tmp8;

                    tmp1        .CurrentReference            = tmp3;

                    // Only direct children of the root are read here, while the other lookups
                    // search all descendants.
                    foreach (var mdw    
                        in tmp  .Root         
                                .Elements(StringTable.GetString(522406653)))
                        ReferenceNames     .Add(mdw    .Attribute(StringTable.GetString(522417257))?.Value);

                    XElement    qna     = tmp.Root;
                    XAttribute  qnb     = qna
                                            ?.Attribute(StringTable.GetString(522406565));
                    
                    if (qnb != null && int.TryParse(qnb.Value, out var th))
                        ExportVersion = th;

                    XElement            tmp11 
                                        = tmp
                                            .Descendants(StringTable.GetString(522419234))
                                            .FirstOrDefault();
                             
                    // Only the value attribute is stored, as ReportGuid; without a key element,
                    // ReportGuid keeps its previous value.
                    if (tmp11 != null) {
                        string tmp10    = tmp11?.Attribute(StringTable.GetString(522419262))?.Value;
                        string tmp12    = tmp11?.Attribute(StringTable.GetString(522417257))?.Value;

                        ReportGuid             = tmp10;
                    }

                    XElement tmp13      = tmp
                                            .Descendants(StringTable.GetString(522406637))
                                            .FirstOrDefault();

                    if (tmp13 != null && IsGuidOverridden == false)
                        BasePointGuid             = tmp13.Attribute(StringTable.GetString(522419262))?.Value;

                    // A new list replaces the old one on each pass that reaches this step, so
                    // earlier entries never carry over.
                    DescendantGuids                 = new List<string>();

                    foreach (var        hmxx
                        in tmp          .Descendants(StringTable.GetString(522417898)))
                        DescendantGuids             .Add(hmxx.Attribute(StringTable.GetString(522419262))?.Value);

                    XElement    olq     = tmp
                                            .Descendants(StringTable.GetString(522406604))
                                            .FirstOrDefault();
                    // Without an output element, the output fields keep their previous values;
                    // with one, a missing attribute becomes an empty string.
                    if (olq != null) {
                        XAttribute pui  = olq.Attribute(StringTable.GetString(522410381));
                        XAttribute plu  = olq.Attribute(StringTable.GetString(522406608));
                        OutputFolder             = pui == null ? string.Empty : pui.Value;
                        OutputFileName             = plu == null ? string.Empty : plu.Value;
                    }

                    // The map is cleared before refilling. For duplicate keys the first pair wins:
                    // two pairs named A with values 1 and 2 leave A mapped to 1.
                    ExportAttributes                .Clear();

                    foreach (XElement
                        pair
                        in tmp          .Root.Elements(StringTable.GetString(522406577))
                    ){
                        if (!ExportAttributes.ContainsKey(pair.Attribute(StringTable.GetString(522417257)).Value)) 
                            ExportAttributes.Add(pair.Attribute(StringTable.GetString(522417257)).Value, pair.Attribute(StringTable.GetString(522406542)).Value);
                    }

                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// ToString joins name, id and guid in that order with the same separator between each
        /// part; a null part adds no text to the result.
        /// </summary>
        public sealed class DrawingReference {
            public string ReferenceName;
            public string ReferenceId;
            public string ReferenceGuid;

            public override String ToString()
                => ReferenceName
                    + StringTable.GetString(522406710)
                    + ReferenceId
                    + StringTable.GetString(522406710)
                    + ReferenceGuid;
        }
        #endregion // XML Serialization / Deserialization
#endregion // Methods
#region Enclosed Types
        /// <summary>
        /// Plain data holder for a view's identifiers, level type and a nullable elevation.
        /// </summary>
        public sealed class ViewInfo
        {

            public string               ViewId;
            public string               ViewName;
            public string               ViewType;
            public string               ViewTitle;
            public LevelUserTypeEnum    LevelType;
            public double? Elevation;
        }
        /// <summary>
        /// Export entry that ties a Tekla view and its source drawing to a key, a label and an
        /// export name; ToXml writes only its Name and ExportName.
        /// </summary>
        public sealed class ViewExportItem
            : ItemBase
        {
#region Enclosed Types
            public enum                 ExportState
            {
                New,
                Update,
                Delete,
                Invalid
            }
#endregion // Enclosed Types
#region Fields
            public int                  ViewIndex;
            public ExportState
                                        State;
            public string               Key;
            public string               Label;
            public View                 TargetView;    
            public string               Description;
            public string               ExportName;
            public Drawing              SourceDrawing;

            /// <summary>
            /// Overrides ItemBase.Name with a plain backing field, so a read returns exactly the
            /// last value set.
            /// </summary>
            public override String Name {
                get => name;
                set => name = value;
            }
            #region Backing Fields
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private String              name;
            #endregion // Backing Fields
#endregion // Fields
        }
#endregion // Enclosed Types
    }
}

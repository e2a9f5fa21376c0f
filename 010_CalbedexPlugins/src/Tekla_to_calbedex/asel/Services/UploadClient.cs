/*
 * Wraps a set of remote service commands in typed methods. Each public method starts from
 * CreateRequest, which stamps the auth token, the CAD program and the API version onto a new
 * asl.atd. The method then chains its own arguments onto that request with lnz or lny and passes
 * the chain to the inherited __n95cee37a144d3d80dd6f84f0, which returns the reply as an XElement.
 * Methods that return data hand that XElement to ljo.poa with the wanted type, two fixed
 * string-table keys and bmf.pnh(), then cast the result. The nested classes and enums are the
 * shapes those uploads and replies use. The token, program and version held by the client are the
 * only state shared between calls.
 */
namespace a
{
    using System.Dynamic;
    using System.Collections.Generic;
    using System;
    using System.Xml.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Derives from asl and is built with the service address, an optional session id and false. It
    /// adds no transport of its own, so every round trip goes through the inherited
    /// __n95cee37a144d3d80dd6f84f0, always with a request that CreateRequest started.
    /// </summary>
    class UploadClient : asl
    {
        /// <summary>
        /// Stored by the constructor and attached to every request under one fixed string-table
        /// key. This class never changes it after construction.
        /// </summary>
        protected string authToken;
        /// <summary>
        /// Program value stamped on every request by CreateRequest. It travels through lny, the
        /// call this class uses for all of its enum-typed arguments.
        /// </summary>
        protected CADServiceCommandsCADProgramEnum cadProgram;
        /// <summary>
        /// Version number given to the asl.atd constructor for each command. It starts at 1.
        /// Because the field is protected and read each time a request is built, a subclass that
        /// changes it alters every request created after the change.
        /// </summary>
        protected int apiVersion = 1;
        /// <summary>
        /// Forwards the address and session id (null when omitted) to asl together with false, then
        /// records the token and program. Nothing is checked here, so an empty or null token is
        /// stored as given and sent with each later request.
        /// </summary>
        public UploadClient(string authToken, CADServiceCommandsCADProgramEnum program, string serviceAddress, string sessionId = null) : base(serviceAddress, sessionId, false)
        {
            this.authToken = authToken;
            cadProgram = program;
        }

        /// <summary>
        /// First step for every command in this class. It creates the request from the command name
        /// and the current apiVersion, then adds the token and then the program under their own
        /// keys. It returns the request object it built, so callers chain their arguments after
        /// these two entries.
        /// </summary>
        protected asl.atd CreateRequest(string command)
        {
            // apiVersion is read at this moment rather than captured at construction. A change to
            // the field therefore affects only requests built afterwards.
            asl.atd request = new asl.atd(command, apiVersion);
            // The token is added before the program. lnz is the call this class uses for string,
            // int and bool values.
            request.lnz(StringTable.GetString(2006377849), authToken);
            // The program goes through lny, which this class also uses for dates, nullable ints,
            // lists and AppAABB.
            request.lny<CADServiceCommandsCADProgramEnum>(StringTable.GetString(2006377826), cadProgram);
            return request;
        }

        /// <summary>
        /// Sends capture metadata in one request. The name, group id and file id go through lnz, in
        /// that order, and the element type, date and bounding box follow through lny. Nothing from
        /// the reply is read or returned. A null boundingBox is passed on as given, because nothing
        /// here checks it.
        /// </summary>
        public void UploadCapture(string captureName, int captureGroupId, string fileId, CaptureElementTypeEnum elementType, System.DateTime captureDate, AppAABB boundingBox)
        {
            __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377808)).lnz(StringTable.GetString(2006377805), captureName).lnz<int>(StringTable.GetString(2006377791), captureGroupId).lnz(StringTable.GetString(2006377773), fileId).lny<CaptureElementTypeEnum>(StringTable.GetString(2006377728), elementType).lny<System.DateTime>(StringTable.GetString(2006377713), captureDate).lny<AppAABB>(StringTable.GetString(2006377701), boundingBox));
        }

        /// <summary>
        /// Looks up one capture group by site and name. The site id goes under the same key that
        /// GetCaptureGroups, GetExportSettings, GetDrawingModelData, GetBuildings and
        /// GetBuildingModelSelection use. The cast to ViewCaptureGroup is a reference cast: a null
        /// from ljo.poa is returned as null, and an object of another type throws
        /// InvalidCastException.
        /// </summary>
        public ViewCaptureGroup GetCaptureGroup(int siteId, string groupName)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377710)).lnz<int>(StringTable.GetString(2006377668), siteId).lnz(StringTable.GetString(2006377651), groupName));
            // Every data-returning method here calls ljo.poa with the same two string-table keys,
            // bmf.pnh() and a trailing null. Only the requested type changes from method to
            // method.
            return (ViewCaptureGroup)ljo.poa(typeof(ViewCaptureGroup), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Same site key and parsing as GetCaptureGroup, but with no name argument. It asks ljo.poa
        /// for a List&lt;ViewCaptureGroup&gt;, so the reply is read as a collection rather than a
        /// single group.
        /// </summary>
        public List<ViewCaptureGroup> GetCaptureGroups(int siteId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377625)).lnz<int>(StringTable.GetString(2006377668), siteId));
            return (List<ViewCaptureGroup>)ljo.poa(typeof(List<ViewCaptureGroup>), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Sends two ints under two different keys, firstId before secondId. Swapping the arguments
        /// sends each value under the other key. The reply is read as a list of strings.
        /// </summary>
        public List<string> GetFragmentIds(int firstId, int secondId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377588)).lnz<int>(StringTable.GetString(2006377580), firstId).lnz<int>(StringTable.GetString(2006377560), secondId));
            return (List<string>)ljo.poa(typeof(List<string>), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// The building id goes under the key shared with GetBuildingStatus,
        /// GetDrawingExportSettings, GetLevelMapping, GetSiteRestrictions and
        /// GetBuildingModelSelection. UploadFragments does not share it and sends its building id
        /// under a key of its own.
        /// </summary>
        public List<ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377543)).lnz<int>(StringTable.GetString(2006377535), buildingId));
            return (List<ViewBuildingModel>)ljo.poa(typeof(List<ViewBuildingModel>), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Same request shape as GetBuildingModels with a different command. The reply becomes one
        /// BuildingStatus, whose Status reads InvalidValue whenever its field is left at the
        /// default 0.
        /// </summary>
        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377518)).lnz<int>(StringTable.GetString(2006377535), buildingId));
            return (BuildingStatus)ljo.poa(typeof(BuildingStatus), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// modelId is nullable and goes through lny, so a caller with no model can pass null. For
        /// example, with buildingId 7 and modelId null, the chain adds the token, then the program,
        /// then 7 through lnz, and finally hands null to lny for the model id.
        /// </summary>
        public DrawingExportSettings GetDrawingExportSettings(int buildingId, System.Nullable<int> modelId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377478)).lnz<int>(StringTable.GetString(2006377535), buildingId).lny<System.Nullable<int>>(StringTable.GetString(2006378471), modelId));
            return (DrawingExportSettings)ljo.poa(typeof(DrawingExportSettings), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Here modelId is a plain int sent through lnz. It goes under the same key that
        /// GetDrawingExportSettings, GetLevelMapping and GetBuildingModelSelection use for their
        /// nullable model id, so this call cannot send "no model". The arguments are chained as
        /// site id, building name, model name, then model id.
        /// </summary>
        public ExportSettings GetExportSettings(int siteId, string buildingName, string modelName, int modelId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378461)).lnz<int>(StringTable.GetString(2006377668), siteId).lnz(StringTable.GetString(2006378421), buildingName).lnz(StringTable.GetString(2006377980), modelName).lnz<int>(StringTable.GetString(2006378471), modelId));
            return (ExportSettings)ljo.poa(typeof(ExportSettings), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Uses the same arguments, keys and chaining order as GetDrawingExportSettings. Only the
        /// command and the reply type, LevelMapping, differ.
        /// </summary>
        public LevelMapping GetLevelMapping(int buildingId, System.Nullable<int> modelId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378413)).lnz<int>(StringTable.GetString(2006377535), buildingId).lny<System.Nullable<int>>(StringTable.GetString(2006378471), modelId));
            return (LevelMapping)ljo.poa(typeof(LevelMapping), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// The site id uses the shared site key. The externalId key differs from the external-id
        /// keys in GetBuildingModelSelection and UploadFragments, so those three values do not
        /// share a slot.
        /// </summary>
        public DrawingModelData GetDrawingModelData(int siteId, string externalId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378397)).lnz<int>(StringTable.GetString(2006377668), siteId).lnz(StringTable.GetString(2006378359), externalId));
            return (DrawingModelData)ljo.poa(typeof(DrawingModelData), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Reads every building for one site as a List&lt;ViewBuilding&gt;, using the same site key
        /// as the other site-scoped reads.
        /// </summary>
        public List<ViewBuilding> GetBuildings(int siteId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378351)).lnz<int>(StringTable.GetString(2006377668), siteId));
            return (List<ViewBuilding>)ljo.poa(typeof(List<ViewBuilding>), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// The building id uses the shared building key. buildingModelId goes through lny under a
        /// key that none of the other model-id methods use, so it does not share a slot with their
        /// modelId.
        /// </summary>
        public SiteRestrictions GetSiteRestrictions(int buildingId, System.Nullable<int> buildingModelId)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378308)).lnz<int>(StringTable.GetString(2006377535), buildingId).lny<System.Nullable<int>>(StringTable.GetString(2006378302), buildingModelId));
            return (SiteRestrictions)ljo.poa(typeof(SiteRestrictions), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// The only read that sends nothing beyond the token and program added by CreateRequest.
        /// Its reply is read as a list of sites.
        /// </summary>
        public List<ViewSite> GetSites()
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378260)));
            return (List<ViewSite>)ljo.poa(typeof(List<ViewSite>), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Sends one string under its own key with the delete command. It reads nothing back and
        /// returns nothing.
        /// </summary>
        public void DeleteBuildingModel(string text)
        {
            __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378249)).lnz(StringTable.GetString(2006378230), text));
        }

        /// <summary>
        /// Same pattern as DeleteBuildingModel, but with a different command and a different key
        /// for its single string.
        /// </summary>
        public void DeleteDrawing(string value)
        {
            __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378208)).lnz(StringTable.GetString(2006378197), value));
        }

        /// <summary>
        /// Builds the largest request in this class. levels, fragments and fileIds go through lny
        /// as lists; buildingId goes through lnz; buildingModelId goes through lny. The
        /// surroundings flag and five strings then follow through lnz, each under a key no other
        /// method uses. FragmentInfo holds FileData by reference, so the request is built from
        /// whatever bytes the arrays hold at call time. The reply is read as an UploadResult.
        /// </summary>
        public UploadResult UploadFragments(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> fileIds, int buildingId, System.Nullable<int> buildingModelId, bool isSurroundings, string modelName, string fileName, string externalId, string extraInformation)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006378206)).lny<List<LevelInfo>>(StringTable.GetString(2006378189), levels).lny<List<FragmentInfo>>(StringTable.GetString(2006378168), fragments).lny<List<string>>(StringTable.GetString(2006378152), fileIds).lnz<int>(StringTable.GetString(2006378113), buildingId).lny<System.Nullable<int>>(StringTable.GetString(2006378096), buildingModelId).lnz<bool>(StringTable.GetString(2006378086), isSurroundings).lnz(StringTable.GetString(2006378075), modelName).lnz(StringTable.GetString(2006378059), fileName).lnz(StringTable.GetString(2006378016), externalId).lnz(StringTable.GetString(2006378003), extraInformation));
            return (UploadResult)ljo.poa(typeof(UploadResult), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Chains five arguments: site id, building id, nullable model id, external id, model name.
        /// For example, (5, 12, null, "x", "m") adds 5 and 12 through lnz, null through lny, then
        /// "x" and "m" through lnz. The model-name key matches GetExportSettings. The reply comes
        /// back as a BuildingModelSelection.
        /// </summary>
        public BuildingModelSelection GetBuildingModelSelection(int siteId, int buildingId, System.Nullable<int> modelId, string externalId, string modelName)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006377984)).lnz<int>(StringTable.GetString(2006377668), siteId).lnz<int>(StringTable.GetString(2006377535), buildingId).lny<System.Nullable<int>>(StringTable.GetString(2006378471), modelId).lnz(StringTable.GetString(2006376935), externalId).lnz(StringTable.GetString(2006377980), modelName));
            return (BuildingModelSelection)ljo.poa(typeof(BuildingModelSelection), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Sends a request carrying only the token and program. Nothing from the reply is returned.
        /// </summary>
        public void CheckConnection()
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006376921)));
        }

        /// <summary>
        /// Sends one string and reads the reply as a bool. Because the cast unboxes, a null from
        /// ljo.poa throws NullReferenceException instead of yielding false.
        /// </summary>
        public bool CheckAccess(string value)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006376906)).lnz(StringTable.GetString(2006376864), value));
            return (bool)ljo.poa(typeof(bool), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }

        /// <summary>
        /// Sends the given version string and reads the reply into a ResponseVersionInfo.
        /// </summary>
        public ResponseVersionInfo GetVersionInfo(string version)
        {
            XElement response = __n95cee37a144d3d80dd6f84f0(CreateRequest(StringTable.GetString(2006376852)).lnz(StringTable.GetString(2006376845), version));
            return (ResponseVersionInfo)ljo.poa(typeof(ResponseVersionInfo), StringTable.GetString(2006377660), bmf.pnh(), response, StringTable.GetString(2006377640), null);
        }


        /// <summary>
        /// Holds six double bounds and is passed whole to UploadCapture through lny. Nothing ties
        /// each Min to its Max, so XMin 5 with XMax 2 is kept as given. A new instance has every
        /// bound at 0.
        /// </summary>
        public class AppAABB
        {
            private double xMin;
            private double xMax;
            private double yMin;
            private double yMax;
            private double zMin;
            private double zMax;

            /// <summary>
            /// Like the other five bound properties, this reads and writes its field directly, with
            /// no validation and no change notification.
            /// </summary>
            public double XMin
            {
                get
                {
                    return xMin;
                }
                set
                {
                    xMin = value;
                }
            }

            public double XMax
            {
                get
                {
                    return xMax;
                }
                set
                {
                    xMax = value;
                }
            }

            public double YMin
            {
                get
                {
                    return yMin;
                }
                set
                {
                    yMin = value;
                }
            }

            public double YMax
            {
                get
                {
                    return yMax;
                }
                set
                {
                    yMax = value;
                }
            }

            public double ZMin
            {
                get
                {
                    return zMin;
                }
                set
                {
                    zMin = value;
                }
            }

            public double ZMax
            {
                get
                {
                    return zMax;
                }
                set
                {
                    zMax = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetBuildingModelSelection: one external id plus a message-box flag, text
        /// and title. This class only carries them, so showing a box when ShowMsgBox is true is
        /// left to the caller.
        /// </summary>
        public class BuildingModelSelection
        {
            private string buildingModelExternalId;
            /// <summary>
            /// Starts false, so a reply that never sets it asks for no message box.
            /// </summary>
            private bool showMsgBox;
            private string displayMessage;
            private string title;

            public string BuildingModelExternalId
            {
                get
                {
                    return buildingModelExternalId;
                }
                set
                {
                    buildingModelExternalId = value;
                }
            }

            public bool ShowMsgBox
            {
                get
                {
                    return showMsgBox;
                }
                set
                {
                    showMsgBox = value;
                }
            }

            public string DisplayMessage
            {
                get
                {
                    return displayMessage;
                }
                set
                {
                    displayMessage = value;
                }
            }

            public string Title
            {
                get
                {
                    return title;
                }
                set
                {
                    title = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetBuildingStatus. Name, Status, StatusDetail and SiteRightsID are
        /// independent fields with no rule linking them.
        /// </summary>
        public class BuildingStatus
        {
            private string name;
            /// <summary>
            /// Defaults to BuildingStatusEnum.InvalidValue, because that member is 0.
            /// </summary>
            private BuildingStatusEnum status;
            private string statusDetail;
            /// <summary>
            /// Plain int that reads 0 until set.
            /// </summary>
            private int siteRightsId;

            public string Name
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

            public BuildingStatusEnum Status
            {
                get
                {
                    return status;
                }
                set
                {
                    status = value;
                }
            }

            public string StatusDetail
            {
                get
                {
                    return statusDetail;
                }
                set
                {
                    statusDetail = value;
                }
            }

            public int SiteRightsID
            {
                get
                {
                    return siteRightsId;
                }
                set
                {
                    siteRightsId = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetDrawingExportSettings. It holds a building model, separate ViewFragment
        /// lists for sheets and views, and a room list. None of the fields has an initializer, so
        /// all four are null until assigned.
        /// </summary>
        public class DrawingExportSettings
        {
            private ViewBuildingModel buildingModel;
            private List<ViewFragment> sheets;
            private List<ViewFragment> views;
            private List<ViewRoom> rooms;

            public ViewBuildingModel BuildingModel
            {
                get
                {
                    return buildingModel;
                }
                set
                {
                    buildingModel = value;
                }
            }

            public List<ViewFragment> Sheets
            {
                get
                {
                    return sheets;
                }
                set
                {
                    sheets = value;
                }
            }

            public List<ViewFragment> Views
            {
                get
                {
                    return views;
                }
                set
                {
                    views = value;
                }
            }

            /// <summary>
            /// Flagged as not required, so serializers that honor DataMember accept a reply without
            /// it, leaving Rooms null. Code reading it should allow for that.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public List<ViewRoom> Rooms
            {
                get
                {
                    return rooms;
                }
                set
                {
                    rooms = value;
                }
            }

        }

        /// <summary>
        /// Describes one drawing attached to a FragmentInfo: ids, naming, a mapped flag, an origin
        /// with two direction vectors, classification and scale. Origin, UVec and VVec are
        /// references and start null. OriginalElevation and Scale are nullable and start without a
        /// value.
        /// </summary>
        public class DrawingInfo
        {
            private string externalId;
            private string levelExternalId;
            private string name;
            private string drawingNumber;
            private bool mapped;
            private System.Nullable<double> originalElevation;
            /// <summary>
            /// Origin, UVec and VVec are separate DrawingInfoVec3 references. Assigning one
            /// instance to two of them makes a later edit through one visible through the other.
            /// </summary>
            private DrawingInfoVec3 origin;
            private DrawingInfoVec3 uVec;
            private DrawingInfoVec3 vVec;
            private string discipline;
            private string subDiscipline;
            /// <summary>
            /// Defaults to DrawingTypeEnum.Drawing, because that member has the value 0.
            /// </summary>
            private DrawingTypeEnum type;
            private System.Nullable<double> scale;

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            public string LevelExternalID
            {
                get
                {
                    return levelExternalId;
                }
                set
                {
                    levelExternalId = value;
                }
            }

            public string Name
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

            public string DrawingNumber
            {
                get
                {
                    return drawingNumber;
                }
                set
                {
                    drawingNumber = value;
                }
            }

            /// <summary>
            /// Starts false. Nothing in this class links it to LevelExternalID.
            /// </summary>
            public bool Mapped
            {
                get
                {
                    return mapped;
                }
                set
                {
                    mapped = value;
                }
            }

            public System.Nullable<double> OriginalElevation
            {
                get
                {
                    return originalElevation;
                }
                set
                {
                    originalElevation = value;
                }
            }

            public DrawingInfoVec3 Origin
            {
                get
                {
                    return origin;
                }
                set
                {
                    origin = value;
                }
            }

            public DrawingInfoVec3 UVec
            {
                get
                {
                    return uVec;
                }
                set
                {
                    uVec = value;
                }
            }

            public DrawingInfoVec3 VVec
            {
                get
                {
                    return vVec;
                }
                set
                {
                    vVec = value;
                }
            }

            public string Discipline
            {
                get
                {
                    return discipline;
                }
                set
                {
                    discipline = value;
                }
            }

            public string SubDiscipline
            {
                get
                {
                    return subDiscipline;
                }
                set
                {
                    subDiscipline = value;
                }
            }

            public DrawingTypeEnum Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }

            /// <summary>
            /// Optional for serializers that honor DataMember. When absent, Scale stays without a
            /// value rather than becoming 0.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public System.Nullable<double> Scale
            {
                get
                {
                    return scale;
                }
                set
                {
                    scale = value;
                }
            }

        }

        /// <summary>
        /// Mutable reference type with three doubles, all 0 on construction. DrawingInfo uses it
        /// for its three vectors.
        /// </summary>
        public class DrawingInfoVec3
        {
            private double x;
            private double y;
            private double z;

            public double X
            {
                get
                {
                    return x;
                }
                set
                {
                    x = value;
                }
            }

            public double Y
            {
                get
                {
                    return y;
                }
                set
                {
                    y = value;
                }
            }

            public double Z
            {
                get
                {
                    return z;
                }
                set
                {
                    z = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetDrawingModelData: one building model plus a fragment external id. Both
        /// are null until set.
        /// </summary>
        public class DrawingModelData
        {
            private ViewBuildingModel buildingModel;
            private string fragmentExternalId;

            public ViewBuildingModel BuildingModel
            {
                get
                {
                    return buildingModel;
                }
                set
                {
                    buildingModel = value;
                }
            }

            public string FragmentExternalID
            {
                get
                {
                    return fragmentExternalId;
                }
                set
                {
                    fragmentExternalId = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetExportSettings. The ids are plain ints, so an id that is never set
        /// reads 0 rather than null. The two names and ModelConflictMessage stay null until
        /// assigned.
        /// </summary>
        public class ExportSettings
        {
            private int selectedSiteId;
            private int selectedBuildingId;
            private string selectedBuildingName;
            private int selectedModelId;
            private string selectedModelName;
            private string modelConflictMessage;

            public int SelectedSiteID
            {
                get
                {
                    return selectedSiteId;
                }
                set
                {
                    selectedSiteId = value;
                }
            }

            public int SelectedBuildingID
            {
                get
                {
                    return selectedBuildingId;
                }
                set
                {
                    selectedBuildingId = value;
                }
            }

            public string SelectedBuildingName
            {
                get
                {
                    return selectedBuildingName;
                }
                set
                {
                    selectedBuildingName = value;
                }
            }

            public int SelectedModelID
            {
                get
                {
                    return selectedModelId;
                }
                set
                {
                    selectedModelId = value;
                }
            }

            public string SelectedModelName
            {
                get
                {
                    return selectedModelName;
                }
                set
                {
                    selectedModelName = value;
                }
            }

            public string ModelConflictMessage
            {
                get
                {
                    return modelConflictMessage;
                }
                set
                {
                    modelConflictMessage = value;
                }
            }

        }

        /// <summary>
        /// One file entry in the fragments list that UploadFragments sends. It holds the file id,
        /// raw bytes, geometry and bounds text, counts, a main-file flag, an optional payload id
        /// and an optional drawing.
        /// </summary>
        public class FragmentInfo
        {
            private string fileId;
            /// <summary>
            /// The setter stores the caller's array itself. Later writes to that array show through
            /// FileData.
            /// </summary>
            private byte[] fileData;
            private string geometrySelection;
            private string boundingVolume;
            /// <summary>
            /// RoomCount, PolygonCount and GrossPolygonCount are separate ints. Nothing here keeps
            /// them consistent with each other or with FileData.
            /// </summary>
            private int roomCount;
            private int polygonCount;
            private bool isMainFile;
            private int grossPolygonCount;
            private string payloadGuid;
            private DrawingInfo drawing;

            public string FileID
            {
                get
                {
                    return fileId;
                }
                set
                {
                    fileId = value;
                }
            }

            public byte[] FileData
            {
                get
                {
                    return fileData;
                }
                set
                {
                    fileData = value;
                }
            }

            public string GeometrySelection
            {
                get
                {
                    return geometrySelection;
                }
                set
                {
                    geometrySelection = value;
                }
            }

            public string BoundingVolume
            {
                get
                {
                    return boundingVolume;
                }
                set
                {
                    boundingVolume = value;
                }
            }

            public int RoomCount
            {
                get
                {
                    return roomCount;
                }
                set
                {
                    roomCount = value;
                }
            }

            public int PolygonCount
            {
                get
                {
                    return polygonCount;
                }
                set
                {
                    polygonCount = value;
                }
            }

            /// <summary>
            /// Starts false. Nothing in this class counts how many entries in a list set it.
            /// </summary>
            public bool IsMainFile
            {
                get
                {
                    return isMainFile;
                }
                set
                {
                    isMainFile = value;
                }
            }

            /// <summary>
            /// Optional for serializers that honor DataMember. When absent, it reads 0.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public int GrossPolygonCount
            {
                get
                {
                    return grossPolygonCount;
                }
                set
                {
                    grossPolygonCount = value;
                }
            }

            /// <summary>
            /// Optional for serializers that honor DataMember. When absent, it stays null.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public string PayloadGuid
            {
                get
                {
                    return payloadGuid;
                }
                set
                {
                    payloadGuid = value;
                }
            }

            /// <summary>
            /// Optional. A fragment without a drawing leaves this null, so code walking fragments
            /// must allow for it.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public DrawingInfo Drawing
            {
                get
                {
                    return drawing;
                }
                set
                {
                    drawing = value;
                }
            }

        }

        /// <summary>
        /// One level in the levels list that UploadFragments sends. Elevation is a plain double,
        /// unlike the nullable one on ViewLevel, so every LevelInfo carries a number, 0 if unset.
        /// </summary>
        public class LevelInfo
        {
            private string externalId;
            private string name;
            private double elevation;
            private bool has3D;
            private string defaultDrawingExternalId;
            private LevelUserTypeEnum userType;

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            public string Name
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

            public double Elevation
            {
                get
                {
                    return elevation;
                }
                set
                {
                    elevation = value;
                }
            }

            public bool Has3D
            {
                get
                {
                    return has3D;
                }
                set
                {
                    has3D = value;
                }
            }

            /// <summary>
            /// Optional for serializers that honor DataMember. When absent, it stays null.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public string DefaultDrawingExternalID
            {
                get
                {
                    return defaultDrawingExternalId;
                }
                set
                {
                    defaultDrawingExternalId = value;
                }
            }

            /// <summary>
            /// Optional. When absent, it stays LevelUserTypeEnum.Invalid, the 0 member.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public LevelUserTypeEnum UserType
            {
                get
                {
                    return userType;
                }
                set
                {
                    userType = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetLevelMapping. It pairs a list of ViewLevel with a list of elevation and
        /// external-id entries, and both lists are null until set.
        /// </summary>
        public class LevelMapping
        {
            private List<ViewLevel> levels;
            private List<ResponseLevelsElevationMapping> elevationMappings;

            public List<ViewLevel> Levels
            {
                get
                {
                    return levels;
                }
                set
                {
                    levels = value;
                }
            }

            public List<ResponseLevelsElevationMapping> ElevationMappings
            {
                get
                {
                    return elevationMappings;
                }
                set
                {
                    elevationMappings = value;
                }
            }

        }

        /// <summary>
        /// One entry of LevelMapping.ElevationMappings. Nothing here stops two entries from sharing
        /// an elevation or an external id.
        /// </summary>
        public class ResponseLevelsElevationMapping
        {
            private double elevation;
            private string externalId;

            public double Elevation
            {
                get
                {
                    return elevation;
                }
                set
                {
                    elevation = value;
                }
            }

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetVersionInfo. Both flags start false and ExtraInformation starts null,
        /// so a reply that sets neither flag reads as an invalid version with no update.
        /// </summary>
        public class ResponseVersionInfo
        {
            private bool versionValid;
            private bool newVersionAvailable;
            private string extraInformation;

            public bool VersionValid
            {
                get
                {
                    return versionValid;
                }
                set
                {
                    versionValid = value;
                }
            }

            public bool NewVersionAvailable
            {
                get
                {
                    return newVersionAvailable;
                }
                set
                {
                    newVersionAvailable = value;
                }
            }

            public string ExtraInformation
            {
                get
                {
                    return extraInformation;
                }
                set
                {
                    extraInformation = value;
                }
            }

        }

        /// <summary>
        /// Reply type of GetSiteRestrictions. It stores limits and usage side by side but derives
        /// nothing: with MaxBuildingPolygons 1000 and UsedBuildingPolygons 800, the 200 left must
        /// be worked out by the caller. The same applies to MaxDrawings and UsedDrawings.
        /// </summary>
        public class SiteRestrictions
        {
            private int maxBuildingPolygons;
            private int usedBuildingPolygons;
            private int maxDrawings;
            private int usedDrawings;
            private bool hasElements;
            private bool surroundings;
            private bool levelsAllowed;

            public int MaxBuildingPolygons
            {
                get
                {
                    return maxBuildingPolygons;
                }
                set
                {
                    maxBuildingPolygons = value;
                }
            }

            public int UsedBuildingPolygons
            {
                get
                {
                    return usedBuildingPolygons;
                }
                set
                {
                    usedBuildingPolygons = value;
                }
            }

            public int MaxDrawings
            {
                get
                {
                    return maxDrawings;
                }
                set
                {
                    maxDrawings = value;
                }
            }

            public int UsedDrawings
            {
                get
                {
                    return usedDrawings;
                }
                set
                {
                    usedDrawings = value;
                }
            }

            public bool HasElements
            {
                get
                {
                    return hasElements;
                }
                set
                {
                    hasElements = value;
                }
            }

            public bool Surroundings
            {
                get
                {
                    return surroundings;
                }
                set
                {
                    surroundings = value;
                }
            }

            /// <summary>
            /// Optional. When absent, LevelsAllowed stays false.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public bool LevelsAllowed
            {
                get
                {
                    return levelsAllowed;
                }
                set
                {
                    levelsAllowed = value;
                }
            }

        }

        /// <summary>
        /// Reply type of UploadFragments: two model ids plus a list of per-drawing results. The
        /// list is null until set.
        /// </summary>
        public class UploadResult
        {
            private int buildingModelBaseId;
            private int buildingModelId;
            private List<UploadResultDrawingInfo> drawings;

            public int BuildingModelBaseID
            {
                get
                {
                    return buildingModelBaseId;
                }
                set
                {
                    buildingModelBaseId = value;
                }
            }

            public int BuildingModelID
            {
                get
                {
                    return buildingModelId;
                }
                set
                {
                    buildingModelId = value;
                }
            }

            /// <summary>
            /// Each entry pairs an external id with an int id. The list is null when the reply
            /// leaves it unset.
            /// </summary>
            public List<UploadResultDrawingInfo> Drawings
            {
                get
                {
                    return drawings;
                }
                set
                {
                    drawings = value;
                }
            }

        }

        /// <summary>
        /// One element of UploadResult.Drawings. Both fields are independent and default to null
        /// and 0.
        /// </summary>
        public class UploadResultDrawingInfo
        {
            private string externalId;
            private int id;

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }

        }

        /// <summary>
        /// Element of the list GetBuildings returns. BuildingID and BaseID are separate ints, both
        /// 0 until set.
        /// </summary>
        public class ViewBuilding
        {
            private int buildingId;
            private int baseId;
            private string name;
            private string cachePath;
            private string tag;

            public int BuildingID
            {
                get
                {
                    return buildingId;
                }
                set
                {
                    buildingId = value;
                }
            }

            public int BaseID
            {
                get
                {
                    return baseId;
                }
                set
                {
                    baseId = value;
                }
            }

            public string Name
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

            public string CachePath
            {
                get
                {
                    return cachePath;
                }
                set
                {
                    cachePath = value;
                }
            }

            /// <summary>
            /// Optional. When absent, Tag stays null.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public string Tag
            {
                get
                {
                    return tag;
                }
                set
                {
                    tag = value;
                }
            }

        }

        /// <summary>
        /// Element of GetBuildingModels, and also carried by DrawingExportSettings and
        /// DrawingModelData. Its UploadedDate is nullable, unlike the one on ViewFragment.
        /// MainUpload is a reference that starts null.
        /// </summary>
        public class ViewBuildingModel
        {
            private int id;
            private int buildingId;
            private string name;
            private string externalId;
            private bool surroundings;
            private string fileName;
            private System.Nullable<System.DateTime> uploadedDate;
            private ViewFragment mainUpload;
            private FileTypeEnum fileType;

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }

            public int BuildingID
            {
                get
                {
                    return buildingId;
                }
                set
                {
                    buildingId = value;
                }
            }

            public string Name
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

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            public bool Surroundings
            {
                get
                {
                    return surroundings;
                }
                set
                {
                    surroundings = value;
                }
            }

            /// <summary>
            /// Optional. When absent, FileName stays null.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public string FileName
            {
                get
                {
                    return fileName;
                }
                set
                {
                    fileName = value;
                }
            }

            /// <summary>
            /// Optional and nullable, so "no date" is distinct from DateTime.MinValue here.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public System.Nullable<System.DateTime> UploadedDate
            {
                get
                {
                    return uploadedDate;
                }
                set
                {
                    uploadedDate = value;
                }
            }

            public ViewFragment MainUpload
            {
                get
                {
                    return mainUpload;
                }
                set
                {
                    mainUpload = value;
                }
            }

            /// <summary>
            /// Optional. When absent, it stays 0, which FileTypeEnum does not name: Enum.IsDefined
            /// returns false and ToString gives "0".
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public FileTypeEnum FileType
            {
                get
                {
                    return fileType;
                }
                set
                {
                    fileType = value;
                }
            }

        }

        /// <summary>
        /// Element returned by GetCaptureGroup and GetCaptureGroups: an int id and a name.
        /// </summary>
        public class ViewCaptureGroup
        {
            private int id;
            private string name;

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }

            public string Name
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

        }

        /// <summary>
        /// Fragment view used for the model's main upload and for the sheet and view lists.
        /// UploadedDate is not nullable, so a missing date reads DateTime.MinValue.
        /// </summary>
        public class ViewFragment
        {
            private string fileName;
            private string externalId;
            private string geometrySelection;
            private string boundingVolume;
            private System.DateTime uploadedDate;
            private bool isMainFile;
            private string packagePath;
            private string sheetName;
            private string drawingExternalId;

            public string FileName
            {
                get
                {
                    return fileName;
                }
                set
                {
                    fileName = value;
                }
            }

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            public string GeometrySelection
            {
                get
                {
                    return geometrySelection;
                }
                set
                {
                    geometrySelection = value;
                }
            }

            public string BoundingVolume
            {
                get
                {
                    return boundingVolume;
                }
                set
                {
                    boundingVolume = value;
                }
            }

            public System.DateTime UploadedDate
            {
                get
                {
                    return uploadedDate;
                }
                set
                {
                    uploadedDate = value;
                }
            }

            public bool IsMainFile
            {
                get
                {
                    return isMainFile;
                }
                set
                {
                    isMainFile = value;
                }
            }

            public string PackagePath
            {
                get
                {
                    return packagePath;
                }
                set
                {
                    packagePath = value;
                }
            }

            public string SheetName
            {
                get
                {
                    return sheetName;
                }
                set
                {
                    sheetName = value;
                }
            }

            public string DrawingExternalID
            {
                get
                {
                    return drawingExternalId;
                }
                set
                {
                    drawingExternalId = value;
                }
            }

        }

        /// <summary>
        /// Level entry in LevelMapping. It carries names, ids, a user type and a nullable
        /// elevation.
        /// </summary>
        public class ViewLevel
        {
            private string name;
            private string externalId;
            private System.Nullable<double> elevation;
            private string defaultDrawingName;
            private string defaultDrawingExternalId;
            private LevelUserTypeEnum userType;

            public string Name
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

            public string ExternalID
            {
                get
                {
                    return externalId;
                }
                set
                {
                    externalId = value;
                }
            }

            /// <summary>
            /// Nullable, so a level with no elevation stays without a value instead of reading 0 as
            /// LevelInfo would.
            /// </summary>
            public System.Nullable<double> Elevation
            {
                get
                {
                    return elevation;
                }
                set
                {
                    elevation = value;
                }
            }

            public string DefaultDrawingName
            {
                get
                {
                    return defaultDrawingName;
                }
                set
                {
                    defaultDrawingName = value;
                }
            }

            public string DefaultDrawingExternalID
            {
                get
                {
                    return defaultDrawingExternalId;
                }
                set
                {
                    defaultDrawingExternalId = value;
                }
            }

            public LevelUserTypeEnum UserType
            {
                get
                {
                    return userType;
                }
                set
                {
                    userType = value;
                }
            }

        }

        /// <summary>
        /// Room entry in DrawingExportSettings.Rooms: a name and a unique id, both null until set.
        /// </summary>
        public class ViewRoom
        {
            private string name;
            private string uniqueId;

            public string Name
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

            public string UniqueID
            {
                get
                {
                    return uniqueId;
                }
                set
                {
                    uniqueId = value;
                }
            }

        }

        /// <summary>
        /// Element of GetSites. Applications is null until set, and the two ints read 0.
        /// </summary>
        public class ViewSite
        {
            private int id;
            private string name;
            private List<ViewSiteApplicationTypeEnum> applications;
            private int adminSiteRightsId;
            private string proxyUrl;

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }

            public string Name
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

            public List<ViewSiteApplicationTypeEnum> Applications
            {
                get
                {
                    return applications;
                }
                set
                {
                    applications = value;
                }
            }

            public int AdminSiteRightsID
            {
                get
                {
                    return adminSiteRightsId;
                }
                set
                {
                    adminSiteRightsId = value;
                }
            }

            /// <summary>
            /// Optional. When absent, ProxyUrl stays null.
            /// </summary>
            [DataMemberAttribute(IsRequired = false)]
            public string ProxyUrl
            {
                get
                {
                    return proxyUrl;
                }
                set
                {
                    proxyUrl = value;
                }
            }

        }

        /// <summary>
        /// Explicit values from 0 to 7. 0 is InvalidValue, so a default BuildingStatus reads as
        /// invalid rather than as any real state.
        /// </summary>
        public enum BuildingStatusEnum : int
        {
            InvalidValue = 0,
            Empty = 1,
            ProcessingModels = 2,
            ProcessingPreview = 3,
            AwaitingAcceptance = 4,
            ProcessingFull = 5,
            Failed = 6,
            Ready = 7,

        }

        /// <summary>
        /// Has no member for 0. default(CADServiceCommandsCADProgramEnum) is an unnamed value, and
        /// the constructor accepts any value cast to this type without checking.
        /// </summary>
        public enum CADServiceCommandsCADProgramEnum : int
        {
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4,

        }

        /// <summary>
        /// Invalid is 0, so an uninitialized element type reads as Invalid.
        /// </summary>
        public enum CaptureElementTypeEnum : int
        {
            Invalid = 0,
            Pointcloud = 1,
            Image360 = 2,
            Image2D = 3,

        }

        /// <summary>
        /// Values are explicit and skip ranges: 5 jumps to 20, and 21 jumps to 30. A new member
        /// must not reuse a number already taken. Drawing is 0 and is the default for
        /// DrawingInfo.Type.
        /// </summary>
        public enum DrawingTypeEnum : int
        {
            Drawing = 0,
            FloorPlan = 1,
            CeilingPlan = 2,
            EngineeringPlan = 3,
            AreaPlan = 4,
            Elevation = 5,
            Section = 20,
            Detail = 21,
            Sheet = 30,

        }

        /// <summary>
        /// Starts at 1 with no member for 0, so a field of this type left unset holds an unnamed
        /// value.
        /// </summary>
        public enum FileTypeEnum : int
        {
            Revit = 1,
            DWG = 2,
            Image = 3,
            IFC = 4,
            Paper = 5,
            ArchiCAD = 6,
            Navisworks = 7,
            Tekla = 8,
            PropertyAddon = 9,
            LandXML = 10,
            CalbedexBIM = 11,

        }

        /// <summary>
        /// Invalid is 0 and Unknown is 1. An unset user type reads Invalid, not Unknown.
        /// </summary>
        public enum LevelUserTypeEnum : int
        {
            Invalid = 0,
            Unknown = 1,
            Normal = 2,
            InsertedStorey = 3,
            TopStorey = 4,
            Mezzanin = 5,
            CrawlSpace = 6,
            Parterre = 7,

        }

        /// <summary>
        /// Unknown is 0, so an unset value reads Unknown.
        /// </summary>
        public enum ViewSiteApplicationTypeEnum : int
        {
            Unknown = 0,
            CalbedexQA = 1,
            CalbedexBV = 2,
            CalbedexFM = 3,
            CalbedexBP = 4,
            CalbedexFreeBIM = 5,

        }
    }

}

/*
 * Builds requests for a remote CAD service and turns its replies into the nested data classes
 * declared below. Each endpoint method calls InitPackage, which starts a CommandPackage with the
 * route, captureApiVersion, the stored API key and the CAD program, then chains its own named
 * arguments onto it and passes the result to the inherited GetPackage. Methods with a return value
 * hand the XElement from GetPackage to WebRequestHelper.InvokeWebRequest along with the expected
 * Type and ApiSession.GetCurrent(), then cast what comes back. The only state held here is the
 * key, the program and the version, and the session used for replies comes from ApiSession rather
 * than from this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace ExportDataModel.ApiClientJSON
{
    /// <summary>
    /// Calbedex API integration for CAD services. The API isn't stateless.
    /// </summary>
    internal class ApiClient : ApiClientJSON
    {
        /// <summary>
        /// Read by InitPackage on every call, so the key is added to each package rather than sent
        /// once. Assigning a new value affects only packages built afterwards.
        /// </summary>
        protected String apiKey;
        /// <summary>
        /// Sent under the key "cadProgram" in every package. Nothing checks that the value is a
        /// named member, so a value such as (CADServiceCommandsCADProgramEnum)0, which has no name
        /// in the enum, is stored and passed on unchanged.
        /// </summary>
        protected CADServiceCommandsCADProgramEnum CADProgram;

        /// <summary>
        /// Version number handed to every CommandPackage constructor. It is 1 unless this protected
        /// field is changed, and InitPackage reads it at call time, so a change takes effect from
        /// the next package built.
        /// </summary>
        protected int captureApiVersion = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_apiKey">Api key, without it the requests will fail.</param>
        /// <param name="serviceUrl">Url of the API</param>
        public ApiClient(
            string _apiKey,
            CADServiceCommandsCADProgramEnum _cadProgram,
            String serviceUrl,
            string sessionId = null)
            : base(serviceUrl, sessionId, false)
        {
            // Stored without any check for null or empty. The base class receives the URL and the
            // optional session id, which is null when the caller omits it.
            apiKey = _apiKey;
            // Kept for the client's lifetime unless the protected field is reassigned, so every
            // request from this instance reports the same program.
            CADProgram = _cadProgram;
        }

        /// <summary>
        /// Creates a message package with the API key and the CAD program enum
        /// </summary>
        protected CommandPackage InitPackage(string url)
        {
            // The route string is relative, for example
            // "CadService/ExportDataModel/GetLevelMapping". The API key and program are added
            // here, before any endpoint-specific values the caller chains on.
            CommandPackage package = new CommandPackage(url, captureApiVersion);
            package.AddValue("apiKey", apiKey);
            package.Add<CADServiceCommandsCADProgramEnum>("cadProgram", CADProgram);
            // Returned so the caller can keep adding values. Every endpoint method then hands the
            // finished chain to GetPackage.
            return package;
        }

        /// <summary>
        /// Builds the request for adding a capture element. It can be either an image360 or a pointcloud
        /// </summary>
        /// <param name="captureName">The capture element name</param>
        /// <param name="siteId">Calbedex site ID</param>
        /// <param name="floorId">The floor ID on the server</param>
        /// <param name="captureType">The capture element type</param>
        /// <param name="takenWhen">When the capture element was taken</param>
        /// <param name="location">The AppAABB of the added element</param>
        public void AddCaptureElement(
            string captureName,
            int siteId,
            string floorId,
            CaptureElementTypeEnum captureType,
            DateTime takenWhen,
            AppAABB location)
        {
            // The keys in this method start lower-case ("captureName", "siteId"), while most other
            // methods use "SiteId". Keys are passed exactly as spelled, so recasing one changes
            // what is put in the package.
            CommandPackage package = InitPackage("CadService/ExportDataModel/AddCaptureElement");
            // Only GetPackage is called here, and its return value is dropped. Unlike the query
            // methods, there is no InvokeWebRequest step and nothing is returned to the caller.
            // The enum, DateTime and AppAABB values go through Add<T> with their type named, while
            // the string and int values use AddValue.
            GetPackage(package.AddValue("captureName", captureName)
                .AddValue("siteId", siteId)
                .AddValue("floorId", floorId)
                .Add<CaptureElementTypeEnum>("captureType", captureType)
                .Add<DateTime>("takenWhen", takenWhen)
                .Add<AppAABB>("location", location));
        }

        /// <summary>
        /// Gets a capture element by the siteId and ID
        /// </summary>
        /// <param name="siteId">Calbedex site ID</param>
        /// <param name="id">The attached element ID</param>
        public ViewCaptureGroup GetSingleCaptureElement(int siteId, string id)
        {
            // Two keys are added beyond the common ones, SiteId and Id. The id is a string here
            // even though ViewCaptureGroup.ID is an int.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetCapture")
                .AddValue("SiteId", siteId)
                .AddValue("Id", id));
            // InvokeWebRequest is asked for a ViewCaptureGroup. The session comes from the static
            // ApiSession.GetCurrent(), not from the sessionId given to the constructor. If the
            // returned object is of another type the cast throws InvalidCastException, while a
            // null result comes back as null.
            return (ViewCaptureGroup)WebRequestHelper.InvokeWebRequest(typeof(ViewCaptureGroup), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <param name="siteId">The site ID</param>
        public List<ViewCaptureGroup> GetAllCaptureElements(int siteId)
        {
            // Follows the same pattern as GetSingleCaptureElement but covers a whole site, so only
            // SiteId is added.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetSiteCaptures")
                .AddValue("SiteId", siteId));

            // The Type argument and the cast must name the same list type. Changing one without
            // the other makes the cast fail at run time.
            return (List<ViewCaptureGroup>)WebRequestHelper.InvokeWebRequest(typeof(List<ViewCaptureGroup>), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets all the buildings for a given site ID that the user has access to
        /// </summary>
        public List<string> GetUserBuildingNames(int siteId, int userId)
        {
            // Unlike GetUserSiteBuildings, which sends only SiteId, this also sends the user id
            // under "UserId", and the reply is plain names rather than ViewBuildingModel objects.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetBuildingNames")
                .AddValue("SiteId", siteId)
                .AddValue("UserId", userId));

            // The reply is read as List<string>. No de-duplication or sorting is applied here.
            return (List<string>)WebRequestHelper.InvokeWebRequest(typeof(List<string>), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the buildings for the given site ID that the current user has access to update
        /// </summary>
        public List<ViewBuildingModel> GetUserSiteBuildings(int siteId)
        {
            // Only SiteId is added beyond the common keys, and no user id is put in the package.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetUserSiteBuildings")
                .AddValue("SiteId", siteId));

            // Each ViewBuildingModel in the reply carries ids, names and a MainUpload fragment
            // that is null until set.
            return (List<ViewBuildingModel>)WebRequestHelper.InvokeWebRequest(typeof(List<ViewBuildingModel>), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the building update status
        /// </summary>
        /// <param name="buildingId">The Calbedex Core Building ID</param>
        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            // The id goes under "BuildingId". The reply's Status field uses BuildingStatusEnum,
            // whose 0 value is InvalidValue.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetBuildingStatus")
                .AddValue("BuildingId", buildingId));

            // The returned object is the BuildingStatus class declared below, and callers compare
            // its Status against the BuildingStatusEnum members.
            return (BuildingStatus)WebRequestHelper.InvokeWebRequest(typeof(BuildingStatus), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the building model drawing settings
        /// </summary>
        public DrawingExportSettings GetBuildingDrawingSettings(int buildingModelId, int? levelId)
        {
            // levelId goes through Add<int?>, so a null is handed to the package unchanged rather
            // than becoming 0. GetLevelMapping sends the same pair of values.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetBuildingDrawingSettings")
                .AddValue("BuildingModelId", buildingModelId)
                .Add<int?>("LevelId", levelId));

            // The reply bundles the building model with its sheet and view fragments and,
            // optionally, its rooms.
            return (DrawingExportSettings)WebRequestHelper.InvokeWebRequest(typeof(DrawingExportSettings), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the export settings for the given site ID
        /// </summary>
        public ExportSettings GetExportSettings(int siteId, string programId, string ver, int userId)
        {
            // All four keys are lower-case ("siteId", "programId", "ver", "userId"), unlike most
            // other routes. The strings ver and programId are passed without any check for null.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetExportSettings")
                .AddValue("siteId", siteId)
                .AddValue("programId", programId)
                .AddValue("ver", ver)
                .AddValue("userId", userId));

            // The reply names the selected site, building and model, and may carry a
            // ModelConflictMessage.
            return (ExportSettings)WebRequestHelper.InvokeWebRequest(typeof(ExportSettings), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the level mapping from the building model id and the level id
        /// </summary>
        public LevelMapping GetLevelMapping(int buildingModelId, int? levelId)
        {
            // Uses the same arguments and keys as GetBuildingDrawingSettings; only the route and
            // the reply type differ.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetLevelMapping")
                .AddValue("BuildingModelId", buildingModelId)
                .Add<int?>("LevelId", levelId));

            return (LevelMapping)WebRequestHelper.InvokeWebRequest(typeof(LevelMapping), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the drawing export settings for the given site and drawing fragment id
        /// </summary>
        public DrawingModelData GetModelId(int siteId, string fragmentExternalID)
        {
            // The fragment's external id is sent under "FragmentExternalID". The reply pairs a
            // building model with a fragment external id.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetModelId")
                .AddValue("SiteId", siteId)
                .AddValue("FragmentExternalID", fragmentExternalID));

            return (DrawingModelData)WebRequestHelper.InvokeWebRequest(typeof(DrawingModelData), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets all Calbedex Core Buildings for the given site ID
        /// </summary>
        public List<ViewBuilding> GetAllCalbedexCoreBuildings(int siteId)
        {
            // Only SiteId is added besides the common keys.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetAllCalbedexCoreBuildings")
                .AddValue("SiteId", siteId));

            return (List<ViewBuilding>)WebRequestHelper.InvokeWebRequest(typeof(List<ViewBuilding>), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets the site restrictions imposed upon the given site ID
        /// </summary>
        public SiteRestrictions GetSiteRestrictions(int siteId, int? buildingId)
        {
            // buildingId is optional and travels as int?, just like LevelId in the
            // drawing-settings call.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetSiteRestrictions")
                .AddValue("SiteId", siteId)
                .Add<int?>("BuildingId", buildingId));

            // The reply holds limits and usage counts, such as MaxDrawings and UsedDrawings, that
            // a caller can compare before uploading. Nothing in UploadModel checks them.
            return (SiteRestrictions)WebRequestHelper.InvokeWebRequest(typeof(SiteRestrictions), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets all the administrated sites and user projects have a binding to Calbedex Core
        /// </summary>
        public List<ViewSite> GetAdministratedSitesWithRights()
        {
            // No endpoint-specific values are added, so the package carries only the API key and
            // CAD program. The route name GetAdminSites differs from the method name.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetAdminSites"));

            return (List<ViewSite>)WebRequestHelper.InvokeWebRequest(typeof(List<ViewSite>), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// The external ID for the building model you wish to remove
        /// </summary>
        /// <param name="moduleUniqueName">The external ID</param>
        public void RemoveCoreModel(string moduleUniqueName)
        {
            // The parameter moduleUniqueName is sent under the key "ExternalID". Like
            // AddCaptureElement, this returns nothing and drops the GetPackage result.
            GetPackage(InitPackage("CadService/ExportDataModel/RemoveCoreModel")
                .AddValue("ExternalID", moduleUniqueName));
        }

        /// <summary>
        /// Sends one external id to the RegisterExternalID route. No reply is read and nothing is
        /// returned.
        /// </summary>
        public void RegisterExternalID(string externalID)
        {
            // The key is "ExternalId" with a lower-case d, while RemoveCoreModel uses
            // "ExternalID". Both are passed exactly as spelled.
            GetPackage(InitPackage("CadService/ExportDataModel/RegisterExternalID")
                .AddValue("ExternalId", externalID));
        }

        /// <summary>
        /// Uploads a package of building information to Calbedex Core
        /// </summary>
        /// <param name="levels">Level Information. It is optional, since you only need to describe the levels once for every site reporting to Calbedex Core. Only used if not null</param>
        /// <param name="fragments">Every single geometric fragment has to be a separate object in this list.</param>
        /// <param name="drawingExternalIDs">List of drawing external IDs used in the export. Have to match LevelExternalID in drawings and DrawingExternalID in fragments</param>
        /// <param name="siteId">The site ID Calbedex Core uses</param>
        /// <param name="buildingId">The building ID Calbedex Core uses. Can be null, then the server will provide its own IDs if the LevelInfo objects are unrecognized</param>
        /// <param name="newBuilding">Whether the building should be created on the server. Only used when buildingId is null</param>
        /// <param name="buildingName">The name of the building. Only used if if buildingId is null and newBuilding is true</param>
        /// <param name="buildingExternalId">The external ID of the building. Only used if if buildingId is null and newBuilding is true</param>
        /// <param name="modelName">The model name of the model. Only used if buildingId is null</param>
        /// <param name="modelExternalId">The external ID used with the model name Only used if buildingId is null</param>
        public UploadResult UploadModel(
            List<LevelInfo> levels,
            List<FragmentInfo> fragments,
            List<string> drawingExternalIDs,
            int siteId,
            int? buildingId,
            bool newBuilding,
            string buildingName,
            string buildingExternalId,
            string modelName,
            string modelExternalId)
        {
            // All ten arguments are added whatever their values. The conditions in the parameter
            // notes, such as buildingName only mattering when buildingId is null and newBuilding
            // is true, are not checked in this method. Fragments carry raw FileData bytes, so this
            // single package grows with every file attached.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/UploadModel")
                .Add<List<LevelInfo>>("Levels", levels)
                .Add<List<FragmentInfo>>("Fragments", fragments)
                .Add<List<string>>("DrawingExternalIDs", drawingExternalIDs)
                .AddValue("SiteId", siteId)
                .Add<int?>("BuildingId", buildingId)
                .AddValue("NewBuilding", newBuilding)
                .AddValue("BuildingName", buildingName)
                .AddValue("BuildingExternalId", buildingExternalId)
                .AddValue("ModelName", modelName)
                .AddValue("ModelExternalId", modelExternalId));

            // The UploadResult gives back the model ids and, in Drawings, a numeric ID for each
            // drawing external id, which callers can match against the drawingExternalIDs they
            // sent.
            return (UploadResult)WebRequestHelper.InvokeWebRequest(typeof(UploadResult), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Refreshes the building model data
        /// </summary>
        public BuildingModelSelection GetBuildingUpdateInfo(int siteId, int buildingId, int? userId, string path, string sessionGuid)
        {
            // userId is optional (int?), while path and sessionGuid are plain strings passed
            // without checks.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/GetBuildingUpdateInfo")
                .AddValue("SiteId", siteId)
                .AddValue("BuildingId", buildingId)
                .Add<int?>("UserId", userId)
                .AddValue("Path", path)
                .AddValue("SessionGuid", sessionGuid));

            // The reply can ask the caller to show a message box with Title and DisplayMessage;
            // see BuildingModelSelection.
            return (BuildingModelSelection)WebRequestHelper.InvokeWebRequest(typeof(BuildingModelSelection), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Sends a package holding only the API key and CAD program to the InitiateConnection
        /// route, and returns nothing to the caller.
        /// </summary>
        public void InitiateConnection()
        {
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/InitiateConnection"));
        }

        /// <summary>
        /// Returns if the given mac address already has been allowed to generate a license key
        /// </summary>
        /// <param name="macAddress">The mac address, must be computer unique</param>
        /// <returns>Whether the mac address has access</returns>
        public bool MacAddressConflict(string macAddress)
        {
            // This route starts with "auth/", outside the CadService prefix the other methods use,
            // yet InitPackage still adds the API key and CAD program.
            XElement package = GetPackage(InitPackage("auth/MacAddressConflict")
                .AddValue("macAddress", macAddress));

            // The result is unboxed to bool. If InvokeWebRequest returned null, this cast would
            // throw NullReferenceException instead of yielding false.
            return (bool)WebRequestHelper.InvokeWebRequest(typeof(bool), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }

        /// <summary>
        /// Gets version information about our closed source native dll and the server
        /// </summary>
        /// <param name="clientVersion">The version of the client. The server decides which information is useful</param>
        public ResponseVersionInfo VersionInformation(string clientVersion)
        {
            // clientVersion is a free-form string, and no format is checked before it is added.
            XElement package = GetPackage(InitPackage("CadService/ExportDataModel/VersionInformation")
                .AddValue("clientVersion", clientVersion));

            // The reply says whether the version is valid and whether a newer one exists, plus
            // optional text.
            return (ResponseVersionInfo)WebRequestHelper.InvokeWebRequest(typeof(ResponseVersionInfo), Consts.SerializeAsGraph, ApiSession.GetCurrent(), package, Consts.ResponseFormat, null);
        }
        /// <summary>
        /// Lists the states reported in BuildingStatus.Status. The members carry explicit numbers,
        /// so inserting or reordering names keeps existing values. Member 0 is InvalidValue, which
        /// is also what a Status field holds until it is assigned.
        /// </summary>
        public enum BuildingStatusEnum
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
        /// Identifies the program; one value is stored per client and added to every package. There
        /// is no member for 0, so default(CADServiceCommandsCADProgramEnum) has no name.
        /// </summary>
        public enum CADServiceCommandsCADProgramEnum
        {
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4,
        }

        /// <summary>
        /// Passed as captureType to AddCaptureElement. Member 0 is Invalid, which is the value an
        /// uninitialised variable of this type holds.
        /// </summary>
        public enum CaptureElementTypeEnum
        {
            Invalid = 0,
            Pointcloud = 1,
            Image360 = 2,
            Image2D = 3,
        }

        /// <summary>
        /// Used by DrawingInfo.Type. The numbers are not contiguous: the plan types run from 0 to
        /// 5, then Section and Detail are 20 and 21, and Sheet is 30. Code must therefore not treat
        /// these values as consecutive indexes or array positions.
        /// </summary>
        public enum DrawingTypeEnum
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
        /// Used by ViewBuildingModel.FileType and numbered from 1 to 11 with no 0 member. A
        /// ViewBuildingModel whose fileType was never set holds 0, which matches none of these
        /// names.
        /// </summary>
        public enum FileTypeEnum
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
        /// Used by LevelInfo and ViewLevel. Member 0 is Invalid and 1 is Unknown, so an unset
        /// UserType field reads as Invalid rather than Unknown.
        /// </summary>
        public enum LevelUserTypeEnum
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
        /// Entry type for ViewSite.Applications, where 0 is Unknown.
        /// </summary>
        public enum ViewSiteApplicationTypeEnum
        {
            Unknown = 0,
            CalbedexQA = 1,
            CalbedexBV = 2,
            CalbedexFM = 3,
            CalbedexBP = 4,
            CalbedexFreeBIM = 5,
        }

        /// <summary>
        /// Holds a minimum and maximum for each of three axes, and is sent as "location" in
        /// AddCaptureElement. The setters store values as given, and nothing keeps XMin &lt;= XMax
        /// or the like. A new instance has all six values at 0.
        /// </summary>
        public class AppAABB
        {
            // Fields
            private double xmin;
            private double xmax;
            private double ymin;
            private double ymax;
            private double zmin;
            private double zmax;
            public double XMin
            {
                get
                {
                    return xmin;
                }
                set
                {
                    xmin = value;
                }
            }

            public double XMax
            {
                get
                {
                    return xmax;
                }
                set
                {
                    xmax = value;
                }
            }

            public double YMin
            {
                get
                {
                    return ymin;
                }
                set
                {
                    ymin = value;
                }
            }

            public double YMax
            {
                get
                {
                    return ymax;
                }
                set
                {
                    ymax = value;
                }
            }

            public double ZMin
            {
                get
                {
                    return zmin;
                }
                set
                {
                    zmin = value;
                }
            }

            public double ZMax
            {
                get
                {
                    return zmax;
                }
                set
                {
                    zmax = value;
                }
            }
        }

        /// <summary>
        /// Calbedex Core BIM models information
        /// </summary>
        public class BuildingModelSelection
        {
            // Fields
            private string buildingModelExternalId;
            /// <summary>
            /// When true, the reply asks for a dialog, and Title and DisplayMessage supply its
            /// caption and text. The flag is only data here; this class shows nothing itself.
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
        /// Reply of GetBuildingStatus: the building name, its processing state and a free-text
        /// detail. Status holds InvalidValue, numeric 0, until it is assigned, and SiteRightsID
        /// holds 0.
        /// </summary>
        public class BuildingStatus
        {
            // Fields
            private string name;
            private ApiClient.BuildingStatusEnum status;
            private string statusDetail;
            private int siteRightsID;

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

            public ApiClient.BuildingStatusEnum Status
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
                    return siteRightsID;
                }
                set
                {
                    siteRightsID = value;
                }
            }
        }

        public class DrawingExportSettings
        {
            // Fields
            private ViewBuildingModel buildingModel;
            /// <summary>
            /// Sheets and Views are separate lists of the same ViewFragment type. Both start null
            /// on a new instance, so a missing list and an empty one are different cases.
            /// </summary>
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
            /// Only Rooms is marked DataMember(IsRequired = false) in this class, flagging it as a
            /// member that may be missing from the data. It stays null when not set.
            /// </summary>
            [DataMember(IsRequired = false)]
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
        /// Describes one drawing attached to a fragment through FragmentInfo.Drawing. Its
        /// ExternalID and LevelExternalID are the values that tie it to the id lists and LevelInfo
        /// entries of an UploadModel call.
        /// </summary>
        public class DrawingInfo
        {
            // Fields
            private string externalID;
            private string levelExternalID;
            private string name;
            private string drawingNumber;
            private bool mapped;
            /// <summary>
            /// Nullable, so an unknown elevation stays null rather than reading as 0.
            /// </summary>
            private double? originalElevation;
            /// <summary>
            /// Origin, UVec and VVec are reference types and start null, so a new DrawingInfo has
            /// no placement until all three are set.
            /// </summary>
            private DrawingInfoVec3 origin;
            private DrawingInfoVec3 uVec;
            private DrawingInfoVec3 vVec;
            private string discipline;
            private string subDiscipline;
            /// <summary>
            /// Holds DrawingTypeEnum.Drawing, the member numbered 0, when it is never assigned.
            /// </summary>
            private ApiClient.DrawingTypeEnum type;
            private double? scale;

            public string ExternalID
            {
                get
                {
                    return externalID;
                }
                set
                {
                    externalID = value;
                }
            }

            public string LevelExternalID
            {
                get
                {
                    return levelExternalID;
                }
                set
                {
                    levelExternalID = value;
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

            public double? OriginalElevation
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

            public ApiClient.DrawingTypeEnum Type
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
            /// Scale is nullable and marked as not required, so a drawing may carry no scale at
            /// all.
            /// </summary>
            [DataMember(IsRequired = false)]
            public double? Scale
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
        /// Three doubles with no normalisation or length check. The same class serves as the origin
        /// point and as both direction vectors in DrawingInfo.
        /// </summary>
        public class DrawingInfoVec3
        {
            // Fields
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
        /// Reply of GetModelId: the building model found for a fragment, together with a fragment
        /// external id.
        /// </summary>
        public class DrawingModelData
        {
            // Fields
            private ViewBuildingModel buildingModel;
            private string fragmentExternalID;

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
                    return fragmentExternalID;
                }
                set
                {
                    fragmentExternalID = value;
                }
            }
        }

        /// <summary>
        /// Reply of GetExportSettings. The int ids are 0 on a new instance, and the name and
        /// conflict-message strings may be null.
        /// </summary>
        public class ExportSettings
        {
            // Fields
            private int selectedSiteID;
            private int selectedBuildingID;
            private string selectedBuildingName;
            private int selectedModelID;
            private string selectedModelName;
            private string modelConflictMessage;

            public int SelectedSiteID
            {
                get
                {
                    return selectedSiteID;
                }
                set
                {
                    selectedSiteID = value;
                }
            }

            public int SelectedBuildingID
            {
                get
                {
                    return selectedBuildingID;
                }
                set
                {
                    selectedBuildingID = value;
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
                    return selectedModelID;
                }
                set
                {
                    selectedModelID = value;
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
        /// One geometric piece of an upload. FileData holds a file's raw bytes, so the list passed
        /// to UploadModel carries the full content of every file in one package.
        /// </summary>
        public class FragmentInfo
        {
            // Fields
            private string fileID;
            private byte[] fileData;
            /// <summary>
            /// GeometrySelection and BoundingVolume are plain strings, and this class does not
            /// interpret their format.
            /// </summary>
            private string geometrySelection;
            private string boundingVolume;
            /// <summary>
            /// The counts are plain ints starting at 0. No relation between PolygonCount and
            /// GrossPolygonCount is enforced here.
            /// </summary>
            private int roomCount;
            private int polygonCount;
            /// <summary>
            /// Defaults to false. Nothing in this class ensures that only one fragment in a list is
            /// marked as the main file.
            /// </summary>
            private bool isMainFile;
            private int grossPolygonCount;
            private string payloadGuid;
            private DrawingInfo drawing;

            public string FileID
            {
                get
                {
                    return fileID;
                }
                set
                {
                    fileID = value;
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
            /// The last three members are optional in the data contract. A fragment without a
            /// Drawing simply has a null reference there.
            /// </summary>
            [DataMember(IsRequired = false)]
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
            [DataMember(IsRequired = false)]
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
            [DataMember(IsRequired = false)]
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
        /// Describes a level sent in the Levels list of UploadModel. Elevation is a non-nullable
        /// double here, while ViewLevel.Elevation on the reply side is nullable.
        /// </summary>
        public class LevelInfo
        {
            // Fields
            private string externalID;
            private string name;
            private double elevation;
            private bool has3D;
            private string defaultDrawingExternalID;
            private LevelUserTypeEnum userType;

            public string ExternalID
            {
                get
                {
                    return externalID;
                }
                set
                {
                    externalID = value;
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
            /// DefaultDrawingExternalID and UserType are optional members. When UserType is absent
            /// it keeps its default, Invalid (0).
            /// </summary>
            [DataMember(IsRequired = false)]
            public string DefaultDrawingExternalID
            {
                get
                {
                    return defaultDrawingExternalID;
                }
                set
                {
                    defaultDrawingExternalID = value;
                }
            }
            [DataMember(IsRequired = false)]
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
        /// Reply of GetLevelMapping: the server's levels, plus a list pairing elevations with
        /// external ids.
        /// </summary>
        public class LevelMapping
        {
            // Fields
            private List<ViewLevel> levels;
            /// <summary>
            /// Both lists are null on a new instance until assigned.
            /// </summary>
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
        /// Holds one elevation and external-id pair. Nothing here keeps elevations or ids unique
        /// across the list.
        /// </summary>
        public class ResponseLevelsElevationMapping
        {
            private double elevation;
            private string externalID;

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
                    return externalID;
                }
                set
                {
                    externalID = value;
                }
            }
        }

        /// <summary>
        /// Reply of VersionInformation. Both flags start false and ExtraInformation starts null on
        /// a new instance.
        /// </summary>
        public class ResponseVersionInfo
        {
            // Fields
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
        /// Calbedex Core site restrictions information
        /// </summary>
        public class SiteRestrictions
        {
            // Fields
            private int maxBuildingPolygons;
            /// <summary>
            /// Limits and current usage are plain ints, and remaining capacity is their difference:
            /// for example, MaxDrawings 50 and UsedDrawings 48 leave 2. No such calculation is done
            /// in this class.
            /// </summary>
            private int usedBuildingPolygons;
            private int maxDrawings;
            private int usedDrawings;
            /// <summary>
            /// The flags start false and are only carried here, not acted on.
            /// </summary>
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
            /// LevelsAllowed is the one optional member, and it reads false when not set.
            /// </summary>
            [DataMember(IsRequired = false)]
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
        /// Return information regarding a building model upload attempt
        /// </summary>
        public class UploadResult
        {
            // Fields
            private int buildingModelBaseID;
            /// <summary>
            /// Two separate model ids are returned for one upload, a base id and a model id.
            /// </summary>
            private int buildingModelID;
            /// <summary>
            /// Pairs each drawing external id from the upload with its numeric ID. The list is null
            /// on a new instance.
            /// </summary>
            private List<UploadResultDrawingInfo> drawings;

            public int BuildingModelBaseID
            {
                get
                {
                    return buildingModelBaseID;
                }
                set
                {
                    buildingModelBaseID = value;
                }
            }

            public int BuildingModelID
            {
                get
                {
                    return buildingModelID;
                }
                set
                {
                    buildingModelID = value;
                }
            }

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
        /// A drawings id and external id information
        /// </summary>
        public class UploadResultDrawingInfo
        {
            // Fields
            private string externalID;
            private int id;

            public string ExternalID
            {
                get
                {
                    return externalID;
                }
                set
                {
                    externalID = value;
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
        /// Entry type returned by GetAllCalbedexCoreBuildings. BuildingID and BaseID are separate
        /// ints, and Tag is the only member marked as not required.
        /// </summary>
        public class ViewBuilding
        {
            // Fields
            private int buildingID;
            private int baseID;
            private string name;
            private string cachePath;
            private string tag;

            public int BuildingID
            {
                get
                {
                    return buildingID;
                }
                set
                {
                    buildingID = value;
                }
            }

            public int BaseID
            {
                get
                {
                    return baseID;
                }
                set
                {
                    baseID = value;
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

            [DataMember(IsRequired = false)]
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
        /// A view building model to Calbedex Core
        /// </summary>
        public class ViewBuildingModel
        {
            // Fields
            private int id;
            private int buildingID;
            private string name;
            private string externalID;
            private bool surroundings;
            private string fileName;
            /// <summary>
            /// Nullable here, whereas ViewFragment.UploadedDate is a plain DateTime that reads
            /// DateTime.MinValue when unset.
            /// </summary>
            private DateTime? uploadedDate;
            /// <summary>
            /// A full ViewFragment that is null until set.
            /// </summary>
            private ViewFragment mainUpload;
            /// <summary>
            /// Defaults to 0, which has no FileTypeEnum name.
            /// </summary>
            private ApiClient.FileTypeEnum fileType;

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
                    return buildingID;
                }
                set
                {
                    buildingID = value;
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
                    return externalID;
                }
                set
                {
                    externalID = value;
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
            [DataMember(IsRequired = false)]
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
            [DataMember(IsRequired = false)]
            public DateTime? UploadedDate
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
            [DataMember(IsRequired = false)]
            public ApiClient.FileTypeEnum FileType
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
        /// Capture entry returned by GetSingleCaptureElement and GetAllCaptureElements, holding a
        /// numeric ID and a name. The ID is an int, while GetSingleCaptureElement takes its id as a
        /// string.
        /// </summary>
        public class ViewCaptureGroup
        {
            // Fields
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
        /// A view fragment, representing a geometry file uploaded to Calbedex Core as part of a building model
        /// </summary>
        public class ViewFragment
        {
            // Fields
            private string fileName;
            /// <summary>
            /// ExternalID, SheetName and DrawingExternalID are strings that can tie a fragment to a
            /// drawing or sheet, and PackagePath is stored without checks.
            /// </summary>
            private string externalID;
            private string geometrySelection;
            private string boundingVolume;
            /// <summary>
            /// Non-nullable, so an unset date reads as DateTime.MinValue.
            /// </summary>
            private DateTime uploadedDate;
            private bool isMainFile;
            private string packagePath;
            private string sheetName;
            private string drawingExternalID;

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
                    return externalID;
                }
                set
                {
                    externalID = value;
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

            public DateTime UploadedDate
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
                    return drawingExternalID;
                }
                set
                {
                    drawingExternalID = value;
                }
            }
        }

        /// <summary>
        /// Calbedex Core site views, levels
        /// </summary>
        public class ViewLevel
        {
            // Fields
            private string name;
            private string externalID;
            /// <summary>
            /// Nullable, so a level without a known height keeps null. DefaultDrawingName sits
            /// beside DefaultDrawingExternalID as a display name.
            /// </summary>
            private double? elevation;
            private string defaultDrawingName;
            private string defaultDrawingExternalID;
            /// <summary>
            /// Defaults to LevelUserTypeEnum.Invalid (0) when it is not assigned.
            /// </summary>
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
                    return externalID;
                }
                set
                {
                    externalID = value;
                }
            }

            public double? Elevation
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
                    return defaultDrawingExternalID;
                }
                set
                {
                    defaultDrawingExternalID = value;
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
        /// Calbedex Core site rooms information
        /// </summary>
        public class ViewRoom
        {
            // Fields
            private string name;
            /// <summary>
            /// A string id, separate from Name, so two rooms may share a name.
            /// </summary>
            private string uniqueID;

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
                    return uniqueID;
                }
                set
                {
                    uniqueID = value;
                }
            }
        }

        /// <summary>
        /// Site entry returned by GetAdministratedSitesWithRights. Applications lists application
        /// types for the site and may be null on a new instance.
        /// </summary>
        public class ViewSite
        {
            // Fields
            private int id;
            private string name;
            private List<ViewSiteApplicationTypeEnum> applications;
            private int adminSiteRightsID;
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
                    return adminSiteRightsID;
                }
                set
                {
                    adminSiteRightsID = value;
                }
            }
            /// <summary>
            /// ProxyUrl is optional and stays null when not provided.
            /// </summary>
            [DataMember(IsRequired = false)]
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
    }
}

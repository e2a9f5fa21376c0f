/*
 * Wraps a remote XML command service in typed methods. Each public method starts a request through
 * CreateRequest, chains its own arguments onto it under parameter names read from
 * Messages.GetString, and hands it to SendRequest from ApiClientBase. The API key, CAD program and
 * application id kept in fields are stamped onto every request. Methods that return data go
 * through Execute, which turns the XML reply into the requested type; the void methods discard the
 * reply. The nested classes and enums are the shapes of those replies and of some arguments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Wizard
{
    /// <summary>
    /// CreateRequest reads the three protected fields on each call, so a subclass that changes them
    /// affects every request built after the change.
    /// </summary>
    internal class CadServiceClient : ApiClientBase
    {
        /// <summary>
        /// Copied from the constructor's apiKey and added to every request by CreateRequest.
        /// </summary>
        protected string ApiKey;

        /// <summary>
        /// Sent as an object on every request, so the service always learns which program the call
        /// comes from.
        /// </summary>
        protected CadServiceClient.CADServiceCommandsCADProgramEnum CadProgram;

        /// <summary>
        /// Handed to every ApiRequest constructor. It is not readonly, so a subclass may change it
        /// before building requests.
        /// </summary>
        protected int ApplicationId = 1;

        /// <summary>
        /// apiToken and id go to the base class, and id defaults to null. apiKey and the program
        /// stay here for CreateRequest.
        /// </summary>
        public CadServiceClient(string apiKey, CadServiceClient.CADServiceCommandsCADProgramEnum CADProgram, string apiToken, string id = null)
            : base(apiToken, id, false)
        {
            ApiKey = apiKey;
            CadProgram = CADProgram;
        }

        /// <summary>
        /// Every request in this class starts here. The command name and ApplicationId go to the
        /// ApiRequest constructor, then the key and the program are added, so each method's own
        /// arguments follow them. AddValue and AddObject hand back the request, which is what lets
        /// the callers below chain further arguments and pass the result straight on.
        /// </summary>
        protected ApiClientBase.ApiRequest CreateRequest(string API)
        {
            ApiClientBase.ApiRequest request = new ApiClientBase.ApiRequest(API, ApplicationId);
            request.AddValue(Messages.GetString(136235599), ApiKey);
            // AddObject is used here because the program is an enum. Across this class, AddObject
            // takes enums, DateTime, nullable ints, lists and nested classes, while AddValue takes
            // strings, ints and bools.
            request.AddObject(Messages.GetString(136235604), CadProgram);
            return request;
        }

        /// <summary>
        /// Shared by every typed call. It sends the request and deserializes the returned XElement
        /// as T, together with the root name, namespace and known types it is given.
        /// </summary>
        private T Execute<T>(ApiClientBase.ApiRequest request, string rootName, string rootNamespace)
        {
            XElement response = SendRequest(request);
            // The cast throws InvalidCastException if the deserializer returns an object of
            // another type. A null reply object passes through as null for reference types such as
            // the List results.
            return (T)XmlDeserializer.Deserialize(typeof(T), rootName, ServiceContext.GetKnownTypes(), response, rootNamespace, null);
        }

        /// <summary>
        /// The reply is discarded, so the caller learns nothing beyond what SendRequest itself does
        /// on failure. Nothing here checks that BoundingBox minimums are below its maximums.
        /// </summary>
        public void SubmitCapture(string SystemName, int SystemVersion, string MachineName, CadServiceClient.CaptureElementTypeEnum Type, DateTime MinDateTime, CadServiceClient.AppAABB BoundingBox)
        {
            SendRequest(CreateRequest(Messages.GetString(136235622))
                .AddValue(Messages.GetString(136235643), SystemName)
                .AddValue(Messages.GetString(136235529), SystemVersion)
                .AddValue(Messages.GetString(136235547), MachineName)
                .AddObject(Messages.GetString(136235574), Type)
                .AddObject(Messages.GetString(136235975), MinDateTime)
                .AddObject(Messages.GetString(136235987), BoundingBox));
        }

        /// <summary>
        /// Sends the site id under the same parameter key that GetCaptureGroups, GetExportSettings,
        /// GetDrawingModelData, GetBuildings and GetBuildingModelSelection use.
        /// </summary>
        public CadServiceClient.ViewCaptureGroup GetCaptureGroup(int SiteID, string Folder)
        {
            return Execute<CadServiceClient.ViewCaptureGroup>(CreateRequest(Messages.GetString(136235992))
                .AddValue(Messages.GetString(136236018), SiteID)
                .AddValue(Messages.GetString(136235909), Folder), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Like GetCaptureGroup but without the folder, and it deserializes a list instead of a
        /// single group.
        /// </summary>
        public List<CadServiceClient.ViewCaptureGroup> GetCaptureGroups(int SiteID)
        {
            return Execute<List<CadServiceClient.ViewCaptureGroup>>(CreateRequest(Messages.GetString(136235951))
                .AddValue(Messages.GetString(136236018), SiteID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// The reply is deserialized as a plain list of strings. It passes through as null if the
        /// deserializer returns null.
        /// </summary>
        public List<string> ListPackagePaths(int SiteID, int CaptureGroupID)
        {
            return Execute<List<string>>(CreateRequest(Messages.GetString(136235842))
                .AddValue(Messages.GetString(136235866), SiteID)
                .AddValue(Messages.GetString(136235886), CaptureGroupID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Returns every model record of one building. Each record may carry its main upload as a
        /// ViewFragment.
        /// </summary>
        public List<CadServiceClient.ViewBuildingModel> GetBuildingModels(int BuildingID)
        {
            return Execute<List<CadServiceClient.ViewBuildingModel>>(CreateRequest(Messages.GetString(136235889))
                .AddValue(Messages.GetString(136235785), BuildingID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        public CadServiceClient.BuildingStatus GetBuildingStatus(int BuildingID)
        {
            return Execute<CadServiceClient.BuildingStatus>(CreateRequest(Messages.GetString(136235800))
                .AddValue(Messages.GetString(136235785), BuildingID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// TypeFilter goes through AddObject as a nullable int, so a null filter is still added to
        /// the request rather than skipped here.
        /// </summary>
        public CadServiceClient.DrawingExportSettings GetDrawingExportSettings(int BuildingID, int? TypeFilter)
        {
            return Execute<CadServiceClient.DrawingExportSettings>(CreateRequest(Messages.GetString(136235824))
                .AddValue(Messages.GetString(136235785), BuildingID)
                .AddObject(Messages.GetString(136235217), TypeFilter), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// All four arguments go in through AddValue, including the string CachePath and
        /// BuildingName. The reply reports the chosen site, building and model together with any
        /// conflict message.
        /// </summary>
        public CadServiceClient.ExportSettings GetExportSettings(int SiteID, string CachePath, string BuildingName, int ModelID)
        {
            return Execute<CadServiceClient.ExportSettings>(CreateRequest(Messages.GetString(136235243))
                .AddValue(Messages.GetString(136236018), SiteID)
                .AddValue(Messages.GetString(136235139), CachePath)
                .AddValue(Messages.GetString(136235722), BuildingName)
                .AddValue(Messages.GetString(136235217), ModelID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// BuildingID is nullable and added as an object, so a call for the whole site can pass
        /// null.
        /// </summary>
        public CadServiceClient.LevelMapping GetLevelMapping(int SiteID, int? BuildingID)
        {
            return Execute<CadServiceClient.LevelMapping>(CreateRequest(Messages.GetString(136235163))
                .AddValue(Messages.GetString(136235785), SiteID)
                .AddObject(Messages.GetString(136235217), BuildingID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Identifies the data by site and cache path only. The reply pairs a building model with
        /// one fragment external id.
        /// </summary>
        public CadServiceClient.DrawingModelData GetDrawingModelData(int SiteID, string CachePath)
        {
            return Execute<CadServiceClient.DrawingModelData>(CreateRequest(Messages.GetString(136235179))
                .AddValue(Messages.GetString(136236018), SiteID)
                .AddValue(Messages.GetString(136235073), CachePath), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Sends only the site id beyond the common fields. Each returned ViewBuilding carries its
        /// own CachePath.
        /// </summary>
        public List<CadServiceClient.ViewBuilding> GetBuildings(int SiteID)
        {
            return Execute<List<CadServiceClient.ViewBuilding>>(CreateRequest(Messages.GetString(136235097))
                .AddValue(Messages.GetString(136236018), SiteID), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// LevelCount is nullable and is added through AddObject like the other optional ints in
        /// this class.
        /// </summary>
        public CadServiceClient.SiteRestrictions GetSiteRestrictions(int SiteID, int? LevelCount)
        {
            return Execute<CadServiceClient.SiteRestrictions>(CreateRequest(Messages.GetString(136235122))
                .AddValue(Messages.GetString(136235785), SiteID)
                .AddObject(Messages.GetString(136235016), LevelCount), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Carries nothing beyond the key and program from CreateRequest. The reply lists every
        /// site the service returns for them.
        /// </summary>
        public List<CadServiceClient.ViewSite> GetSites()
        {
            return Execute<List<CadServiceClient.ViewSite>>(CreateRequest(Messages.GetString(136235042)), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Fire-and-forget: the text is sent and nothing from the reply is returned.
        /// </summary>
        public void SendSiteMessage(string message)
        {
            SendRequest(CreateRequest(Messages.GetString(136235071))
                .AddValue(Messages.GetString(136235456), message));
        }

        /// <summary>
        /// Same pattern as SendSiteMessage with a different command and parameter name.
        /// </summary>
        public void SendUserMessage(string message)
        {
            SendRequest(CreateRequest(Messages.GetString(136235478))
                .AddValue(Messages.GetString(136235491), message));
        }

        /// <summary>
        /// Packs the whole upload into one request. Levels, fragments (including each fragment's
        /// raw FileData bytes) and geometry selection strings go in as lists, so the request grows
        /// with the file data. AttachModelID is nullable and is added as an object. The reply gives
        /// the new model ids and the ids assigned to uploaded drawings.
        /// </summary>
        public CadServiceClient.UploadResult UploadModel(List<CadServiceClient.LevelInfo> Levels, List<CadServiceClient.FragmentInfo> Fragments, List<string> GeometrySelections, int ModelID, int? AttachModelID, bool CreateSheets, string ProjectName, string BuildingName, string BuildingExternalID, string CachePath)
        {
            return Execute<CadServiceClient.UploadResult>(CreateRequest(Messages.GetString(136235496))
                .AddObject(Messages.GetString(136235515), Levels)
                .AddObject(Messages.GetString(136235406), Fragments)
                .AddObject(Messages.GetString(136235422), GeometrySelections)
                .AddValue(Messages.GetString(136235447), ModelID)
                .AddObject(Messages.GetString(136235334), AttachModelID)
                .AddValue(Messages.GetString(136235344), CreateSheets)
                .AddValue(Messages.GetString(136235373), ProjectName)
                .AddValue(Messages.GetString(136235389), BuildingName)
                .AddValue(Messages.GetString(136235286), BuildingExternalID)
                .AddValue(Messages.GetString(136235301), CachePath), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// ModelID is the only optional argument here. ExternalID and CachePath are strings added
        /// through AddValue.
        /// </summary>
        public CadServiceClient.BuildingModelSelection GetBuildingModelSelection(int SiteID, int BuildingID, int? ModelID, string ExternalID, string CachePath)
        {
            return Execute<CadServiceClient.BuildingModelSelection>(CreateRequest(Messages.GetString(136235318))
                .AddValue(Messages.GetString(136236018), SiteID)
                .AddValue(Messages.GetString(136235785), BuildingID)
                .AddObject(Messages.GetString(136235217), ModelID)
                .AddValue(Messages.GetString(136236753), ExternalID)
                .AddValue(Messages.GetString(136235722), CachePath), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Sends a command carrying only the key and the program. Nothing from the reply is
        /// returned to the caller.
        /// </summary>
        public void RefreshCache()
        {
            XElement xElement = SendRequest(CreateRequest(Messages.GetString(136236783)));
        }

        /// <summary>
        /// Repeats Execute's steps inline with bool as the target type. The unboxing cast throws
        /// NullReferenceException if the deserializer yields null, and InvalidCastException if it
        /// yields anything other than a boxed bool.
        /// </summary>
        public bool HasAccess(string InUrl)
        {
            XElement xElement = SendRequest(CreateRequest(Messages.GetString(136236796))
                .AddValue(Messages.GetString(136236694), InUrl));
            return (bool)XmlDeserializer.Deserialize(typeof(bool), Messages.GetString(136235914), ServiceContext.GetKnownTypes(), xElement, Messages.GetString(136235934), null);
        }

        /// <summary>
        /// The QA version string is sent as given. The reply says whether it is valid and whether a
        /// newer one exists.
        /// </summary>
        public CadServiceClient.ResponseVersionInfo GetVersionInfo(string QAVersion)
        {
            return Execute<CadServiceClient.ResponseVersionInfo>(CreateRequest(Messages.GetString(136236706))
                .AddValue(Messages.GetString(136236731), QAVersion), Messages.GetString(136235914), Messages.GetString(136235934));
        }

        /// <summary>
        /// Holds a minimum and a maximum for each of X, Y and Z. It is sent as one object by
        /// SubmitCapture, and no ordering between the two bounds is enforced.
        /// </summary>
        public class AppAABB
        {
            public double XMin { get; set; }

            public double XMax { get; set; }

            public double YMin { get; set; }

            public double YMax { get; set; }

            public double ZMin { get; set; }

            public double ZMax { get; set; }
        }

        /// <summary>
        /// Carries a model external id plus a title, a text and a flag that together describe a
        /// message box for the caller.
        /// </summary>
        public class BuildingModelSelection
        {
            public string BuildingModelExternalId { get; set; }

            public bool ShowMsgBox { get; set; }

            public string DisplayMessage { get; set; }

            public string Title { get; set; }
        }

        /// <summary>
        /// Status defaults to InvalidValue, the enum's zero member, whenever it is not set.
        /// </summary>
        public class BuildingStatus
        {
            public string Name { get; set; }

            public BuildingStatusEnum Status { get; set; }

            public string StatusDetail { get; set; }

            public int SiteRightsID { get; set; }
        }

        public class DrawingExportSettings
        {
            public ViewBuildingModel BuildingModel { get; set; }

            public List<ViewFragment> Sheets { get; set; }

            public List<ViewFragment> Views { get; set; }

            /// <summary>
            /// DataMember with IsRequired = false is the System.Runtime.Serialization marker for a
            /// member that may be missing from the serialized data.
            /// </summary>
            [DataMember(IsRequired = false)]
            public List<ViewRoom> Rooms { get; set; }
        }

        /// <summary>
        /// Origin, UVec and VVec are three independent DrawingInfoVec3 values. OriginalElevation
        /// and Scale are nullable, so an unknown value stays distinct from 0.
        /// </summary>
        public class DrawingInfo
        {
            public string ExternalID { get; set; }

            public string LevelExternalID { get; set; }

            public string Name { get; set; }

            public string DrawingNumber { get; set; }

            public bool Mapped { get; set; }

            public double? OriginalElevation { get; set; }

            public DrawingInfoVec3 Origin { get; set; }

            public DrawingInfoVec3 UVec { get; set; }

            public DrawingInfoVec3 VVec { get; set; }

            public string Discipline { get; set; }

            public string SubDiscipline { get; set; }

            public DrawingTypeEnum Type { get; set; }

            [DataMember(IsRequired = false)]
            public double? Scale { get; set; }
        }

        /// <summary>
        /// Plain three-component vector used only inside DrawingInfo.
        /// </summary>
        public class DrawingInfoVec3
        {
            public double X { get; set; }

            public double Y { get; set; }

            public double Z { get; set; }
        }

        public class DrawingModelData
        {
            public ViewBuildingModel BuildingModel { get; set; }

            public string FragmentExternalID { get; set; }
        }

        /// <summary>
        /// Reply of GetExportSettings. The Selected values echo what the service picked, and
        /// ModelConflictMessage carries its text about the model.
        /// </summary>
        public class ExportSettings
        {
            public int SelectedSiteID { get; set; }

            public int SelectedBuildingID { get; set; }

            public string SelectedBuildingName { get; set; }

            public int SelectedModelID { get; set; }

            public string SelectedModelName { get; set; }

            public string ModelConflictMessage { get; set; }
        }

        /// <summary>
        /// One uploaded file with its bytes held inline in FileData. GrossPolygonCount is a plain
        /// int, so a missing value cannot be told apart from 0, unlike the nullable fields of
        /// DrawingInfo. Drawing links the fragment to a DrawingInfo when one is present.
        /// </summary>
        public class FragmentInfo
        {
            public string FileID { get; set; }

            public byte[] FileData { get; set; }

            public string GeometrySelection { get; set; }

            public string BoundingVolume { get; set; }

            public int RoomCount { get; set; }

            public int PolygonCount { get; set; }

            public bool IsMainFile { get; set; }

            [DataMember(IsRequired = false)]
            public int GrossPolygonCount { get; set; }

            [DataMember(IsRequired = false)]
            public string PayloadGuid { get; set; }

            [DataMember(IsRequired = false)]
            public DrawingInfo Drawing { get; set; }
        }

        /// <summary>
        /// Elevation is a non-nullable double here, while ViewLevel.Elevation is nullable. UserType
        /// falls back to Invalid (0) when unset.
        /// </summary>
        public class LevelInfo
        {
            public string ExternalID { get; set; }

            public string Name { get; set; }

            public double Elevation { get; set; }

            public bool Has3D { get; set; }

            [DataMember(IsRequired = false)]
            public string DefaultDrawingExternalID { get; set; }

            [DataMember(IsRequired = false)]
            public LevelUserTypeEnum UserType { get; set; }
        }

        /// <summary>
        /// Holds the level list and a separate list of elevation-to-external-id pairs. Nothing here
        /// links the two lists.
        /// </summary>
        public class LevelMapping
        {
            public List<ViewLevel> Levels { get; set; }

            public List<ResponseLevelsElevationMapping> ElevationMappings { get; set; }
        }

        public class ResponseLevelsElevationMapping
        {
            public double Elevation { get; set; }

            public string ExternalID { get; set; }
        }

        /// <summary>
        /// Both flags are plain bools, so an unset reply field reads as false.
        /// </summary>
        public class ResponseVersionInfo
        {
            public bool VersionValid { get; set; }

            public bool NewVersionAvailable { get; set; }

            public string ExtraInformation { get; set; }
        }

        /// <summary>
        /// Holds limits beside current usage for polygons and for drawings. The class does no
        /// arithmetic itself.
        /// </summary>
        public class SiteRestrictions
        {
            public int MaxBuildingPolygons { get; set; }

            public int UsedBuildingPolygons { get; set; }

            public int MaxDrawings { get; set; }

            public int UsedDrawings { get; set; }

            public bool HasElements { get; set; }

            public bool Surroundings { get; set; }

            [DataMember(IsRequired = false)]
            public bool LevelsAllowed { get; set; }
        }

        /// <summary>
        /// Drawings pairs each drawing external id sent in the upload with the numeric ID the
        /// service assigned to it.
        /// </summary>
        public class UploadResult
        {
            public int BuildingModelBaseID { get; set; }

            public int BuildingModelID { get; set; }

            public List<UploadResultDrawingInfo> Drawings { get; set; }
        }

        public class UploadResultDrawingInfo
        {
            public string ExternalID { get; set; }

            public int ID { get; set; }
        }

        /// <summary>
        /// CachePath is returned per building and is the kind of value later passed back as
        /// CachePath to the export and model-selection calls.
        /// </summary>
        public class ViewBuilding
        {
            public int BuildingID { get; set; }

            public int BaseID { get; set; }

            public string Name { get; set; }

            public string CachePath { get; set; }

            [DataMember(IsRequired = false)]
            public string Tag { get; set; }
        }

        /// <summary>
        /// UploadedDate is nullable here but non-nullable in ViewFragment. FileType starts at 1, so
        /// an unset field holds 0, which matches no named member.
        /// </summary>
        public class ViewBuildingModel
        {
            public int ID { get; set; }

            public int BuildingID { get; set; }

            public string Name { get; set; }

            public string ExternalID { get; set; }

            public bool Surroundings { get; set; }

            [DataMember(IsRequired = false)]
            public string FileName { get; set; }

            [DataMember(IsRequired = false)]
            public DateTime? UploadedDate { get; set; }

            public ViewFragment MainUpload { get; set; }

            [DataMember(IsRequired = false)]
            public FileTypeEnum FileType { get; set; }
        }

        public class ViewCaptureGroup
        {
            public int ID { get; set; }

            public string Name { get; set; }
        }

        /// <summary>
        /// UploadedDate is a non-nullable DateTime, so an unset value is DateTime.MinValue.
        /// </summary>
        public class ViewFragment
        {
            public string FileName { get; set; }

            public string ExternalID { get; set; }

            public string GeometrySelection { get; set; }

            public string BoundingVolume { get; set; }

            public DateTime UploadedDate { get; set; }

            public bool IsMainFile { get; set; }

            public string PackagePath { get; set; }

            public string SheetName { get; set; }

            public string DrawingExternalID { get; set; }
        }

        public class ViewLevel
        {
            public string Name { get; set; }

            public string ExternalID { get; set; }

            public double? Elevation { get; set; }

            public string DefaultDrawingName { get; set; }

            public string DefaultDrawingExternalID { get; set; }

            public LevelUserTypeEnum UserType { get; set; }
        }

        public class ViewRoom
        {
            public string Name { get; set; }

            public string UniqueID { get; set; }
        }

        /// <summary>
        /// Applications lists enum values per site; ProxyUrl may be absent from the data.
        /// </summary>
        public class ViewSite
        {
            public int ID { get; set; }

            public string Name { get; set; }

            public List<ViewSiteApplicationTypeEnum> Applications { get; set; }

            public int AdminSiteRightsID { get; set; }

            [DataMember(IsRequired = false)]
            public string ProxyUrl { get; set; }
        }

        /// <summary>
        /// Values count from 0, so InvalidValue is both 0 and the default of any unset Status
        /// field; the last member, Ready, is 7.
        /// </summary>
        public enum BuildingStatusEnum
        {
            InvalidValue,
            Empty,
            ProcessingModels,
            ProcessingPreview,
            AwaitingAcceptance,
            ProcessingFull,
            Failed,
            Ready
        }

        /// <summary>
        /// Numbering starts at 1, so the four members are 1 to 4 and default(0) names none of them.
        /// The value given to the constructor is the one CreateRequest sends.
        /// </summary>
        public enum CADServiceCommandsCADProgramEnum
        {
            Revit = 1,
            ArchiCAD,
            Navisworks,
            Tekla
        }

        /// <summary>
        /// Invalid is 0 and therefore the default when a capture type is not set.
        /// </summary>
        public enum CaptureElementTypeEnum
        {
            Invalid,
            Pointcloud,
            Image360,
            Image2D
        }

        /// <summary>
        /// Explicit values leave gaps: 0 to 5, then 20, 21 and 30. Casting an int such as 6 into
        /// this enum yields an unnamed value without error.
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
            Sheet = 30
        }

        /// <summary>
        /// Counts up from 1, so the eleven members run 1 to 11; the eighth member, for example, is
        /// 8.
        /// </summary>
        public enum FileTypeEnum
        {
            Revit = 1,
            DWG,
            Image,
            IFC,
            Paper,
            ArchiCAD,
            Navisworks,
            Tekla,
            PropertyAddon,
            LandXML,
            CalbedexBIM
        }

        /// <summary>
        /// Members run 0 to 7, and Invalid, at 0, is the default for LevelInfo and ViewLevel.
        /// </summary>
        public enum LevelUserTypeEnum
        {
            Invalid,
            Unknown,
            Normal,
            InsertedStorey,
            TopStorey,
            Mezzanin,
            CrawlSpace,
            Parterre
        }

        /// <summary>
        /// Unknown is 0 and so is the value of any element left unset.
        /// </summary>
        public enum ViewSiteApplicationTypeEnum
        {
            Unknown,
            CalbedexQA,
            CalbedexBV,
            CalbedexFM,
            CalbedexBP,
            CalbedexFreeBIM
        }
    }
}

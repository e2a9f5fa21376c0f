/*
 * Wraps a remote CAD service as a typed client: each public method names one command, fills it
 * with its arguments and sends it as XML through the inherited SendCommandXml. Every command is
 * started by NewCommand, which stamps it with the version and adds the auth string and program
 * value given to the constructor, so those two ride along on every call without the caller passing
 * them again. Methods with a result read the "Value" inside the "Response" element of the reply
 * through the inherited serializer and cast it to the declared type. Void methods discard the
 * reply. The nested enums and property-only classes are the shapes those arguments and results
 * take.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Linq;
using CalbedexShared.RPC;

namespace Calbedex.Plugins.Core.Client.Bim.GeneratedClients
{
    internal class CADClient : BaseClient
    {
        /// <summary>
        /// Sent as the "auth" argument on every command built by NewCommand; set once in the
        /// constructor and not changed afterwards in this class.
        /// </summary>
        protected string _auth;
        /// <summary>
        /// Sent as the "program" argument on every command, using AddArgument rather than
        /// AddArgumentSimple because it is an enum.
        /// </summary>
        protected CADServiceCommandsCADProgramEnum _program;
        /// <summary>
        /// Passed to each CommandBuilder as its version; protected, so a subclass can raise it
        /// before commands are built, and every later command then carries the new value.
        /// </summary>
        protected int _version = 1;

        /// <summary>
        /// Only stores the two per-client values; the URL and optional prefix go to the base
        /// unchanged, together with a fixed false.
        /// </summary>
        public CADClient(string auth, CADServiceCommandsCADProgramEnum program, string serviceUrl, string commandPrefix = null) : base(serviceUrl, commandPrefix, false)
        {
            _auth = auth; _program = program;
        }
        /// <summary>
        /// Common start for every command: a builder for the given name and _version with auth and
        /// program already added. Callers chain their own arguments onto the returned builder, so
        /// those always follow these two.
        /// </summary>
        protected CommandBuilder NewCommand(string name)
        {
            var result = new CommandBuilder(name, _version);
            result.AddArgumentSimple("auth", _auth);
            result.AddArgument("program", _program);
            return result;
        }

        /// <summary>
        /// The numbers are set explicitly. Because 0 is InvalidValue, a status field that is never
        /// assigned reads as InvalidValue, not as Empty.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Has no member for 0, so default(CADServiceCommandsCADProgramEnum) is an unnamed value. A
        /// client meant for a real program needs one of the four listed values passed in.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public enum CADServiceCommandsCADProgramEnum
        {
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4,
        }

        /// <summary>
        /// Invalid = 0 makes an unset element type read as Invalid.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public enum CaptureElementTypeEnum
        {
            Invalid = 0,
            Pointcloud = 1,
            Image360 = 2,
            Image2D = 3,
        }

        /// <summary>
        /// The numbers jump from 5 to 20 and from 21 to 30, so a new member must pick an unused
        /// number rather than the next integer. Drawing is 0 and is therefore the value of any
        /// unassigned Type.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Starts at 1 with no 0 member. A ViewBuildingModel whose FileType was never set holds 0,
        /// which matches none of these names.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Invalid is 0, so a LevelInfo or ViewLevel built without a UserType reads as Invalid.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Unknown is 0 and is the value an unset entry would have. ViewSite carries a list of
        /// these values.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Holds six extents, a minimum and a maximum for each of the three axes.
        /// CaptureElementUpload sends it whole as the "aabb" argument; nothing here checks that
        /// each minimum is not above its maximum.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// Result of ValidateBuildingModelSelection. ShowMsgBox, DisplayMessage and Title travel
        /// together with the model id.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class BuildingModelSelection
        {
            public string BuildingModelExternalId { get; set; }

            public bool ShowMsgBox { get; set; }

            public string DisplayMessage { get; set; }

            public string Title { get; set; }

        }

        /// <summary>
        /// Result of GetBuildingStatus; Status uses BuildingStatusEnum, whose unset value is
        /// InvalidValue.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class BuildingStatus
        {
            public string Name { get; set; }

            public BuildingStatusEnum Status { get; set; }

            public string StatusDetail { get; set; }

            public int SiteRightsID { get; set; }

        }

        /// <summary>
        /// Result of GetDrawingExportSettings, combining a model, sheet and view fragment lists,
        /// and an optional room list.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class DrawingExportSettings
        {
            public ViewBuildingModel BuildingModel { get; set; }

            public List<ViewFragment> Sheets { get; set; }

            public List<ViewFragment> Views { get; set; }

            [DataMember(IsRequired = false)]
            public List<ViewRoom> Rooms { get; set; }

        }

        /// <summary>
        /// Carried inside FragmentInfo.Drawing. Scale and OriginalElevation are nullable, so "not
        /// given" stays distinct from 0.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class DrawingInfo
        {
            public string ExternalID { get; set; }

            [DataMember(IsRequired = false)]
            public double? Scale { get; set; }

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

        }

        /// <summary>
        /// Plain three-double value used for the Origin, UVec and VVec of DrawingInfo.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class DrawingInfoVec3
        {
            public double X { get; set; }

            public double Y { get; set; }

            public double Z { get; set; }

        }

        /// <summary>
        /// Result of GetModelFromDrawing: the model plus a fragment id, looked up from a site id
        /// and a drawing external id.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class DrawingModelData
        {
            public ViewBuildingModel BuildingModel { get; set; }

            public string FragmentExternalID { get; set; }

        }

        /// <summary>
        /// Result of GetExportSettings. The Selected* ids are plain ints, so an absent id reads as
        /// 0, not null.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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
        /// One entry in the fragments list sent by Upload. It has both a raw FileData byte array
        /// and a PayloadGuid string, and both polygon counters are plain ints.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class FragmentInfo
        {
            [DataMember(IsRequired = false)]
            public int GrossPolygonCount { get; set; }

            [DataMember(IsRequired = false)]
            public string PayloadGuid { get; set; }

            public string FileID { get; set; }

            public byte[] FileData { get; set; }

            public string GeometrySelection { get; set; }

            public string BoundingVolume { get; set; }

            public int RoomCount { get; set; }

            public int PolygonCount { get; set; }

            public bool IsMainFile { get; set; }

            [DataMember(IsRequired = false)]
            public DrawingInfo Drawing { get; set; }

        }

        /// <summary>
        /// One entry in the levels list sent by Upload. Elevation is a non-nullable double here,
        /// whereas ViewLevel.Elevation is nullable.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class LevelInfo
        {
            [DataMember(IsRequired = false)]
            public string DefaultDrawingExternalID { get; set; }

            [DataMember(IsRequired = false)]
            public LevelUserTypeEnum UserType { get; set; }

            public string ExternalID { get; set; }

            public string Name { get; set; }

            public double Elevation { get; set; }

            public bool Has3D { get; set; }

        }
        /// <summary>
        /// Result of GetLevels: the levels together with elevation-to-external-id pairs.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class LevelMapping
        {
            public List<ViewLevel> Levels { get; set; }

            public List<ResponseLevelsElevationMapping> ElevationMappings { get; set; }

        }

        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ResponseLevelsElevationMapping
        {
            public double Elevation { get; set; }

            public string ExternalID { get; set; }

        }

        /// <summary>
        /// Result of ValidateVersion2, which gives more than the plain bool returned by
        /// ValidateVersion.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ResponseVersionInfo
        {
            public bool VersionValid { get; set; }

            public bool NewVersionAvailable { get; set; }

            public string ExtraInformation { get; set; }

        }



        /// <summary>
        /// Result of GetSiteRestrictions. Each limit comes as a Max/Used pair of ints; this client
        /// only returns them and does no comparison between them.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class SiteRestrictions
        {
            [DataMember(IsRequired = false)]
            public bool LevelsAllowed { get; set; }

            public int MaxBuildingPolygons { get; set; }

            public int UsedBuildingPolygons { get; set; }

            public int MaxDrawings { get; set; }

            public int UsedDrawings { get; set; }

            public bool HasElements { get; set; }

            public bool Surroundings { get; set; }

        }

        /// <summary>
        /// Result of Upload. Drawings pairs each sent ExternalID with a numeric ID.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class UploadResult
        {
            public int BuildingModelBaseID { get; set; }

            public int BuildingModelID { get; set; }

            public List<UploadResultDrawingInfo> Drawings { get; set; }

        }

        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class UploadResultDrawingInfo
        {
            public string ExternalID { get; set; }

            public int ID { get; set; }

        }

        /// <summary>
        /// Element of the list returned by GetSiteBuildings.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ViewBuilding
        {
            [DataMember(IsRequired = false)]
            public string Tag { get; set; }

            public int BuildingID { get; set; }

            public int BaseID { get; set; }

            public string Name { get; set; }

            public string CachePath { get; set; }

        }

        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]

        public class ViewBuildingModel
        {
            [DataMember(IsRequired = false)]
            public string FileName { get; set; }

            [DataMember(IsRequired = false)]
            public DateTime? UploadedDate { get; set; }

            public ViewFragment MainUpload { get; set; }

            public int ID { get; set; }

            public int BuildingID { get; set; }

            public string Name { get; set; }

            public string ExternalID { get; set; }

            public bool Surroundings { get; set; }

            [DataMember(IsRequired = false)]
            public FileTypeEnum FileType { get; set; }
        }

        /// <summary>
        /// Returned by CaptureGroupAdd and, as a list, by CaptureGroupGetForSite.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ViewCaptureGroup
        {
            public int ID { get; set; }

            public string Name { get; set; }

        }

        /// <summary>
        /// Used as MainUpload of a model and in the Sheets and Views lists. UploadedDate is a
        /// non-nullable DateTime, so if it is left unset it holds DateTime.MinValue.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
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

        /// <summary>
        /// Element of LevelMapping.Levels. Elevation is nullable, unlike LevelInfo.Elevation.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ViewLevel
        {
            public string Name { get; set; }

            public string ExternalID { get; set; }

            public double? Elevation { get; set; }

            public string DefaultDrawingName { get; set; }

            public string DefaultDrawingExternalID { get; set; }

            public LevelUserTypeEnum UserType { get; set; }

        }

        /// <summary>
        /// Element of the optional Rooms list in DrawingExportSettings.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ViewRoom
        {
            public string Name { get; set; }

            public string UniqueID { get; set; }

        }

        /// <summary>
        /// Element of the list returned by GetUserSites.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true, Feature = "renaming")]
        public class ViewSite
        {
            [DataMember(IsRequired = false)]
            public string ProxyUrl { get; set; }

            public int ID { get; set; }

            public string Name { get; set; }

            public List<ViewSiteApplicationTypeEnum> Applications { get; set; }

            public int AdminSiteRightsID { get; set; }

        }


        /// <summary>
        /// Void call: strings and ints go in through AddArgumentSimple, while the enum, DateTime
        /// and AABB object go through AddArgument. The reply is not read.
        /// </summary>
        public void CaptureElementUpload(string payloadGuid, int groupID, string dataDescriptor, CaptureElementTypeEnum fileType, DateTime recordingTime, AppAABB aabb )
        {
            SendCommandXml(NewCommand("CaptureElementUpload").AddArgumentSimple("payloadGuid", payloadGuid).AddArgumentSimple("groupID", groupID).AddArgumentSimple("dataDescriptor", dataDescriptor).AddArgument("fileType", fileType).AddArgument("recordingTime", recordingTime).AddArgument("aabb", aabb));
        }

        /// <summary>
        /// Sends the site id and group name, then reads the created group back from Response/Value.
        /// </summary>
        public ViewCaptureGroup CaptureGroupAdd(int siteId, string name )
        {
            var response = SendCommandXml(NewCommand("CaptureGroupAdd").AddArgumentSimple("siteId", siteId).AddArgumentSimple("name", name));
            return (ViewCaptureGroup)serializer.GetValue(typeof(ViewCaptureGroup), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Reads a List&lt;ViewCaptureGroup&gt; from Response/Value; the cast requires the
        /// serializer to produce exactly that list type.
        /// </summary>
        public List<ViewCaptureGroup> CaptureGroupGetForSite(int siteId )
        {
            var response = SendCommandXml(NewCommand("CaptureGroupGetForSite").AddArgumentSimple("siteId", siteId));
            return (List<ViewCaptureGroup>)serializer.GetValue(typeof(List<ViewCaptureGroup>), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Asks for a number of upload slots for a site and returns the strings read from
        /// Response/Value.
        /// </summary>
        public List<string> CreateUploadSlots(int slots, int siteID )
        {
            var response = SendCommandXml(NewCommand("CreateUploadSlots").AddArgumentSimple("slots", slots).AddArgumentSimple("siteID", siteID));
            return (List<string>)serializer.GetValue(typeof(List<string>), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// One command per building id, returning the list of its models.
        /// </summary>
        public List<ViewBuildingModel> GetBuildingModels(int buildingId )
        {
            var response = SendCommandXml(NewCommand("GetBuildingModels").AddArgumentSimple("buildingId", buildingId));
            return (List<ViewBuildingModel>)serializer.GetValue(typeof(List<ViewBuildingModel>), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Reads a single BuildingStatus for the given building id.
        /// </summary>
        public BuildingStatus GetBuildingStatus(int buildingId )
        {
            var response = SendCommandXml(NewCommand("GetBuildingStatus").AddArgumentSimple("buildingId", buildingId));
            return (BuildingStatus)serializer.GetValue(typeof(BuildingStatus), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// buildingModelId is nullable, so it goes through AddArgument, while the int buildingId
        /// uses AddArgumentSimple.
        /// </summary>
        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? buildingModelId )
        {
            var response = SendCommandXml(NewCommand("GetDrawingExportSettings").AddArgumentSimple("buildingId", buildingId).AddArgument("buildingModelId", buildingModelId));
            return (DrawingExportSettings)serializer.GetValue(typeof(DrawingExportSettings), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Unlike GetLevels and GetSiteRestrictions, buildingModelId here is a plain int sent
        /// through AddArgumentSimple, so there is no way to pass "no model".
        /// </summary>
        public ExportSettings GetExportSettings(int siteId, string documentEpisodeID, string filename, int buildingModelId )
        {
            var response = SendCommandXml(NewCommand("GetExportSettings").AddArgumentSimple("siteId", siteId).AddArgumentSimple("documentEpisodeID", documentEpisodeID).AddArgumentSimple("filename", filename).AddArgumentSimple("buildingModelId", buildingModelId));
            return (ExportSettings)serializer.GetValue(typeof(ExportSettings), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Same argument pattern as GetDrawingExportSettings: a required building id and an
        /// optional model id.
        /// </summary>
        public LevelMapping GetLevels(int buildingId, int? buildingModelId )
        {
            var response = SendCommandXml(NewCommand("GetLevels").AddArgumentSimple("buildingId", buildingId).AddArgument("buildingModelId", buildingModelId));
            return (LevelMapping)serializer.GetValue(typeof(LevelMapping), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Looks up a model from a site id and a drawing external id string.
        /// </summary>
        public DrawingModelData GetModelFromDrawing(int siteId, string drawingExternalId )
        {
            var response = SendCommandXml(NewCommand("GetModelFromDrawing").AddArgumentSimple("siteId", siteId).AddArgumentSimple("drawingExternalId", drawingExternalId));
            return (DrawingModelData)serializer.GetValue(typeof(DrawingModelData), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        public List<ViewBuilding> GetSiteBuildings(int siteId )
        {
            var response = SendCommandXml(NewCommand("GetSiteBuildings").AddArgumentSimple("siteId", siteId));
            return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// The argument name is spelled "buildingmodelid", all lower case. Argument names are sent
        /// exactly as written, so changing the spelling changes what the command carries.
        /// </summary>
        public SiteRestrictions GetSiteRestrictions(int buildingId, int? buildingmodelid )
        {
            var response = SendCommandXml(NewCommand("GetSiteRestrictions").AddArgumentSimple("buildingId", buildingId).AddArgument("buildingmodelid", buildingmodelid));
            return (SiteRestrictions)serializer.GetValue(typeof(SiteRestrictions), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Takes no arguments of its own; auth and program from NewCommand are the only inputs.
        /// </summary>
        public List<ViewSite> GetUserSites()
        {
            var response = SendCommandXml(NewCommand("GetUserSites"));
            return (List<ViewSite>)serializer.GetValue(typeof(List<ViewSite>), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Void: sends the message text and ignores the reply.
        /// </summary>
        public void LogError(string msg )
        {
            SendCommandXml(NewCommand("LogError").AddArgumentSimple("msg", msg));
        }

        /// <summary>
        /// The json string is passed through AddArgumentSimple as-is; it is not parsed or checked
        /// here.
        /// </summary>
        public void LogTelemetry(string json )
        {
            SendCommandXml(NewCommand("LogTelemetry").AddArgumentSimple("json", json));
        }

        /// <summary>
        /// Builds the largest command here. The three lists and the nullable model id go through
        /// AddArgument, and the scalars and strings through AddArgumentSimple, in the order
        /// written. A null buildingModelID is passed on as null.
        /// </summary>
        public UploadResult Upload(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> deletedFragments, int buildingID, int? buildingModelID, bool surroundings, string modelName, string originalFileName, string externalID, string proxyUrl )
        {
            var response = SendCommandXml(NewCommand("Upload").AddArgument("levels", levels).AddArgument("fragments", fragments).AddArgument("deletedFragments", deletedFragments).AddArgumentSimple("buildingID", buildingID).AddArgument("buildingModelID", buildingModelID).AddArgumentSimple("surroundings", surroundings).AddArgumentSimple("modelName", modelName).AddArgumentSimple("originalFileName", originalFileName).AddArgumentSimple("externalID", externalID).AddArgumentSimple("proxyUrl", proxyUrl));
            return (UploadResult)serializer.GetValue(typeof(UploadResult), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Sends the site, building, optional model, a file id and the file name, then returns the
        /// selection verdict read from Response/Value.
        /// </summary>
        public BuildingModelSelection ValidateBuildingModelSelection(int siteId, int buildingId, int? buildingModelId, string revitFileId, string filename )
        {
            var response = SendCommandXml(NewCommand("ValidateBuildingModelSelection").AddArgumentSimple("siteId", siteId).AddArgumentSimple("buildingId", buildingId).AddArgument("buildingModelId", buildingModelId).AddArgumentSimple("revitFileId", revitFileId).AddArgumentSimple("filename", filename));
            return (BuildingModelSelection)serializer.GetValue(typeof(BuildingModelSelection), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Sends only the NewCommand defaults and discards the reply; its effect for the caller
        /// comes from whatever SendCommandXml does with the reply.
        /// </summary>
        public void ValidateUser()
        {
            SendCommandXml(NewCommand("ValidateUser"));
        }

        /// <summary>
        /// The result is unboxed to bool; if GetValue returned null, the cast would throw rather
        /// than yield false. The argument name is "clientversion", all lower case.
        /// </summary>
        public bool ValidateVersion(string clientversion )
        {
            var response = SendCommandXml(NewCommand("ValidateVersion").AddArgumentSimple("clientversion", clientversion));
            return (bool)serializer.GetValue(typeof(bool), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }

        /// <summary>
        /// Same request as ValidateVersion, with the argument named "clientVersion" in camel case,
        /// but returns a ResponseVersionInfo object.
        /// </summary>
        public ResponseVersionInfo ValidateVersion2(string clientVersion )
        {
            var response = SendCommandXml(NewCommand("ValidateVersion2").AddArgumentSimple("clientVersion", clientVersion));
            return (ResponseVersionInfo)serializer.GetValue(typeof(ResponseVersionInfo), "Value", Calbedex.Shared.Xml.Serializer.GetDBNull(), response, "Response");
        }
    }
}

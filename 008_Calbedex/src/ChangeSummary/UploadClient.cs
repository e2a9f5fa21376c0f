/*
 * Declares the data shapes exchanged with a remote XML service, plus one method per service call
 * that sends those shapes or reads them back. Every call starts in CreateRequest, which puts the
 * auth token and CAD program given to the constructor onto a RequestDescriptor tagged with
 * apiVersion. Each method then chains its own parameters onto that request and runs it through
 * ExecuteRequest from the base class. Methods with a result pass the returned XElement to
 * Deserializer.ReadValue using the same fixed key arguments and cast the value to the declared
 * type. The only shared state is three fields set at construction, and the calls need no
 * particular order.
 */
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace ChangeSummary
{
    /// <summary>
    /// Methods here do not catch or inspect exceptions, so any failure raised by ExecuteRequest or
    /// ReadValue reaches the caller unchanged.
    /// </summary>
    internal class UploadClient : RemoteXmlClient
    {

        /// <summary>
        /// Numbering starts at 1, so default(FileTypeEnum) is 0, which matches no named member; an
        /// unset FileType property holds that unnamed value.
        /// </summary>
        public enum FileTypeEnum
        {
            Revit = 1,
            DWG = 2,
            Image = 3,
            IFC = 4,
            Paper = 5,
            /// <summary>
            /// ArchiCAD is 6 here but 2 in CADServiceCommandsCADProgramEnum, so converting between
            /// the two enums through their integer values would give the wrong program.
            /// </summary>
            ArchiCAD = 6,
            Navisworks = 7,
            Tekla = 8,
            PropertyAddon = 9,
            LandXML = 10,
            CalbedexBIM = 11,
        }

        /// <summary>
        /// Invalid = 0 is the default, so an unset UserType reads as Invalid rather than Unknown.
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
        /// Values have gaps (5 to 20, 21 to 30), so code must not assume consecutive numbers, for
        /// example when looping from the lowest to the highest value.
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
        /// Numbering starts at 1, so an uninitialized cadProgram holds 0 and matches no named
        /// program.
        /// </summary>
        public enum CADServiceCommandsCADProgramEnum
        {
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4,
        }

        /// <summary>
        /// Invalid = 0 is the default value of a fresh field of this type.
        /// </summary>
        public enum CaptureElementTypeEnum
        {
            Invalid = 0,
            Pointcloud = 1,
            Image360 = 2,
            Image2D = 3,
        }

        /// <summary>
        /// Unknown = 0 is what a default-initialized value of this type reads as.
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
        /// InvalidValue = 0 is the default, so a BuildingStatus whose Status was never set reports
        /// InvalidValue rather than Empty.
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
        /// Result type returned by GetVersionInfo.
        /// </summary>
        public class ResponseVersionInfo
        {
            public bool VersionValid { get; set; }
            public bool NewVersionAvailable { get; set; }
            public string ExtraInformation { get; set; }
        }

        /// <summary>
        /// Element type of the list returned by GetSites; Applications may hold several application
        /// types for one site.
        /// </summary>
        public class ViewSite
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public List<ViewSiteApplicationTypeEnum> Applications { get; set; }
            public int AdminSiteRightsID { get; set; }
            /// <summary>
            /// ProxyUrl is the only property of this class marked DataMember(IsRequired = false).
            /// </summary>
            [DataMember(IsRequired = false)]
            public string ProxyUrl { get; set; }
        }

        /// <summary>
        /// Element type of GetBuildingModels and also nested in DrawingExportSettings and
        /// DrawingModelData; MainUpload nests a ViewFragment.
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

            /// <summary>
            /// UploadedDate is nullable here, while ViewFragment.UploadedDate is a plain DateTime
            /// that defaults to DateTime.MinValue when unset.
            /// </summary>
            [DataMember(IsRequired = false)]
            public DateTime? UploadedDate { get; set; }

            public ViewFragment MainUpload { get; set; }

            /// <summary>
            /// FileType is a non-nullable enum, so when it is unset it holds 0, which is not a
            /// named FileTypeEnum member.
            /// </summary>
            [DataMember(IsRequired = false)]
            public FileTypeEnum FileType { get; set; }
        }

        /// <summary>
        /// Shared by ViewBuildingModel.MainUpload and by the Sheets and Views lists of
        /// DrawingExportSettings.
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

        /// <summary>
        /// Level shape read back through LevelMapping; LevelInfo is the shape sent up by
        /// UploadFragments.
        /// </summary>
        public class ViewLevel
        {
            public string Name { get; set; }
            public string ExternalID { get; set; }
            /// <summary>
            /// Elevation is nullable here but a plain double in LevelInfo, so copying a ViewLevel
            /// into a LevelInfo needs a choice for null, and 0 is not a neutral value for a height.
            /// </summary>
            public double? Elevation { get; set; }
            public string DefaultDrawingName { get; set; }
            public string DefaultDrawingExternalID { get; set; }
            public LevelUserTypeEnum UserType { get; set; }
        }

        /// <summary>
        /// Result of GetDrawingExportSettings; Rooms is marked DataMember(IsRequired = false),
        /// while the other three properties are not marked.
        /// </summary>
        public class DrawingExportSettings
        {
            public ViewBuildingModel BuildingModel { get; set; }
            public List<ViewFragment> Sheets { get; set; }
            public List<ViewFragment> Views { get; set; }

            [DataMember(IsRequired = false)]
            public List<ViewRoom> Rooms { get; set; }
        }

        /// <summary>
        /// Result of GetExportSettings. The Selected* values and ModelConflictMessage come only
        /// from the response.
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

        public class ViewRoom
        {
            public string Name { get; set; }
            public string UniqueID { get; set; }
        }

        public class ViewBuilding
        {
            public int BuildingID { get; set; }
            public int BaseID { get; set; }
            public string Name { get; set; }
            public string CachePath { get; set; }

            [DataMember(IsRequired = false)]
            public string Tag { get; set; }
        }

        public class ViewCaptureGroup
        {
            public int ID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Sent as the levels list of UploadFragments. DefaultDrawingExternalID and UserType are
        /// marked DataMember(IsRequired = false).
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
        /// Sent as the fragments list of UploadFragments; FileData carries the file content inside
        /// the request itself.
        /// </summary>
        public class FragmentInfo
        {
            public string FileID { get; set; }

            /// <summary>
            /// File data in bytes format.
            /// </summary>
            public byte[] FileData { get; set; }

            public string GeometrySelection { get; set; }

            public string BoundingVolume { get; set; }

            public int RoomCount { get; set; }

            public int PolygonCount { get; set; }

            public bool IsMainFile { get; set; }

            /// <summary>
            /// GrossPolygonCount and PayloadGuid are marked DataMember(IsRequired = false), unlike
            /// the counts and flags above them.
            /// </summary>
            [DataMember(IsRequired = false)]
            public int GrossPolygonCount { get; set; }

            [DataMember(IsRequired = false)]
            public string PayloadGuid { get; set; }

            /// <summary>
            /// Information about the Drawing entity.
            /// </summary>
            [DataMember(IsRequired = false)]
            public DrawingInfo Drawing { get; set; }
        }

        /// <summary>
        /// Result of GetLevelMapping, pairing the level list with a separate list of
        /// elevation-to-ExternalID entries.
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
        /// Result of UploadFragments; Drawings pairs each drawing ExternalID with the numeric ID
        /// returned for it.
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
        /// Drawing description attached to FragmentInfo.Drawing; Origin, UVec and VVec use
        /// DrawingInfoVec3.
        /// </summary>
        public class DrawingInfo
        {
            public string ExternalID { get; set; }
            public string LevelExternalID { get; set; }
            public string Name { get; set; }
            public string DrawingNumber { get; set; }
            public bool Mapped { get; set; }

            /// <summary>
            /// OriginalElevation and Scale are nullable, so null stays distinct from 0, while Type
            /// defaults to Drawing (0) when unset.
            /// </summary>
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
        /// Plain three-component vector with no normalization or validation.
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
        /// Result of GetSiteRestrictions, holding limit and usage counts side by side. This class
        /// does not compare the Used values with the Max values.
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

        public class BuildingModelSelection
        {
            public string BuildingModelExternalId { get; set; }
            public bool ShowMsgBox { get; set; }
            public string DisplayMessage { get; set; }
            public string Title { get; set; }
        }

        /// <summary>
        /// Bounding box sent by UploadCapture. The properties only wrap private fields, and nothing
        /// checks that each Min is at most its Max. A new instance has all six values at 0.
        /// </summary>
        public class AppAABB
        {
            private double _XMin;
            private double _XMax;
            private double _YMin;
            private double _YMax;
            private double _ZMin;
            private double _ZMax;

            public double XMin { get { return _XMin; } set { _XMin = value; } }
            public double XMax { get { return _XMax; } set { _XMax = value; } }
            public double YMin { get { return _YMin; } set { _YMin = value; } }
            public double YMax { get { return _YMax; } set { _YMax = value; } }
            public double ZMin { get { return _ZMin; } set { _ZMin = value; } }
            public double ZMax { get { return _ZMax; } set { _ZMax = value; } }
        }

        /// <summary>
        /// Result of GetBuildingStatus.
        /// </summary>
        public class BuildingStatus
        {
            public string Name { get; set; }
            public BuildingStatusEnum Status { get; set; }
            public string StatusDetail { get; set; }
            public int SiteRightsID { get; set; }
        }

        /// <summary>
        /// authToken and cadProgram are set only in the constructor and are added to every request
        /// by CreateRequest.
        /// </summary>
        protected string authToken;
        protected CADServiceCommandsCADProgramEnum cadProgram;
        /// <summary>
        /// Passed into every RequestDescriptor. It is protected and not readonly, so a derived type
        /// may change it, and that changes all later requests.
        /// </summary>
        protected int apiVersion = 1;

        /// <summary>
        /// Passes url, id (null when omitted) and the constant false to RemoteXmlClient, then
        /// stores the token and program used by every call.
        /// </summary>
        public UploadClient(string authToken, CADServiceCommandsCADProgramEnum cadProgram, string url, string id = null)
            : base(url, id, false)
        {
            this.authToken = authToken;
            this.cadProgram = cadProgram;
        }

        /// <summary>
        /// Every public call starts here, so the token and program attributes are always added
        /// before the method's own parameters. Removing this step would send requests without them.
        /// </summary>
        protected RequestDescriptor CreateRequest(string path)
        {
            var request = new RequestDescriptor(path, this.apiVersion);
            // AddAttribute and AddSerialized return the request, which lets this chain and the
            // callers' chains continue on the same descriptor.
            request
                .AddAttribute(StringTable.Get(2140961491), this.authToken)
                .AddSerialized(StringTable.Get(2140961480), this.cadProgram);
            return request;
        }

        /// <summary>
        /// Sends a capture's identifiers, type, date and bounds, and ignores the response. The
        /// enum, DateTime and AppAABB values go through AddSerialized, and the strings and int go
        /// through AddAttribute.
        /// </summary>
        public void UploadCapture(string captureGuid, int captureGroupId, string name, CaptureElementTypeEnum elementType, DateTime captureDate, AppAABB bounds)
        {
            var request = CreateRequest(StringTable.Get(2140961530));
            ExecuteRequest(request
                .AddAttribute(StringTable.Get(2140961511), captureGuid)
                .AddAttribute(StringTable.Get(2140961429), captureGroupId)
                .AddAttribute(StringTable.Get(2140961415), name)
                .AddSerialized(StringTable.Get(2140961450), elementType)
                .AddSerialized(StringTable.Get(2140961627), captureDate)
                .AddSerialized(StringTable.Get(2140961615), bounds)
            );
        }

        /// <summary>
        /// Looks a capture group up by site and name. Because the cast is to a reference type, a
        /// null from ReadValue is returned as null rather than throwing.
        /// </summary>
        public ViewCaptureGroup GetCaptureGroup(int siteId, string name)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961604))
                .AddAttribute(StringTable.Get(2140961646), siteId)
                .AddAttribute(StringTable.Get(2140961561), name));
            // Every reader here passes the same key arguments, the GetDbNull value and a null
            // final argument. Only the target type and the cast change from method to method.
            return (ViewCaptureGroup)Deserializer.ReadValue(typeof(ViewCaptureGroup), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Same request shape as GetCaptureGroup without the name, read back as a list.
        /// </summary>
        public List<ViewCaptureGroup> GetCaptureGroups(int siteId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961587))
                .AddAttribute(StringTable.Get(2140961646), siteId));
            return (List<ViewCaptureGroup>)Deserializer.ReadValue(typeof(List<ViewCaptureGroup>), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// fragmentType is sent as a raw int, not as an enum from this class.
        /// </summary>
        public List<string> GetFragmentIds(int buildingModelId, int fragmentType)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961758))
                .AddAttribute(StringTable.Get(2140961734), buildingModelId)
                .AddAttribute(StringTable.Get(2140961778), fragmentType));
            return (List<string>)Deserializer.ReadValue(typeof(List<string>), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Sends buildingId under the same key used by GetBuildingStatus, GetDrawingExportSettings
        /// and the other building-scoped calls.
        /// </summary>
        public List<ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961773))
                .AddAttribute(StringTable.Get(2140961685), buildingId));
            return (List<ViewBuildingModel>)Deserializer.ReadValue(typeof(List<ViewBuildingModel>), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961668))
                .AddAttribute(StringTable.Get(2140961685), buildingId));
            return (BuildingStatus)Deserializer.ReadValue(typeof(BuildingStatus), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// modelId is nullable and goes through AddSerialized, so a null model can be sent. Plain
        /// ints in this class go through AddAttribute.
        /// </summary>
        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? modelId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961708))
                .AddAttribute(StringTable.Get(2140961685), buildingId)
                .AddSerialized(StringTable.Get(2140960845), modelId));
            return (DrawingExportSettings)Deserializer.ReadValue(typeof(DrawingExportSettings), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// modelId is a plain int here and uses AddAttribute, while the same key carries a nullable
        /// value through AddSerialized in GetDrawingExportSettings, GetLevelMapping and
        /// GetBuildingModelSelection.
        /// </summary>
        public ExportSettings GetExportSettings(int siteId, string buildingName, string modelName, int modelId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140960887))
                .AddAttribute(StringTable.Get(2140961646), siteId)
                .AddAttribute(StringTable.Get(2140960799), buildingName)
                .AddAttribute(StringTable.Get(2140961366), modelName)
                .AddAttribute(StringTable.Get(2140960845), modelId));
            return (ExportSettings)Deserializer.ReadValue(typeof(ExportSettings), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Same parameters and request shape as GetDrawingExportSettings, read back as a
        /// LevelMapping.
        /// </summary>
        public LevelMapping GetLevelMapping(int buildingId, int? modelId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140960775))
                .AddAttribute(StringTable.Get(2140961685), buildingId)
                .AddSerialized(StringTable.Get(2140960845), modelId));
            return (LevelMapping)Deserializer.ReadValue(typeof(LevelMapping), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Finds the model data for a drawing from its external ID within a site.
        /// </summary>
        public DrawingModelData GetDrawingModelData(int siteId, string drawingExternalId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140960823))
                .AddAttribute(StringTable.Get(2140961646), siteId)
                .AddAttribute(StringTable.Get(2140960989), drawingExternalId));
            return (DrawingModelData)Deserializer.ReadValue(typeof(DrawingModelData), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        public List<ViewBuilding> GetBuildings(int siteId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140960965))
                .AddAttribute(StringTable.Get(2140961646), siteId));
            return (List<ViewBuilding>)Deserializer.ReadValue(typeof(List<ViewBuilding>), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// buildingModelId uses a different key from modelId in the other calls, so the two cannot
        /// be swapped when editing these chains.
        /// </summary>
        public SiteRestrictions GetSiteRestrictions(int buildingId, int? buildingModelId)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961006))
                .AddAttribute(StringTable.Get(2140961685), buildingId)
                .AddSerialized(StringTable.Get(2140960916), buildingModelId));
            return (SiteRestrictions)Deserializer.ReadValue(typeof(SiteRestrictions), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// The only reading call whose request carries nothing beyond the token and program.
        /// </summary>
        public List<ViewSite> GetSites()
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140960958)));
            return (List<ViewSite>)Deserializer.ReadValue(typeof(List<ViewSite>), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Fire-and-forget delete; the response is discarded, so the only sign of failure is an
        /// exception from ExecuteRequest.
        /// </summary>
        public void DeleteBuildingModel(string externalId)
        {
            var request = CreateRequest(StringTable.Get(2140960931));
            ExecuteRequest(request
                .AddAttribute(StringTable.Get(2140961116), externalId)
            );
        }

        /// <summary>
        /// Same pattern as DeleteBuildingModel, with its own request path and key.
        /// </summary>
        public void DeleteDrawing(string externalId)
        {
            var request = CreateRequest(StringTable.Get(2140961098));
            ExecuteRequest(request
                .AddAttribute(StringTable.Get(2140961151), externalId)
            );
        }

        /// <summary>
        /// Sends levels, fragments and removed file IDs as serialized lists in one request,
        /// together with the model's identity and naming attributes. buildingId uses a key
        /// different from the one in the read calls. buildingModelId is nullable and serialized, so
        /// null can be sent.
        /// </summary>
        public UploadResult UploadFragments(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> removedFileIds, int buildingId, int? buildingModelId, bool surroundings, string modelName, string externalId, string fileName, string programVersion)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961140))
                .AddSerialized(StringTable.Get(2140961127), levels)
                .AddSerialized(StringTable.Get(2140961042), fragments)
                .AddSerialized(StringTable.Get(2140961026), removedFileIds)
                .AddAttribute(StringTable.Get(2140961067), buildingId)
                .AddSerialized(StringTable.Get(2140961242), buildingModelId)
                .AddAttribute(StringTable.Get(2140961228), surroundings)
                .AddAttribute(StringTable.Get(2140961265), modelName)
                .AddAttribute(StringTable.Get(2140961249), externalId)
                .AddAttribute(StringTable.Get(2140961162), fileName)
                .AddAttribute(StringTable.Get(2140961209), programVersion));
            // The returned IDs link the uploaded drawings to server IDs through
            // UploadResultDrawingInfo.ExternalID.
            return (UploadResult)Deserializer.ReadValue(typeof(UploadResult), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Combines the site, building, optional model, external ID and name in one query. The
        /// reply carries message text and a ShowMsgBox flag, and nothing here acts on them.
        /// </summary>
        public BuildingModelSelection GetBuildingModelSelection(int siteId, int buildingId, int? modelId, string externalId, string modelName)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140961194))
                .AddAttribute(StringTable.Get(2140961646), siteId)
                .AddAttribute(StringTable.Get(2140961685), buildingId)
                .AddSerialized(StringTable.Get(2140960845), modelId)
                .AddAttribute(StringTable.Get(2140962381), externalId)
                .AddAttribute(StringTable.Get(2140961366), modelName));
            return (BuildingModelSelection)Deserializer.ReadValue(typeof(BuildingModelSelection), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// The result is discarded, so a successful return only means ExecuteRequest did not throw.
        /// </summary>
        public void CheckConnection()
        {
            ExecuteRequest(CreateRequest(StringTable.Get(2140962419)));
        }

        /// <summary>
        /// inputJson is sent as one attribute value as given, with no parsing here.
        /// </summary>
        public bool CheckAccess(string inputJson)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140962400)).AddAttribute(StringTable.Get(2140962314), inputJson));
            // Unboxing to bool throws NullReferenceException if ReadValue returns null, and
            // InvalidCastException if it returns a non-bool value.
            return (bool)Deserializer.ReadValue(typeof(bool), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }

        /// <summary>
        /// Same single-JSON-attribute shape as CheckAccess, but with its own path and key, read
        /// back as a ResponseVersionInfo.
        /// </summary>
        public ResponseVersionInfo GetVersionInfo(string inputJson)
        {
            XElement response = ExecuteRequest(CreateRequest(StringTable.Get(2140962366)).AddAttribute(StringTable.Get(2140962343), inputJson));
            return (ResponseVersionInfo)Deserializer.ReadValue(typeof(ResponseVersionInfo), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
        }
    }
}

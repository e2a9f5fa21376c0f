/*
 * Holds the data shapes that SiteDataClient sends with its requests and reads back from replies.
 * They are nested in that partial class, so outside code names them as SiteDataClient members, and
 * they are visible only where the internal SiteDataClient is. None of these types has logic: the
 * enums fix the numeric codes exchanged, and the classes are property bags whose lists and strings
 * stay null until set. Some classes nest others, such as FragmentInfo holding a DrawingInfo and
 * ViewBuildingModel holding a ViewFragment, so one request or reply carries a whole tree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PririLorExport
{
    partial class SiteDataClient
    {

        /// <summary>
        /// Values after InvalidValue number up implicitly: Empty is 1, ProcessingModels 2, and so
        /// on to Ready at 7. Adding a member anywhere but the end therefore shifts every later
        /// code, and a field of this type that is left unset reads as InvalidValue.
        /// </summary>
        public enum BuildingStatusEnum
        {
            InvalidValue = 0,
            Empty,
            ProcessingModels,
            ProcessingPreview,
            AwaitingAcceptance,
            ProcessingFull,
            Failed,
            Ready
        }

        public class BuildingStatus
        {
            public string Name { get; set; }
            public BuildingStatusEnum Status { get; set; }
            public string StatusDetail { get; set; }
            public int SiteRightsID { get; set; }
        }

        /// <summary>
        /// Describes one file piece in the fragments list of UploadFiles. FileData holds the raw
        /// bytes in the object itself, so a large list keeps all of them in memory at once. The
        /// three members marked IsRequired = false may be absent; when unset, GrossPolygonCount
        /// reads 0 and the other two read null.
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
        /// Origin, UVec and VVec are three separate DrawingInfoVec3 objects, and each may be null.
        /// OriginalElevation and Scale are nullable, so a missing value stays distinct from 0.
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
        /// Values are explicit and not contiguous: 0 to 5, then Section 20, Detail 21 and Sheet 30.
        /// A code such as 6 or 22 therefore casts to an unnamed value instead of failing.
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
        /// Reply of GetDrawingExportSettings; Sheets and Views both hold ViewFragment entries, and
        /// Rooms is optional, so any of the three lists may be null when iterated.
        /// </summary>
        public class DrawingExportSettings
        {
            public ViewBuildingModel BuildingModel { get; set; }
            public List<ViewFragment> Sheets { get; set; }
            public List<ViewFragment> Views { get; set; }
            [DataMember(IsRequired = false)]
            public List<ViewRoom> Rooms { get; set; }
        }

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
        /// One level sent in UploadFiles. Elevation is a plain double here, while
        /// ViewLevel.Elevation is nullable, so copying a ViewLevel into a LevelInfo has to decide
        /// what a null becomes.
        /// </summary>
        public class LevelInfo
        {
            public string ExternalID { get; set; }
            public string Name { get; set; }
            public double Elevation { get; set; }
            public bool Has3D { get; set; }
            [DataMember(IsRequired = false)]
            public string DefaultDrawingExternalID { get; set; } = null;
            [DataMember(IsRequired = false)]
            public LevelUserTypeEnum UserType { get; set; } = LevelUserTypeEnum.Unknown;
        }

        /// <summary>
        /// Implicit numbering runs from Invalid 0 and Unknown 1 through Normal 2 to Parterre 7, so
        /// member order is the code exchanged, and new members belong at the end.
        /// </summary>
        public enum LevelUserTypeEnum
        {
            Invalid = 0,
            Unknown,
            Normal,
            InsertedStorey,
            TopStorey,
            Mezzanin,
            CrawlSpace,
            Parterre
        }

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

        public class ResponseVersionInfo
        {
            public bool VersionValid { get; set; }
            public bool NewVersionAvailable { get; set; }
            public string ExtraInformation { get; set; }
        }

        /// <summary>
        /// Reply of GetSiteRestrictions, with limit and used counts side by side; nothing here
        /// compares them, so remaining capacity is their difference, e.g. MaxDrawings 50 and
        /// UsedDrawings 48 leave 2. LevelsAllowed reads false when unset.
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
        /// A building model as listed by GetBuildingModels. UploadedDate is nullable here but not
        /// in ViewFragment, and FileType starts at Tekla, not zero, for objects built with new.
        /// </summary>
        public class ViewBuildingModel
        {
            public int ID { get; set; }
            public int BuildingID { get; set; }
            public string Name { get; set; }
            public string ExternalID { get; set; }
            public bool Surroundings { get; set; }
            [DataMember(IsRequired = false)]
            public string FileName { get; set; } = null;
            [DataMember(IsRequired = false)]
            public DateTime? UploadedDate { get; set; } = null;
            public ViewFragment MainUpload { get; set; }
            [DataMember(IsRequired = false)]
            public FileTypeEnum FileType { get; set; } = FileTypeEnum.Tekla;
        }

        public class ViewCaptureGroup
        {
            public int ID { get; set; }
            public string Name { get; set; }
        }

        public class ViewFragment
        {
            public string FileName { get; set; }
            public string ExternalID { get; set; }
            public string GeometrySelection { get; set; }
            public string BoundingVolume { get; set; }
            /// <summary>
            /// Non-nullable, so an unset value reads as DateTime.MinValue.
            /// </summary>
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
            public LevelUserTypeEnum UserType { get; set; } = LevelUserTypeEnum.Unknown;
        }

        public class ViewRoom
        {
            public string Name { get; set; }
            public string UniqueID { get; set; }
        }

        /// <summary>
        /// Codes run from Unknown 0 to 5; ViewSite.Applications is a list, so one site may carry
        /// several.
        /// </summary>
        public enum ViewSiteApplicationTypeEnum
        {
            Unknown = 0,
            CalbedexQA = 1,
            CalbedexBV = 2,
            CalbedexFM = 3,
            CalbedexBP = 4,
            CalbedexFreeBIM = 5
        }

        public class ViewSite
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public List<ViewSiteApplicationTypeEnum> Applications { get; set; }
            public int AdminSiteRightsID { get; set; }
            [DataMember(IsRequired = false)]
            public string ProxyUrl { get; set; } = null;
        }

        /// <summary>
        /// Starts at 1, so default(FileTypeEnum) is 0 and unnamed. Shared names do not share
        /// numbers with CADServiceCommandsCADProgramEnum: Revit is 1 in both, but ArchiCAD is 2
        /// there and 6 here, so casting ArchiCAD across gives DWG.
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
            CalbedexBIM = 11
        }

        /// <summary>
        /// Axis-aligned box as six doubles sent with AddCapture; nothing here checks that each
        /// minimum is below its maximum.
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

        public class BuildingModelSelection
        {
            public string BuildingModelExternalId { get; set; }
            public bool ShowMsgBox { get; set; }
            public string DisplayMessage { get; set; }
            public string Title { get; set; }
        }
    }
}

/*
 * Wraps a remote command service in a typed client for CAD plugins. Each public method turns its
 * parameters into a named command, sends it, and reads the reply back into one of the nested data
 * classes or into a list of them. NewCommand starts every command with the command name, _version,
 * and the auth string and CAD program stored by the constructor, so callers never pass those
 * again. Methods come in pairs that build the same command and differ only in calling
 * SendCommandXml or awaiting SendCommandXmlAsync. Commands without a response send and drop the
 * reply.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reflection;
using Calbedex.Shared.Xml;

namespace Calbedex.Plugins.Core.Client.Bim.GeneratedClients
{
	/// <summary>
	/// Derives from BaseClient, which supplies SendCommandXml, SendCommandXmlAsync and the
	/// serializer field that every method below uses to send commands and decode replies.
	/// </summary>
	internal class CadPluginsClient : CalbedexShared.RPC.BaseClient
	{
        /// <summary>
        /// An entry in the ResolvableConflicts or UnresolvableConflicts list of
        /// ModelAllocationResult, pairing an external id with the model id held in
        /// ConflictingModelId.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class AllocationConflict
        {
            /// <summary>
            /// SuccessfulAllocation names its id ModelId instead, so code that walks both kinds of
            /// list must read different field names.
            /// </summary>
            public int ConflictingModelId;
            public string ExternalId;
        }

        /// <summary>
        /// An axis-aligned box given as a minimum and maximum per axis, sent as the aabb argument
        /// of CaptureElementUpload; nothing in this class checks that each minimum is at most its
        /// maximum.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class AppAABB
        {
            public double XMin;
            public double XMax;
            public double YMin;
            public double YMax;
            public double ZMin;
            public double ZMax;
        }

        /// <summary>
        /// Values listed in ViewSite.Applications. Every member has an explicit number, so
        /// reordering members does not change what they map to, and PureBIM sits well apart from
        /// the contiguous run 0 to 5.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public enum ApplicationTypeEnum
		{
			Unknown = 0,
			CalbedexQA = 1,
			CalbedexBV = 2,
			CalbedexFM = 3,
			CalbedexBP = 4,
			CalbedexFreeBIM = 5,
			PureBIM = 666,
		}

        /// <summary>
        /// Item type of BoundingVolumesGetForBuilding. BuildingModelId is a long here, while
        /// PluginUploadResult and ViewBuildingModel hold model ids as int, so passing a value read
        /// here to an int parameter needs a conversion.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class BoundingVolumeForModel
        {
            public long BuildingModelId;
            /// <summary>
            /// Held as a string, the same type as UploadInfo.BoundingVolume and
            /// ViewBuildingModel.BoundingVolume; nothing in this class parses it.
            /// </summary>
            public string BoundingVolume;
        }

        /// <summary>
        /// Read through BuildingStatus.Status. InvalidValue is 0, so a Status that is never filled
        /// in reads as InvalidValue, not as Empty.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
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
        /// Argument of Upload2d, combining the shared UploadInfo with drawing metadata and
        /// placement vectors. Origin, UVec and VVec are class references and stay null unless set.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class BuildingModel2dUpload
        {
            public UploadInfo UploadInfo;
            public DrawingTypeEnum Type;
            public string DrawingName;
            public string DrawingNumber;
            public string DrawingExternalId;
            public string LevelExternalId;
            public string Discipline;
            public string SubDiscipline;
            public bool Mapped;
            public BuildingModel2dUploadVec3 Origin;
            public BuildingModel2dUploadVec3 UVec;
            public BuildingModel2dUploadVec3 VVec;
            /// <summary>
            /// Unlike the other numbers in this class, OriginalElevation and Scale are nullable, so
            /// a caller can leave them unset instead of sending 0.
            /// </summary>
            public double? OriginalElevation;
            public double? Scale;
        }

        /// <summary>
        /// Argument of Upload3d: the shared UploadInfo plus polygon and room counts as int, the
        /// same type SiteRestrictions uses for its polygon limits.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
        public class BuildingModel3dUpload
        {
            public UploadInfo UploadInfo;
            public int PolygonCount;
            public int RoomCount;
            public int GrossPolygonCount;
        }

        /// <summary>
        /// Result of BuildingStatusGet, with StatusDetail as free text next to the enum value.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
        public class BuildingStatus
        {
            public string Name;
            public BuildingStatusEnum Status;
            public string StatusDetail;
            public int SiteRightsID;
        }

        /// <summary>
        /// The drawing identity carried in ViewBuildingModel.DrawingInfo.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class DrawingInfo
        {
            public string DrawingExternalId;
            public string DrawingName;
            public string DrawingNumber;
        }        

        /// <summary>
        /// One entry of LevelMapping.ElevationMappings. Unlike ViewLevel.Elevation, this Elevation
        /// cannot be null.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ResponseLevelsElevationMapping
        {
            public double Elevation;
            public string ExternalID;
        }

        /// <summary>
        /// Input item of LevelAddOrUpdateMany. Elevation is a plain double here, although the
        /// ViewLevel items that the same command returns have a nullable Elevation, so every level
        /// sent carries a number, 0 when left unset.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class LevelInfo
        {
            public string ExternalID;
            public string Name;
            public double Elevation;

            public bool Has3D;
            /// <summary>
            /// DataMember with IsRequired false marks these two members as optional under data
            /// contract rules; the fields above have no such mark.
            /// </summary>
            [System.Runtime.Serialization.DataMember(IsRequired = false)] public string DefaultDrawingExternalID;
            [System.Runtime.Serialization.DataMember(IsRequired = false)] public LevelUserTypeEnum UserType;
        }

        /// <summary>
        /// Result of LevelGetForBuilding, returning the levels and the elevation mappings as two
        /// separate lists.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class LevelMapping
        {
            public List<ViewLevel> Levels;
            public List<ResponseLevelsElevationMapping> ElevationMappings;
        }

        /// <summary>
        /// Result of BuildingModelAllocateModels2, with one list of successful allocations and two
        /// lists of conflicts that share the AllocationConflict type.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ModelAllocationResult
        {
            public List<SuccessfulAllocation> SuccessfulAllocations;
            public List<AllocationConflict> ResolvableConflicts;
            public List<AllocationConflict> UnresolvableConflicts;
        }
        
        /// <summary>
        /// Added to every command by NewCommand from _program, and also taken as an explicit
        /// argument by ValidateVersion. Unknown is 0, the value of an unset field.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum CadProgramEnum
        {
            Unknown = 0,
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4
        }

        /// <summary>
        /// Type of the fileType argument of CaptureElementUpload; Invalid is 0, so an unset value
        /// means Invalid.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum CaptureElementTypeEnum
        {
            Invalid = 0,
            Pointcloud = 1,
            Image360 = 2,
            Image2D = 3,
        }

        /// <summary>
        /// Kind of a 2D upload. The numbers are explicit and not contiguous (0 to 5, then 20, 21,
        /// 30 and 40), so code that casts ints or loops over a numeric range must not assume that
        /// every number in between is a member.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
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
            Document = 40,
        }

        /// <summary>
        /// Used by LevelInfo.UserType and ViewLevel.UserType; Invalid is 0, the value an unset
        /// field holds.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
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
        /// Result of both Upload2d and Upload3d: the model id, its base model id and its external
        /// id.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public class PluginUploadResult
		{
			public int BuildingModelId;
			public int BaseBuildingModelId;
			public string BuildingModelExternalId;
		}

        /// <summary>
        /// Result of ValidateVersion. VersionValid and NewVersionAvailable are separate flags, so
        /// one says nothing about the other.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ResponseVersionInfo
        {
            public bool VersionValid;
            public bool NewVersionAvailable;
            public string ExtraInformation;
        }

        /// <summary>
        /// Result of SiteRestrictionsGet: limits paired with current use for polygons and drawings,
        /// plus feature flags. Nothing in this class compares the used values with the maximums.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public class SiteRestrictions
		{
			public int MaxBuildingPolygons;
			public int UsedBuildingPolygons;
			public int MaxDrawings;
			public int UsedDrawings;
			public bool HasElements;
			public bool Surroundings;
			public bool Rooms;
			public bool Gridlines;
			/// <summary>
			/// The only member of SiteRestrictions marked as not required.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)] public bool LevelsAllowed;
		}

        /// <summary>
        /// An entry of ModelAllocationResult.SuccessfulAllocations, pairing an external id with a
        /// model id.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public class SuccessfulAllocation
		{
			public int ModelId;
			public string ExternalId;
		}

        /// <summary>
        /// Held by ViewBuildingModel.UncommittedModelInfo. UploadedDate is nullable here, while
        /// ViewBuildingModel.UploadDate is not.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public class UncommittedModelInfo
		{
			public int Id;
            public DateTime? UploadedDate;
		}

        /// <summary>
        /// Upload description embedded in both BuildingModel2dUpload and BuildingModel3dUpload.
        /// UploadSlotGuid is a string, the element type of the list that UploadSlotCreate returns.
        /// DbeData carries raw bytes inside the same command.
        /// </summary>
        [System.Reflection.Obfuscation(Feature="renaming", Exclude = true, ApplyToMembers = true)]
		public class UploadInfo
		{
			public string UploadSlotGuid;
			public string FileName;
			public string FileExternalId;
			public string GeometrySelection;
			public string BoundingVolume;
			public byte[] DbeData;
		}

        /// <summary>
        /// Three-component vector used for Origin, UVec and VVec in BuildingModel2dUpload.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class BuildingModel2dUploadVec3
		{
			public double X;
			public double Y;
			public double Z;
		}

        /// <summary>
        /// Item returned by BuildingGetForSite and BuildingGetForSiteBySourceRef; Tag is its one
        /// member marked as not required.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ViewBuilding
		{
			public int BuildingID;
			public int BaseID;
			public string Name;
			public string CachePath;
			[System.Runtime.Serialization.DataMember(IsRequired = false)] public string Tag;
		}

        /// <summary>
        /// Returned by BuildingModelFromDrawing and BuildingModelGetForBuilding. BuildingId may be
        /// null, but UploadDate is a plain DateTime that reads as DateTime.MinValue when unset.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ViewBuildingModel
		{
			public int Id;
			public UncommittedModelInfo UncommittedModelInfo;
			public string ModelExternalId;
			public string FileName;
			public DateTime UploadDate;
			public string PackagePath;
			public string GeometrySelection;
			public string FileExternalId;
			public int? BuildingId;
			public string BoundingVolume;
			public DrawingInfo DrawingInfo;
        }

        /// <summary>
        /// Returned by CaptureGroupAdd and CaptureGroupGetForSite.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ViewCaptureGroup
		{
			public int ID;
			public string Name;
		}

        /// <summary>
        /// Returned by LevelAddOrUpdateMany and inside LevelMapping.Levels. Elevation may be null,
        /// so readers must check HasValue before using it.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public class ViewLevel
		{
			public string Name;
			public string ExternalID;
			public double? Elevation;
			public string DefaultDrawingName;
			public string DefaultDrawingExternalID;

			public LevelUserTypeEnum UserType;
		}
			
        /// <summary>
        /// Returned by SiteGetForUser; Applications is a list of ApplicationTypeEnum values, and
        /// ProxyUrl is marked as not required.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class ViewSite
		{
			public int ID;
			public string Name;
			public List<ApplicationTypeEnum> Applications;
			public int AdminSiteRightsID;
            [System.Runtime.Serialization.DataMember(IsRequired = false)] public string ProxyUrl;
		}
		
		/// <summary>
		/// Set once by the constructor and added as the auth argument of every command by
		/// NewCommand.
		/// </summary>
		protected string _auth;
		/// <summary>
		/// Set once by the constructor and added as the program argument of every command by
		/// NewCommand.
		/// </summary>
		protected CadProgramEnum _program;
		/// <summary>
		/// Passed to every CommandBuilder. It starts at 1, and nothing in this class changes it.
		/// </summary>
		protected int _version = 1;
		
		/// <summary>
		/// The service URL and the constant false go straight to the BaseClient constructor. Auth
		/// and program are only stored here and take effect in each command built afterward.
		/// </summary>
		public CadPluginsClient(string auth, CadProgramEnum program, string serviceurl) : base(serviceurl, false)
		{
			_auth = auth;
			_program = program;
		}
		
		protected CommandBuilder NewCommand(string name)
		{
			// Every method starts its command here, so auth and program come before any
			// method-specific argument; a command built without NewCommand would carry neither.
			CommandBuilder builder = new CommandBuilder(name, _version);
			builder.AddArgumentSimple("auth", _auth);
			builder.AddArgument<CadProgramEnum>("program", _program);
			return builder;
		}
		
		/// <summary>
		///  request:  BoundingVolumesGetForBuilding
		///  response: Collection(BoundingVolumeForModel)
		/// </summary>
		public List<BoundingVolumeForModel> BoundingVolumesGetForBuilding(long buildingId)
		{
			// The chain of Add calls ends in a value used directly as the XElement command.
			// buildingId is added as a long, unlike the int building ids in the other methods.
			XElement command = this.NewCommand("BoundingVolumesGetForBuilding").AddArgumentSimple<long>("buildingId", buildingId);
			// Blocks the calling thread until SendCommandXml returns the reply.
			XElement reply = this.SendCommandXml(command);
			
			// Passes the reply, the names Value and Response, and the expected type to
			// serializer.GetValue, then casts the result. A null result passes the cast as null,
			// and an object of another type throws InvalidCastException.
			return (List<BoundingVolumeForModel>)serializer.GetValue(typeof(List<BoundingVolumeForModel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BoundingVolumesGetForBuilding
		///  response: Collection(BoundingVolumeForModel)
		/// </summary>
		public async Task<List<BoundingVolumeForModel>> BoundingVolumesGetForBuildingAsync(long buildingId)
		{
			// Builds the same command as the synchronous method, so both send the same request.
			XElement command = this.NewCommand("BoundingVolumesGetForBuilding").AddArgumentSimple<long>("buildingId", buildingId);
			// Awaits the send instead of blocking. Without ConfigureAwait, the rest of the method
			// resumes on the captured context where there is one.
			XElement reply = await this.SendCommandXmlAsync(command);
			
			// Decodes the reply exactly as the synchronous method does.
			return (List<BoundingVolumeForModel>)serializer.GetValue(typeof(List<BoundingVolumeForModel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingGetForSite
		///  response: Collection(ViewBuilding)
		/// </summary>
		public List<ViewBuilding> BuildingGetForSite(int siteId)
		{
			// siteId is the only argument added beyond the auth and program from NewCommand.
			XElement command = this.NewCommand("BuildingGetForSite").AddArgumentSimple<int>("siteId", siteId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes the reply as a list of ViewBuilding items.
			return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingGetForSite
		///  response: Collection(ViewBuilding)
		/// </summary>
		public async Task<List<ViewBuilding>> BuildingGetForSiteAsync(int siteId)
		{
			// Same command as BuildingGetForSite, sent asynchronously.
			XElement command = this.NewCommand("BuildingGetForSite").AddArgumentSimple<int>("siteId", siteId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingGetForSiteBySourceRef
		///  response: Collection(ViewBuilding)
		/// </summary>
		public List<ViewBuilding> BuildingGetForSiteBySourceRef(int siteId, string sourceFileReferenceId)
		{
			// Adds the sourceFileReferenceId string after siteId; the string goes through the
			// non-generic AddArgumentSimple, as every plain string in this class does.
			XElement command = this.NewCommand("BuildingGetForSiteBySourceRef").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = this.SendCommandXml(command);
			
			return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingGetForSiteBySourceRef
		///  response: Collection(ViewBuilding)
		/// </summary>
		public async Task<List<ViewBuilding>> BuildingGetForSiteBySourceRefAsync(int siteId, string sourceFileReferenceId)
		{
			// Same command as the synchronous method, sent asynchronously.
			XElement command = this.NewCommand("BuildingGetForSiteBySourceRef").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingModelAllocateModels2
		///  response: ModelAllocationResult
		/// </summary>
		public ModelAllocationResult BuildingModelAllocateModels2(List<string> externalIds, string sourceFileReferenceId, int baseBuildingId, bool canRemap)
		{
			// In this class, lists, enums, nullables, DateTime and the nested classes are added
			// with AddArgument, while strings, ints, longs and bools use AddArgumentSimple;
			// externalIds is therefore a generic argument and canRemap a simple one.
			XElement command = this.NewCommand("BuildingModelAllocateModels2").AddArgument<List<string>>("externalIds", externalIds).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId).AddArgumentSimple<int>("baseBuildingId", baseBuildingId).AddArgumentSimple<bool>("canRemap", canRemap);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one ModelAllocationResult, whose three lists hold the successful allocations
			// and the two kinds of conflict.
			return (ModelAllocationResult)serializer.GetValue(typeof(ModelAllocationResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingModelAllocateModels2
		///  response: ModelAllocationResult
		/// </summary>
		public async Task<ModelAllocationResult> BuildingModelAllocateModels2Async(List<string> externalIds, string sourceFileReferenceId, int baseBuildingId, bool canRemap)
		{
			// Same four arguments, in the same order, as the synchronous method.
			XElement command = this.NewCommand("BuildingModelAllocateModels2").AddArgument<List<string>>("externalIds", externalIds).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId).AddArgumentSimple<int>("baseBuildingId", baseBuildingId).AddArgumentSimple<bool>("canRemap", canRemap);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (ModelAllocationResult)serializer.GetValue(typeof(ModelAllocationResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingModelFromDrawing
		///  response: ViewBuildingModel
		/// </summary>
		public ViewBuildingModel BuildingModelFromDrawing(int siteId, string drawingExternalId)
		{
			// Sends a site id with a drawing external id.
			XElement command = this.NewCommand("BuildingModelFromDrawing").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("drawingExternalId", drawingExternalId);
			XElement reply = this.SendCommandXml(command);
			
			// Asks the serializer for a single ViewBuildingModel here, not a list.
			return (ViewBuildingModel)serializer.GetValue(typeof(ViewBuildingModel), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingModelFromDrawing
		///  response: ViewBuildingModel
		/// </summary>
		public async Task<ViewBuildingModel> BuildingModelFromDrawingAsync(int siteId, string drawingExternalId)
		{
			// Same command as the synchronous method, sent asynchronously.
			XElement command = this.NewCommand("BuildingModelFromDrawing").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("drawingExternalId", drawingExternalId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (ViewBuildingModel)serializer.GetValue(typeof(ViewBuildingModel), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingModelGetForBuilding
		///  response: Collection(ViewBuildingModel)
		/// </summary>
		public List<ViewBuildingModel> BuildingModelGetForBuilding(int baseBuildingId, string sourceFileReferenceId)
		{
			// The building argument travels under the name baseBuildingId, the name
			// BuildingModelAllocateModels2 also uses, not buildingId.
			XElement command = this.NewCommand("BuildingModelGetForBuilding").AddArgumentSimple<int>("baseBuildingId", baseBuildingId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes a list of ViewBuildingModel items.
			return (List<ViewBuildingModel>)serializer.GetValue(typeof(List<ViewBuildingModel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingModelGetForBuilding
		///  response: Collection(ViewBuildingModel)
		/// </summary>
		public async Task<List<ViewBuildingModel>> BuildingModelGetForBuildingAsync(int baseBuildingId, string sourceFileReferenceId)
		{
			// Same command as the synchronous method, sent asynchronously.
			XElement command = this.NewCommand("BuildingModelGetForBuilding").AddArgumentSimple<int>("baseBuildingId", baseBuildingId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewBuildingModel>)serializer.GetValue(typeof(List<ViewBuildingModel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  BuildingStatusGet
		///  response: BuildingStatus
		/// </summary>
		public BuildingStatus BuildingStatusGet(int buildingId)
		{
			// The building id is sent as an int.
			XElement command = this.NewCommand("BuildingStatusGet").AddArgumentSimple<int>("buildingId", buildingId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one BuildingStatus object; its Status reads as InvalidValue if the value is
			// never filled in.
			return (BuildingStatus)serializer.GetValue(typeof(BuildingStatus), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  BuildingStatusGet
		///  response: BuildingStatus
		/// </summary>
		public async Task<BuildingStatus> BuildingStatusGetAsync(int buildingId)
		{
			XElement command = this.NewCommand("BuildingStatusGet").AddArgumentSimple<int>("buildingId", buildingId);
			// Same command as the synchronous method, sent asynchronously.
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (BuildingStatus)serializer.GetValue(typeof(BuildingStatus), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
		/// <summary>
		///  request:  CaptureElementUpload
		///  response: none
		/// </summary>
		public void CaptureElementUpload(string payloadGuid, int groupID, string dataDescriptor, CaptureElementTypeEnum fileType, DateTime recordingTime, AppAABB aabb)
		{
			// Adds six arguments in a fixed order: payloadGuid and dataDescriptor as simple
			// strings and groupID as a simple int, then fileType, recordingTime and aabb through
			// the generic AddArgument.
			XElement command = this.NewCommand("CaptureElementUpload").AddArgumentSimple("payloadGuid", payloadGuid).AddArgumentSimple<int>("groupID", groupID).AddArgumentSimple("dataDescriptor", dataDescriptor).AddArgument<CaptureElementTypeEnum>("fileType", fileType).AddArgument<DateTime>("recordingTime", recordingTime).AddArgument<AppAABB>("aabb", aabb);
			// The reply is ignored; the method returns as soon as SendCommandXml returns, and
			// there is no result for the caller to check.
			this.SendCommandXml(command);
		}
		
		/// <summary>
		///  request:  CaptureElementUpload
		///  response: none
		/// </summary>
		public async Task CaptureElementUploadAsync(string payloadGuid, int groupID, string dataDescriptor, CaptureElementTypeEnum fileType, DateTime recordingTime, AppAABB aabb)
		{
			// Same six arguments, in the same order, as the synchronous method.
			XElement command = this.NewCommand("CaptureElementUpload").AddArgumentSimple("payloadGuid", payloadGuid).AddArgumentSimple<int>("groupID", groupID).AddArgumentSimple("dataDescriptor", dataDescriptor).AddArgument<CaptureElementTypeEnum>("fileType", fileType).AddArgument<DateTime>("recordingTime", recordingTime).AddArgument<AppAABB>("aabb", aabb);
			// The returned Task completes once the awaited send has finished.
			await this.SendCommandXmlAsync(command);
		}

		
			/// <summary>
		///  request:  CaptureGroupAdd
		///  response: ViewCaptureGroup
		/// </summary>
		public ViewCaptureGroup CaptureGroupAdd(int siteId, string name)
		{
			// Sends the site id with the new group's name as a simple string.
			XElement command = this.NewCommand("CaptureGroupAdd").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("name", name);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes the reply as one ViewCaptureGroup.
			return (ViewCaptureGroup)serializer.GetValue(typeof(ViewCaptureGroup), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  CaptureGroupAdd
		///  response: ViewCaptureGroup
		/// </summary>
		public async Task<ViewCaptureGroup> CaptureGroupAddAsync(int siteId, string name)
		{
			XElement command = this.NewCommand("CaptureGroupAdd").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple("name", name);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (ViewCaptureGroup)serializer.GetValue(typeof(ViewCaptureGroup), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  CaptureGroupGetForSite
		///  response: Collection(ViewCaptureGroup)
		/// </summary>
		public List<ViewCaptureGroup> CaptureGroupGetForSite(int siteId)
		{
			// Only the site id is added.
			XElement command = this.NewCommand("CaptureGroupGetForSite").AddArgumentSimple<int>("siteId", siteId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes a list of ViewCaptureGroup items.
			return (List<ViewCaptureGroup>)serializer.GetValue(typeof(List<ViewCaptureGroup>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  CaptureGroupGetForSite
		///  response: Collection(ViewCaptureGroup)
		/// </summary>
		public async Task<List<ViewCaptureGroup>> CaptureGroupGetForSiteAsync(int siteId)
		{
			XElement command = this.NewCommand("CaptureGroupGetForSite").AddArgumentSimple<int>("siteId", siteId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewCaptureGroup>)serializer.GetValue(typeof(List<ViewCaptureGroup>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  LevelAddOrUpdateMany
		///  response: Collection(ViewLevel)
		/// </summary>
		public List<ViewLevel> LevelAddOrUpdateMany(int buildingId, List<LevelInfo> levels)
		{
			// The levels go out as List<LevelInfo> but the reply is decoded as List<ViewLevel>, a
			// different shape with a nullable Elevation and a DefaultDrawingName field.
			XElement command = this.NewCommand("LevelAddOrUpdateMany").AddArgumentSimple<int>("buildingId", buildingId).AddArgument<List<LevelInfo>>("levels", levels);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes a list of ViewLevel items.
			return (List<ViewLevel>)serializer.GetValue(typeof(List<ViewLevel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  LevelAddOrUpdateMany
		///  response: Collection(ViewLevel)
		/// </summary>
		public async Task<List<ViewLevel>> LevelAddOrUpdateManyAsync(int buildingId, List<LevelInfo> levels)
		{
			// Same command as the synchronous method, sent asynchronously.
			XElement command = this.NewCommand("LevelAddOrUpdateMany").AddArgumentSimple<int>("buildingId", buildingId).AddArgument<List<LevelInfo>>("levels", levels);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewLevel>)serializer.GetValue(typeof(List<ViewLevel>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  LevelGetForBuilding
		///  response: LevelMapping
		/// </summary>
		public LevelMapping LevelGetForBuilding(int buildingId, string sourceFileReferenceId)
		{
			// Sends the building id as buildingId together with the source reference string.
			XElement command = this.NewCommand("LevelGetForBuilding").AddArgumentSimple<int>("buildingId", buildingId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one LevelMapping holding both the levels list and the elevation mappings
			// list.
			return (LevelMapping)serializer.GetValue(typeof(LevelMapping), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  LevelGetForBuilding
		///  response: LevelMapping
		/// </summary>
		public async Task<LevelMapping> LevelGetForBuildingAsync(int buildingId, string sourceFileReferenceId)
		{
			XElement command = this.NewCommand("LevelGetForBuilding").AddArgumentSimple<int>("buildingId", buildingId).AddArgumentSimple("sourceFileReferenceId", sourceFileReferenceId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (LevelMapping)serializer.GetValue(typeof(LevelMapping), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  LogError
		///  response: none
		/// </summary>
		public void LogError(string msg)
		{
			// Sends msg as a single simple string argument.
			XElement command = this.NewCommand("LogError").AddArgumentSimple("msg", msg);
			// The reply is discarded.
			this.SendCommandXml(command);
		}
		
		/// <summary>
		///  request:  LogError
		///  response: none
		/// </summary>
		public async Task LogErrorAsync(string msg)
		{
			XElement command = this.NewCommand("LogError").AddArgumentSimple("msg", msg);
			await this.SendCommandXmlAsync(command);
		}

		
		/// <summary>
		///  request:  LogTelemetry
		///  response: none
		/// </summary>
		public void LogTelemetry(string json)
		{
			// json is passed on as a plain string; this method neither builds nor checks JSON.
			XElement command = this.NewCommand("LogTelemetry").AddArgumentSimple("json", json);
			// The reply is discarded.
			this.SendCommandXml(command);
		}
		
		/// <summary>
		///  request:  LogTelemetry
		///  response: none
		/// </summary>
		public async Task LogTelemetryAsync(string json)
		{
			XElement command = this.NewCommand("LogTelemetry").AddArgumentSimple("json", json);
			await this.SendCommandXmlAsync(command);
		}

		
			/// <summary>
		///  request:  SiteGetForUser
		///  response: Collection(ViewSite)
		/// </summary>
		public List<ViewSite> SiteGetForUser()
		{
			// Adds no argument of its own, so the auth and program arguments from NewCommand are
			// the only values in this command.
			XElement command = this.NewCommand("SiteGetForUser");
			XElement reply = this.SendCommandXml(command);
			
			// Decodes a list of ViewSite items.
			return (List<ViewSite>)serializer.GetValue(typeof(List<ViewSite>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  SiteGetForUser
		///  response: Collection(ViewSite)
		/// </summary>
		public async Task<List<ViewSite>> SiteGetForUserAsync()
		{
			XElement command = this.NewCommand("SiteGetForUser");
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<ViewSite>)serializer.GetValue(typeof(List<ViewSite>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  SiteRestrictionsGet
		///  response: SiteRestrictions
		/// </summary>
		public SiteRestrictions SiteRestrictionsGet(int buildingId, int? buildingModel3dId)
		{
			// buildingModel3dId is an int?, so callers can pass null; as a nullable, it goes
			// through the generic AddArgument.
			XElement command = this.NewCommand("SiteRestrictionsGet").AddArgumentSimple<int>("buildingId", buildingId).AddArgument<int?>("buildingModel3dId", buildingModel3dId);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one SiteRestrictions object.
			return (SiteRestrictions)serializer.GetValue(typeof(SiteRestrictions), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  SiteRestrictionsGet
		///  response: SiteRestrictions
		/// </summary>
		public async Task<SiteRestrictions> SiteRestrictionsGetAsync(int buildingId, int? buildingModel3dId)
		{
			XElement command = this.NewCommand("SiteRestrictionsGet").AddArgumentSimple<int>("buildingId", buildingId).AddArgument<int?>("buildingModel3dId", buildingModel3dId);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (SiteRestrictions)serializer.GetValue(typeof(SiteRestrictions), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  Upload2d
		///  response: PluginUploadResult
		/// </summary>
		public PluginUploadResult Upload2d(int buildingModelId, BuildingModel2dUpload model2dUpload)
		{
			// Sends buildingModelId together with the whole BuildingModel2dUpload, so the
			// UploadInfo and its DbeData bytes travel in the same command.
			XElement command = this.NewCommand("Upload2d").AddArgumentSimple<int>("buildingModelId", buildingModelId).AddArgument<BuildingModel2dUpload>("model2dUpload", model2dUpload);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one PluginUploadResult, the same result type that Upload3d returns.
			return (PluginUploadResult)serializer.GetValue(typeof(PluginUploadResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  Upload2d
		///  response: PluginUploadResult
		/// </summary>
		public async Task<PluginUploadResult> Upload2dAsync(int buildingModelId, BuildingModel2dUpload model2dUpload)
		{
			XElement command = this.NewCommand("Upload2d").AddArgumentSimple<int>("buildingModelId", buildingModelId).AddArgument<BuildingModel2dUpload>("model2dUpload", model2dUpload);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (PluginUploadResult)serializer.GetValue(typeof(PluginUploadResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  Upload3d
		///  response: PluginUploadResult
		/// </summary>
		public PluginUploadResult Upload3d(int buildingModelId, BuildingModel3dUpload model3dUpload)
		{
			// Sends buildingModelId together with the whole BuildingModel3dUpload, including its
			// UploadInfo.
			XElement command = this.NewCommand("Upload3d").AddArgumentSimple<int>("buildingModelId", buildingModelId).AddArgument<BuildingModel3dUpload>("model3dUpload", model3dUpload);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one PluginUploadResult.
			return (PluginUploadResult)serializer.GetValue(typeof(PluginUploadResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  Upload3d
		///  response: PluginUploadResult
		/// </summary>
		public async Task<PluginUploadResult> Upload3dAsync(int buildingModelId, BuildingModel3dUpload model3dUpload)
		{
			XElement command = this.NewCommand("Upload3d").AddArgumentSimple<int>("buildingModelId", buildingModelId).AddArgument<BuildingModel3dUpload>("model3dUpload", model3dUpload);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (PluginUploadResult)serializer.GetValue(typeof(PluginUploadResult), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  UploadSlotCreate
		///  response: Collection(Guid)
		/// </summary>
		public List<string> UploadSlotCreate(int siteId, int count)
		{
			// Asks for count slots for siteId; both values are sent as simple ints.
			XElement command = this.NewCommand("UploadSlotCreate").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple<int>("count", count);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes the slots as List<string>, so each slot stays a string and fits
			// UploadInfo.UploadSlotGuid as it is.
			return (List<string>)serializer.GetValue(typeof(List<string>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  UploadSlotCreate
		///  response: Collection(Guid)
		/// </summary>
		public async Task<List<string>> UploadSlotCreateAsync(int siteId, int count)
		{
			XElement command = this.NewCommand("UploadSlotCreate").AddArgumentSimple<int>("siteId", siteId).AddArgumentSimple<int>("count", count);
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (List<string>)serializer.GetValue(typeof(List<string>), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
			/// <summary>
		///  request:  ValidateVersion
		///  response: ResponseVersionInfo
		/// </summary>
		public ResponseVersionInfo ValidateVersion(string clientVersion, CadProgramEnum program)
		{
			// clientVersion is sent as a plain string; nothing in this method checks its format.
			XElement command = this.NewCommand("ValidateVersion").AddArgumentSimple("clientVersion", clientVersion).AddArgument<CadProgramEnum>("program", program);
			XElement reply = this.SendCommandXml(command);
			
			// Decodes one ResponseVersionInfo; callers must read VersionValid and
			// NewVersionAvailable separately.
			return (ResponseVersionInfo)serializer.GetValue(typeof(ResponseVersionInfo), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}
		
		/// <summary>
		///  request:  ValidateVersion
		///  response: ResponseVersionInfo
		/// </summary>
		public async Task<ResponseVersionInfo> ValidateVersionAsync(string clientVersion, CadProgramEnum program)
		{
			XElement command = this.NewCommand("ValidateVersion").AddArgumentSimple("clientVersion", clientVersion).AddArgument<CadProgramEnum>("program", program);
			// Same command as the synchronous method, sent asynchronously.
			XElement reply = await this.SendCommandXmlAsync(command);
			
			return (ResponseVersionInfo)serializer.GetValue(typeof(ResponseVersionInfo), "Value", Serializer.GetDBNull(), reply, "Response", null);
		}

		
	}
}

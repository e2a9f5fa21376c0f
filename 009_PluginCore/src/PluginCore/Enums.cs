/*
 * Declares the enumerations shared across the RPC layer. They cover assets, view states, CAD
 * programs, drawings, properties, units, modules, application types, comments, markups, cameras
 * and severity. The numbers matter wherever code casts or stores these enums, since explicit
 * assignments fix them and members after an explicit value count up from it.
 */
using System;

namespace PluginCore.RPC
{
	/// <summary>
	/// Starts at 1, so a zero AssetTypeEnum matches no named member; Drawing is 2 and Area is 5.
	/// </summary>
	public enum AssetTypeEnum
	{
		Document = 1,
		Drawing,
		Model,
		Building,
		Area
	}
	public enum ViewStateEnum
	{
		Undefined,
		VS2D,
		VS2D3D,
		VS3D,
		VS3D3D,
		VS2DImage360,
		VSMap,
		VSMapImage360
	}
	/// <summary>
	/// Shares values 1 through 4, name for name, with CADProgramEnum, so a numeric cast between the
	/// two keeps the same program.
	/// </summary>
	public enum CADServiceCommandsCADProgramEnum
	{
		Revit = 1,
		ArchiCAD,
		Navisworks,
		Tekla
	}
	public enum CADProgramEnum
	{
		Revit = 1,
		ArchiCAD,
		Navisworks,
		Tekla
	}
	public enum CaptureElementTypeEnum
	{
		Invalid,
		Pointcloud,
		Image360,
		Image2D
	}
	public enum DrawingTypeEnum
	{
		Drawing,
		FloorPlan,
		CeilingPlan,
		EngineeringPlan,
		AreaPlan,
		/// <summary>
		/// Implicit members run from Drawing 0 to AreaPlan 4, so Elevation = 5 just continues the
		/// count; Section then jumps to 20, Detail to 21 and Sheet to 30.
		/// </summary>
		Elevation = 5,
		Section = 20,
		Detail = 21,
		Sheet = 30
	}
	public enum BoxCommentResponsibleEnum
	{
		Global,
		Request,
		CommunicationChannel,
		ReviewPackage
	}
	public enum PropertyUsageEnum
	{
		Unknown = 0,
		Task = 1,
		HandoverFiles = 2,
		BoxFiles = 3,
		BuildingParts = 4,
		FmRooms = 5,
		Tender = 6,
		ProjectMetaData = 7,
		TenderRequirement = 8,
		ProjectStandardBoxFiles = 9,
		SoldUnitsPortalFiles = 10,
		BusinessPartnerMetaData = 11,
		DailyLog = 12,
		/// <summary>
		/// Sits at 100, apart from the 0 to 12 run of the other members.
		/// </summary>
		AllCommmentTypes = 100
	}
	/// <summary>
	/// Explicit values at 10, 15, 20, 25 and 30 agree with the implicit count, and Long = 33
	/// follows MultiSelectProjectCompany at 32; inserting a member inside a run would give two
	/// names the same number, which C# accepts silently.
	/// </summary>
	public enum PropertyTypeEnum
	{
		Invalid = 0,
		Text = 1,
		Integer,
		Float,
		Boolean,
		Date,
		Enum,
		Color,
		BIMRoomProperty,
		Timespan,
		Document = 10,
		Company,
		Zone,
		DateTime,
		Note,
		User = 15,
		Signature,
		Conditional,
		MultiSelectList,
		Person,
		MultiSelectPerson = 20,
		ProjectCompany,
		BimElementProperty,
		ESPDDocument,
		RoomProperty,
		Severity = 25,
		SafetyCategory,
		SafetySubcategory,
		Delimiter,
		SoldUnitObservation,
		URL = 30,
		ZoneProperty,
		MultiSelectProjectCompany,
		Long = 33
	}
	public enum TenderPropertyTypeEnum
	{
		Undefined,
		Disabled,
		Administrator,
		Bidder,
		Both,
		Uneditable
	}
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
	public enum UnitTypeEnum
	{
		NoUnit = 0,
		Currency,
		Length,
		Mass,
		Time,
		Area,
		Speed,
		Filesize,
		Percentage,
		Custom,
		Amount,
		Volume,
		Energy,
		EnergyPerArea,
		VolumePerArea,
		HeatConsumption,
		HeatConsumptionPerArea,
		CultureDecimal
	}
	public enum RPC_SystemAttributeTypeEnum
	{
		RoomName = 1,
		RoomNumber,
		RoomCategory,
		RoomSubCategory,
		RoomUser,
		RoomSubUser
	}
	public enum CalbedexFmModuleEnum
	{
		Unknown = 0,
		BuildingArchive,
		SpaceManagement,
		LeaseManagement,
		Documentation,
		/// <summary>
		/// Documentation is 4 and 5 is skipped; the following members run from 7 to 18, then
		/// AwsAdministration restarts at 97, with Settings at 98 and System at 99.
		/// </summary>
		BuildingInspection = 6,
		UserAdministration,
		BuildingParts,
		PreventiveMaintenance,
		Energy,
		EvacuationPlan,
		HelpDesk,
		Economy,
		CompanyAdministration,
		Projects,
		Dashboard,
		InventoryManagement,
		Location,
		AwsAdministration = 97,
		Settings,
		System
	}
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
	public enum ViewSiteApplicationTypeEnum
	{
		Unknown,
		CalbedexQA,
		CalbedexBV,
		CalbedexFM,
		CalbedexBP,
		CalbedexFreeBIM
	}
	public enum ApplicationTypeEnum
	{
		Unknown,
		CalbedexQA,
		CalbedexBV,
		CalbedexFM,
		CalbedexBP,
		CalbedexFreeBIM,
		/// <summary>
		/// Values 0 to 5 match ViewSiteApplicationTypeEnum member for member; PureBIM at 666 has no
		/// counterpart there.
		/// </summary>
		PureBIM = 666
	}
	public enum LocationImageTypeEnum
	{
		Location3D,
		Location2DNear,
		Location2DOverview
	}
	public enum CommentGroupFlowStatusTypeEnum
	{
		/// <summary>
		/// No member has the value 3; every value here is set by hand.
		/// </summary>
		Undefined = 0,
		New = 1,
		HasBeenActioned = 2,
		ShallBeActioned = 4,
		Closed_Approved = 5,
		Closed_Rejected = 6,
		NotActioned = 7,
		Active = 8,
		Closed = 9
	}
	public enum CommentStatusTypeEnum
	{
		open,
		closed
	}
	public enum CommentTypeUsageEnum
	{
		Undefined,
		Normal,
		Checklist,
		BoxReview,
		BoxApproval,
		Handover,
		SafetyObservation,
		SafetyIssue,
		SoldUnitObservation,
		BoxReviewBCF,
		GlobalFlowReview,
		DailyLog,
		SafetyGoodPractice,
		BoxFile
	}
	public enum BuildMarkupShapeTypeEnum
	{
		Cloud = 1,
		Rectangle,
		Circle,
		Triangle,
		Line,
		Arrow,
		TwoHeadedArrow,
		Pen,
		Highlight,
		/// <summary>
		/// Text is 10 and 11 is unused, then LineMeasurement is 12, Stamp 13 and Polygon 14.
		/// </summary>
		Text = 10,
		LineMeasurement = 12,
		Stamp,
		Polygon
	}
	public enum CameraProjectionTypeEnum
	{
		None,
		Perspective,
		Orthographic
	}
	public enum SeverityEnum
	{
		/// <summary>
		/// Low is 0, so a severity field that was never set reads as Low.
		/// </summary>
		Low,
		Moderate,
		High,
		Critical,
		VeryCritical
	}
	public enum CADModulesEnum
	{
		Comments = 1,
		Upload,
		ClashDetection,
		ModelSelection,
		ModelValidation
	}
}

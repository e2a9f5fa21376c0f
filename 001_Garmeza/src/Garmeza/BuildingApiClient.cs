/// <summary>
/// Wraps a remote XML API for building data. Each public call builds a request with CreateRequest,
/// adds its own named attributes or serialized objects, and sends it. Calls that return data pass
/// the response to Deserializer.ReadValue and cast the result to the expected type. CreateRequest
/// stamps every request with the API token and CAD program given to the constructor, plus
/// apiVersion, so those three values are shared state read on every call. Each operation exists
/// twice: a blocking form sent through ExecuteRequest and an async form sent through FetchXmlAsync,
/// both using the same request name and keys. The nested classes and enums are the payloads sent
/// and the shapes read back.
/// </summary>
internal class BuildingApiClient : RemoteXmlClient
{
	/// <summary>
	/// CreateRequest adds this as an attribute on every request; within this class only the
	/// constructor assigns it, so a client keeps one token unless a subclass changes it.
	/// </summary>
	protected string apiToken;

	/// <summary>
	/// CreateRequest serializes this onto every request next to the token, so every call reports
	/// the same program for this client.
	/// </summary>
	protected BuildingApiClient.CadProgramEnum cadProgram;

	/// <summary>
	/// Passed as the version argument of each RequestDescriptor; CreateRequest reads it on each
	/// call, so a change made before a call applies from that request on. With the default, a new
	/// descriptor gets 1 and 1 as its two numeric arguments.
	/// </summary>
	protected int apiVersion = 1;

	/// <summary>
	/// Unknown is 0, so any field of this type that is never set holds Unknown; values are sent
	/// through AddSerialized.
	/// </summary>
	public enum CadProgramEnum
	{
		Unknown,
		Revit,
		ArchiCAD,
		Navisworks,
		Tekla
	}

	/// <summary>
	/// One external id that was not allocated, with the id of the model it collides with; used by
	/// both conflict lists of ModelAllocationResult.
	/// </summary>
	public class AllocationConflict
	{
		public long ConflictingModelId;

		public string ExternalId;
	}

	/// <summary>
	/// Box given as a minimum and a maximum per axis; AddViewCapture serializes it as set, and
	/// nothing here checks that each minimum is at most its maximum.
	/// </summary>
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
	/// Unknown through CalbedexFreeBIM take 0 to 5 in order; PureBIM is set explicitly and breaks
	/// that run, so a member added after it would take 667.
	/// </summary>
	public enum ApplicationTypeEnum
	{
		Unknown,
		CalbedexQA,
		CalbedexBV,
		CalbedexFM,
		CalbedexBP,
		CalbedexFreeBIM,
		PureBIM = 666
	}

	/// <summary>
	/// Pairs a model id with its bounding volume held as a string; GetBoundingVolumesForModel
	/// returns a list of these.
	/// </summary>
	public class BoundingVolumeForModel
	{
		public long BuildingModelId;

		public string BoundingVolume;
	}

	/// <summary>
	/// UploadBuildingModel2d serializes this whole object as one value. UploadInfo carries the file
	/// part, and the remaining fields describe the drawing, its level and its placement.
	/// </summary>
	public class BuildingModel2dUpload
	{
		public BuildingApiClient.UploadInfo UploadInfo;

		public BuildingApiClient.DrawingTypeEnum Type;

		public string DrawingName;

		public string DrawingNumber;

		public string DrawingExternalId;

		public string LevelExternalId;

		public string Discipline;

		public string SubDiscipline;

		public bool Mapped;

		/// <summary>
		/// Origin, UVec and VVec all use BuildingModel2dUploadVec3; leaving one unset leaves it
		/// null in the payload object.
		/// </summary>
		public BuildingApiClient.BuildingModel2dUploadVec3 Origin;

		public BuildingApiClient.BuildingModel2dUploadVec3 UVec;

		public BuildingApiClient.BuildingModel2dUploadVec3 VVec;

		/// <summary>
		/// OriginalElevation and Scale are nullable, unlike the doubles of the vectors, so a caller
		/// can leave them unset instead of sending 0.
		/// </summary>
		public double? OriginalElevation;

		public double? Scale;
	}

	/// <summary>
	/// Three-component vector used here only by the Origin, UVec and VVec fields of
	/// BuildingModel2dUpload.
	/// </summary>
	public class BuildingModel2dUploadVec3
	{
		public double X;

		public double Y;

		public double Z;
	}

	/// <summary>
	/// Payload for UploadBuildingModel3d: the file part plus three counts. The counts are int, so
	/// totals above int.MaxValue cannot be expressed.
	/// </summary>
	public class BuildingModel3dUpload
	{
		public BuildingApiClient.UploadInfo UploadInfo;

		public int PolygonCount;

		public int RoomCount;

		public int GrossPolygonCount;
	}

	/// <summary>
	/// AddViewCapture sends this through AddSerialized. Invalid is 0, so an unset value of this
	/// type is Invalid.
	/// </summary>
	public enum CaptureElementTypeEnum
	{
		Invalid,
		Pointcloud,
		Image360,
		Image2D
	}

	/// <summary>
	/// Identity of a drawing, nested inside ViewBuildingModel.
	/// </summary>
	public class DrawingInfo
	{
		public string DrawingExternalId;

		public string DrawingName;

		public string DrawingNumber;
	}

	/// <summary>
	/// The values are not contiguous. Drawing to Elevation take 0 to 5, Section is 20 with Detail
	/// following at 21, Sheet is 30 and Document is 40. A member inserted after Elevation would
	/// take 6, and one inserted after Section would take 21 and push Detail to 22.
	/// </summary>
	public enum DrawingTypeEnum
	{
		Drawing,
		FloorPlan,
		CeilingPlan,
		EngineeringPlan,
		AreaPlan,
		Elevation,
		Section = 20,
		Detail,
		Sheet = 30,
		Document = 40
	}

	/// <summary>
	/// One level as the caller describes it, sent as a list by GetViewLevels. Elevation is required
	/// here, while the ViewLevel read back has a nullable one.
	/// </summary>
	public class LevelInfo
	{
		public string ExternalID;

		public string Name;

		public double Elevation;

		public bool Has3D;

		/// <summary>
		/// In DataContract terms, DataMember(IsRequired = false) lets this member be absent from
		/// serialized data; UserType below and a few members of other payloads carry the same
		/// marking.
		/// </summary>
		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public string DefaultDrawingExternalID;

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public BuildingApiClient.LevelUserTypeEnum UserType;
	}

	/// <summary>
	/// Result of GetLevelMapping, holding the levels and a separate list of elevation and external
	/// id pairs in one object.
	/// </summary>
	public class LevelMapping
	{
		public System.Collections.Generic.List<BuildingApiClient.ViewLevel> Levels;

		public System.Collections.Generic.List<BuildingApiClient.ResponseLevelsElevationMapping> ElevationMappings;
	}

	/// <summary>
	/// Invalid is 0, so a LevelInfo or ViewLevel whose UserType is never set carries Invalid, not
	/// Unknown, which is 1.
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
	/// Result of both AllocateModelsBy calls: the allocations that succeeded, plus conflicts split
	/// into a resolvable list and an unresolvable list.
	/// </summary>
	public class ModelAllocationResult
	{
		public System.Collections.Generic.List<BuildingApiClient.SuccessfulAllocation> SuccessfulAllocations;

		public System.Collections.Generic.List<BuildingApiClient.AllocationConflict> ResolvableConflicts;

		public System.Collections.Generic.List<BuildingApiClient.AllocationConflict> UnresolvableConflicts;
	}

	/// <summary>
	/// Returned by both upload calls: a model id, a base model id and the model's external id.
	/// </summary>
	public class PluginUploadResult
	{
		public long BuildingModelId;

		public long BaseBuildingModelId;

		public string BuildingModelExternalId;
	}

	/// <summary>
	/// One elevation and external id pair, the item type of LevelMapping.ElevationMappings.
	/// </summary>
	public class ResponseLevelsElevationMapping
	{
		public double Elevation;

		public string ExternalID;
	}

	/// <summary>
	/// Read by GetSiteRestrictions. Polygons and drawings each come as a Max and Used pair, so Max
	/// minus Used gives the gap, for example 5000 and 4200 leave 800. The booleans are flags read
	/// as sent.
	/// </summary>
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

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public bool LevelsAllowed;
	}

	/// <summary>
	/// One external id and the model id it was allocated to.
	/// </summary>
	public class SuccessfulAllocation
	{
		public long ModelId;

		public string ExternalId;
	}

	/// <summary>
	/// Nested in ViewBuildingModel; UploadedDate is nullable, unlike ViewBuildingModel.UploadDate.
	/// </summary>
	public class UncommittedModelInfo
	{
		public long Id;

		public System.DateTime? UploadedDate;
	}

	/// <summary>
	/// File part shared by the 2D and 3D upload payloads; DbeData is a raw byte array serialized
	/// together with the other fields.
	/// </summary>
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
	/// One building as returned by GetViewBuildings and GetViewBuildingsByFilter; Tag is marked
	/// optional.
	/// </summary>
	public class ViewBuilding
	{
		public long BuildingID;

		public long BaseID;

		public string Name;

		public string CachePath;

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public string Tag;
	}

	/// <summary>
	/// Model record read by GetViewBuildingModel and GetViewBuildingModels. BuildingId is nullable,
	/// while UploadDate is not.
	/// </summary>
	public class ViewBuildingModel
	{
		public long Id;

		public BuildingApiClient.UncommittedModelInfo UncommittedModelInfo;

		public string ModelExternalId;

		public string FileName;

		public System.DateTime UploadDate;

		public string PackagePath;

		public string GeometrySelection;

		public string FileExternalId;

		public long? BuildingId;

		public string BoundingVolume;

		public BuildingApiClient.DrawingInfo DrawingInfo;
	}

	/// <summary>
	/// A capture group's id and name, read by GetViewCaptureGroup and GetViewCaptureGroups.
	/// </summary>
	public class ViewCaptureGroup
	{
		public long ID;

		public string Name;
	}

	/// <summary>
	/// Level read back by GetViewLevels and carried inside LevelMapping; Elevation is nullable
	/// here.
	/// </summary>
	public class ViewLevel
	{
		public string Name;

		public string ExternalID;

		public double? Elevation;

		public string DefaultDrawingName;

		public string DefaultDrawingExternalID;

		public BuildingApiClient.LevelUserTypeEnum UserType;
	}

	/// <summary>
	/// Site as listed by GetViewSites; Applications holds ApplicationTypeEnum values, and ProxyUrl
	/// is marked optional.
	/// </summary>
	public class ViewSite
	{
		public long ID;

		public string Name;

		public System.Collections.Generic.List<BuildingApiClient.ApplicationTypeEnum> Applications;

		public long AdminSiteRightsID;

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public string ProxyUrl;
	}

	/// <summary>
	/// Stores the token and CAD program that CreateRequest adds to every later request. appId goes
	/// to the base constructor together with null and false, and apiVersion stays at its default of
	/// 1.
	/// </summary>
	public BuildingApiClient(string apiToken, BuildingApiClient.CadProgramEnum client, string appId) : base(appId, null, false)
	{
		this.apiToken = apiToken;
		this.cadProgram = client;
	}

	/// <summary>
	/// Every call in this class starts here. The descriptor is built from the request name,
	/// apiVersion and 1, then the token and CAD program are added. Callers chain their own
	/// AddAttribute or AddSerialized calls onto the returned descriptor.
	/// </summary>
	protected RemoteXmlClient.RequestDescriptor CreateRequest(string method)
	{
		RemoteXmlClient.RequestDescriptor request = new RemoteXmlClient.RequestDescriptor(method, this.apiVersion, 1);
		request.AddAttribute(ResourceStrings.LookupString(-337369096), this.apiToken);
		// In this class, enums, lists, DateTime, nullable longs and payload objects go through
		// AddSerialized, while strings, longs, ints and bools go through AddAttribute.
		request.AddSerialized<BuildingApiClient.CadProgramEnum>(ResourceStrings.LookupString(-337369101), this.cadProgram);
		return request;
	}

	/// <summary>
	/// Every read call has this shape. ExecuteRequest sends the built request, and its response
	/// goes to Deserializer.ReadValue together with the target type, the same two looked-up keys
	/// and the GetDbNull value used throughout. The object is then cast back; a null result passes
	/// the cast as null, and a value of another type throws InvalidCastException.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel> GetBoundingVolumesForModel(long modelId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337368567)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), modelId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Asks by site id alone; the ByFilter form below adds a filter attribute under the key that
	/// every filter parameter in this class shares.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.ViewBuilding> GetViewBuildings(long siteId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuilding>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuilding>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337368391)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Same site id key as GetViewBuildings plus the filter under a different request name; the
	/// filter string goes to AddAttribute as given.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.ViewBuilding> GetViewBuildingsByFilter(long siteId, string filter)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuilding>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuilding>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337368425)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Sends the name, the external ids as a serialized list, the filter, the building id and the
	/// resolveConflicts flag. The id list uses a different key from AllocateModelsByList, so
	/// changing only the request name would not turn one call into the other.
	/// </summary>
	public BuildingApiClient.ModelAllocationResult AllocateModelsByName(string name, System.Collections.Generic.List<string> externalIds, string filter, long buildingId, bool resolveConflicts)
	{
		return (BuildingApiClient.ModelAllocationResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.ModelAllocationResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369736)).AddAttribute(ResourceStrings.LookupString(-337369766), name).AddSerialized<System.Collections.Generic.List<string>>(ResourceStrings.LookupString(-337369787), externalIds).AddAttribute(ResourceStrings.LookupString(-337368333), filter).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute<bool>(ResourceStrings.LookupString(-337369847), resolveConflicts)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Like AllocateModelsByName without the name, with its own request name and list key; the
	/// filter, building id and flag keys are the same.
	/// </summary>
	public BuildingApiClient.ModelAllocationResult AllocateModelsByList(System.Collections.Generic.List<string> externalIds, string filter, long buildingId, bool resolveConflicts)
	{
		return (BuildingApiClient.ModelAllocationResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.ModelAllocationResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337368361)).AddSerialized<System.Collections.Generic.List<string>>(ResourceStrings.LookupString(-337369806), externalIds).AddAttribute(ResourceStrings.LookupString(-337368333), filter).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute<bool>(ResourceStrings.LookupString(-337369847), resolveConflicts)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Looks up one model by site id and external id; the result is cast to a single
	/// ViewBuildingModel, not a list.
	/// </summary>
	public BuildingApiClient.ViewBuildingModel GetViewBuildingModel(long siteId, string modelExternalId)
	{
		return (BuildingApiClient.ViewBuildingModel)this.Deserializer.ReadValue(typeof(BuildingApiClient.ViewBuildingModel), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369679)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337369712), modelExternalId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Lists models by building id and filter, using the building id key shared with the allocation
	/// calls.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel> GetViewBuildingModels(long buildingId, string filter)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369608)).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Write-only call: nothing is read from the response of ExecuteRequest, so the method returns
	/// nothing. The capture type, date and bounds are serialized, and the name, group id and
	/// external id are attributes.
	/// </summary>
	public void AddViewCapture(string captureName, long captureGroupId, string captureExternalId, BuildingApiClient.CaptureElementTypeEnum captureType, System.DateTime captureDate, BuildingApiClient.AppAABB bounds)
	{
		this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369638)).AddAttribute(ResourceStrings.LookupString(-337370051), captureName).AddAttribute<long>(ResourceStrings.LookupString(-337370065), captureGroupId).AddAttribute(ResourceStrings.LookupString(-337370083), captureExternalId).AddSerialized<BuildingApiClient.CaptureElementTypeEnum>(ResourceStrings.LookupString(-337370102), captureType).AddSerialized<System.DateTime>(ResourceStrings.LookupString(-337369991), captureDate).AddSerialized<BuildingApiClient.AppAABB>(ResourceStrings.LookupString(-337370011), bounds));
	}

	/// <summary>
	/// Finds one capture group by site id and name; GetViewCaptureGroups below returns every group
	/// the response lists for the site.
	/// </summary>
	public BuildingApiClient.ViewCaptureGroup GetViewCaptureGroup(long siteId, string captureGroupName)
	{
		return (BuildingApiClient.ViewCaptureGroup)this.Deserializer.ReadValue(typeof(BuildingApiClient.ViewCaptureGroup), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337370024)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337370042), captureGroupName)), ResourceStrings.LookupString(-337368502), null);
	}

	public System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup> GetViewCaptureGroups(long siteId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369927)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Sends the caller's LevelInfo list serialized under one key together with the building id,
	/// and reads back ViewLevel items whose Elevation may be null.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.ViewLevel> GetViewLevels(long buildingId, System.Collections.Generic.List<BuildingApiClient.LevelInfo> levels)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewLevel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewLevel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369954)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), buildingId).AddSerialized<System.Collections.Generic.List<BuildingApiClient.LevelInfo>>(ResourceStrings.LookupString(-337369983), levels)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Reads the levels and the elevation mappings for a building and filter in one LevelMapping
	/// object.
	/// </summary>
	public BuildingApiClient.LevelMapping GetLevelMapping(long buildingId, string filter)
	{
		return (BuildingApiClient.LevelMapping)this.Deserializer.ReadValue(typeof(BuildingApiClient.LevelMapping), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369866)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), buildingId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Sends the session string and, like AddViewCapture, ignores the response.
	/// </summary>
	public void DeleteApiSession(string session)
	{
		this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369896)).AddAttribute(ResourceStrings.LookupString(-337369905), session));
	}

	/// <summary>
	/// Has no parameters of its own, so the request holds only what CreateRequest adds.
	/// </summary>
	public System.Collections.Generic.List<BuildingApiClient.ViewSite> GetViewSites()
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewSite>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewSite>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369919))), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// buildingId is nullable, so it goes through AddSerialized&lt;long?&gt; instead of
	/// AddAttribute&lt;long&gt;, letting a caller send no building.
	/// </summary>
	public BuildingApiClient.SiteRestrictions GetSiteRestrictions(long siteId, long? buildingId)
	{
		return (BuildingApiClient.SiteRestrictions)this.Deserializer.ReadValue(typeof(BuildingApiClient.SiteRestrictions), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369298)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), siteId).AddSerialized<long?>(ResourceStrings.LookupString(-337369328), buildingId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Sends the building id, the whole 2D payload serialized as one value, and a filter. The
	/// building id key here is shared only with UploadBuildingModel3d.
	/// </summary>
	public BuildingApiClient.PluginUploadResult UploadBuildingModel2d(long buildingId, BuildingApiClient.BuildingModel2dUpload upload, string filter)
	{
		return (BuildingApiClient.PluginUploadResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.PluginUploadResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369224)).AddAttribute<long>(ResourceStrings.LookupString(-337369240), buildingId).AddSerialized<BuildingApiClient.BuildingModel2dUpload>(ResourceStrings.LookupString(-337369258), upload).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Same as the 2D upload, but with the 3D payload under its own key and no filter.
	/// </summary>
	public BuildingApiClient.PluginUploadResult UploadBuildingModel3d(long buildingId, BuildingApiClient.BuildingModel3dUpload upload)
	{
		return (BuildingApiClient.PluginUploadResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.PluginUploadResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369278)).AddAttribute<long>(ResourceStrings.LookupString(-337369240), buildingId).AddSerialized<BuildingApiClient.BuildingModel3dUpload>(ResourceStrings.LookupString(-337369167), upload)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Asks for count external ids for a site and reads back a plain list of strings; count is sent
	/// as given.
	/// </summary>
	public System.Collections.Generic.List<string> GetModelExternalIds(long siteId, int count)
	{
		return (System.Collections.Generic.List<string>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<string>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), this.ExecuteRequest(this.CreateRequest(ResourceStrings.LookupString(-337369187)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute<int>(ResourceStrings.LookupString(-337369212), count)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// The async forms mirror the blocking ones above with the same request names and keys,
	/// swapping ExecuteRequest for an awaited FetchXmlAsync. CreateRequest and the chained adds run
	/// before the first await, and ReadValue runs after the response arrives. Any exception thrown
	/// along the way is stored in the returned Task, and a change to a request in one form needs
	/// the same change in its twin.
	/// </summary>
	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel>> GetBoundingVolumesForModelAsync(long modelId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.BoundingVolumeForModel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337368567)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), modelId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Mirrors GetViewBuildings, with the cast applied after the awaited fetch.
	/// </summary>
	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewBuilding>> GetViewBuildingsAsync(long siteId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuilding>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuilding>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337368391)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Mirrors GetViewBuildingsByFilter, with the same site id and filter keys.
	/// </summary>
	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewBuilding>> GetViewBuildingsByFilterAsync(long siteId, string filter)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuilding>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuilding>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337368425)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Keeps the list key of AllocateModelsByName, which differs from the one
	/// AllocateModelsByListAsync uses.
	/// </summary>
	public async System.Threading.Tasks.Task<BuildingApiClient.ModelAllocationResult> AllocateModelsByNameAsync(string name, System.Collections.Generic.List<string> externalIds, string filter, long buildingId, bool resolveConflicts)
	{
		return (BuildingApiClient.ModelAllocationResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.ModelAllocationResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369736)).AddAttribute(ResourceStrings.LookupString(-337369766), name).AddSerialized<System.Collections.Generic.List<string>>(ResourceStrings.LookupString(-337369787), externalIds).AddAttribute(ResourceStrings.LookupString(-337368333), filter).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute<bool>(ResourceStrings.LookupString(-337369847), resolveConflicts)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Mirrors AllocateModelsByList, so the name-based list key must not be used here.
	/// </summary>
	public async System.Threading.Tasks.Task<BuildingApiClient.ModelAllocationResult> AllocateModelsByListAsync(System.Collections.Generic.List<string> externalIds, string filter, long buildingId, bool resolveConflicts)
	{
		return (BuildingApiClient.ModelAllocationResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.ModelAllocationResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337368361)).AddSerialized<System.Collections.Generic.List<string>>(ResourceStrings.LookupString(-337369806), externalIds).AddAttribute(ResourceStrings.LookupString(-337368333), filter).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute<bool>(ResourceStrings.LookupString(-337369847), resolveConflicts)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Returns a single model, mirroring GetViewBuildingModel.
	/// </summary>
	public async System.Threading.Tasks.Task<BuildingApiClient.ViewBuildingModel> GetViewBuildingModelAsync(long siteId, string modelExternalId)
	{
		return (BuildingApiClient.ViewBuildingModel)this.Deserializer.ReadValue(typeof(BuildingApiClient.ViewBuildingModel), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369679)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337369712), modelExternalId)), ResourceStrings.LookupString(-337368502), null);
	}

	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel>> GetViewBuildingModelsAsync(long buildingId, string filter)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewBuildingModel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369608)).AddAttribute<long>(ResourceStrings.LookupString(-337369828), buildingId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Awaits FetchXmlAsync only for completion; its result is not read, so the Task carries no
	/// value.
	/// </summary>
	public async System.Threading.Tasks.Task AddViewCaptureAsync(string captureName, long captureGroupId, string captureExternalId, BuildingApiClient.CaptureElementTypeEnum captureType, System.DateTime captureDate, BuildingApiClient.AppAABB bounds)
	{
		await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369638)).AddAttribute(ResourceStrings.LookupString(-337370051), captureName).AddAttribute<long>(ResourceStrings.LookupString(-337370065), captureGroupId).AddAttribute(ResourceStrings.LookupString(-337370083), captureExternalId).AddSerialized<BuildingApiClient.CaptureElementTypeEnum>(ResourceStrings.LookupString(-337370102), captureType).AddSerialized<System.DateTime>(ResourceStrings.LookupString(-337369991), captureDate).AddSerialized<BuildingApiClient.AppAABB>(ResourceStrings.LookupString(-337370011), bounds));
	}

	public async System.Threading.Tasks.Task<BuildingApiClient.ViewCaptureGroup> GetViewCaptureGroupAsync(long siteId, string captureGroupName)
	{
		return (BuildingApiClient.ViewCaptureGroup)this.Deserializer.ReadValue(typeof(BuildingApiClient.ViewCaptureGroup), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337370024)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute(ResourceStrings.LookupString(-337370042), captureGroupName)), ResourceStrings.LookupString(-337368502), null);
	}

	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup>> GetViewCaptureGroupsAsync(long siteId)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewCaptureGroup>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369927)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Serializes the LevelInfo list before the await, so changes the caller makes to that list
	/// after this call returns are not part of the request.
	/// </summary>
	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewLevel>> GetViewLevelsAsync(long buildingId, System.Collections.Generic.List<BuildingApiClient.LevelInfo> levels)
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewLevel>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewLevel>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369954)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), buildingId).AddSerialized<System.Collections.Generic.List<BuildingApiClient.LevelInfo>>(ResourceStrings.LookupString(-337369983), levels)), ResourceStrings.LookupString(-337368502), null);
	}

	public async System.Threading.Tasks.Task<BuildingApiClient.LevelMapping> GetLevelMappingAsync(long buildingId, string filter)
	{
		return (BuildingApiClient.LevelMapping)this.Deserializer.ReadValue(typeof(BuildingApiClient.LevelMapping), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369866)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), buildingId).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Like AddViewCaptureAsync, this awaits the fetch and ignores its result.
	/// </summary>
	public async System.Threading.Tasks.Task DeleteApiSessionAsync(string session)
	{
		await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369896)).AddAttribute(ResourceStrings.LookupString(-337369905), session));
	}

	public async System.Threading.Tasks.Task<System.Collections.Generic.List<BuildingApiClient.ViewSite>> GetViewSitesAsync()
	{
		return (System.Collections.Generic.List<BuildingApiClient.ViewSite>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<BuildingApiClient.ViewSite>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369919))), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// buildingId stays nullable and serialized, as in GetSiteRestrictions.
	/// </summary>
	public async System.Threading.Tasks.Task<BuildingApiClient.SiteRestrictions> GetSiteRestrictionsAsync(long siteId, long? buildingId)
	{
		return (BuildingApiClient.SiteRestrictions)this.Deserializer.ReadValue(typeof(BuildingApiClient.SiteRestrictions), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369298)).AddAttribute<long>(ResourceStrings.LookupString(-337368475), siteId).AddSerialized<long?>(ResourceStrings.LookupString(-337369328), buildingId)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Mirrors UploadBuildingModel2d, with the payload and filter under the same keys.
	/// </summary>
	public async System.Threading.Tasks.Task<BuildingApiClient.PluginUploadResult> UploadBuildingModel2dAsync(long buildingId, BuildingApiClient.BuildingModel2dUpload upload, string filter)
	{
		return (BuildingApiClient.PluginUploadResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.PluginUploadResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369224)).AddAttribute<long>(ResourceStrings.LookupString(-337369240), buildingId).AddSerialized<BuildingApiClient.BuildingModel2dUpload>(ResourceStrings.LookupString(-337369258), upload).AddAttribute(ResourceStrings.LookupString(-337368333), filter)), ResourceStrings.LookupString(-337368502), null);
	}

	public async System.Threading.Tasks.Task<BuildingApiClient.PluginUploadResult> UploadBuildingModel3dAsync(long buildingId, BuildingApiClient.BuildingModel3dUpload upload)
	{
		return (BuildingApiClient.PluginUploadResult)this.Deserializer.ReadValue(typeof(BuildingApiClient.PluginUploadResult), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369278)).AddAttribute<long>(ResourceStrings.LookupString(-337369240), buildingId).AddSerialized<BuildingApiClient.BuildingModel3dUpload>(ResourceStrings.LookupString(-337369167), upload)), ResourceStrings.LookupString(-337368502), null);
	}

	/// <summary>
	/// Mirrors GetModelExternalIds; the string list is read only after the awaited fetch completes.
	/// </summary>
	public async System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetModelExternalIdsAsync(long siteId, int count)
	{
		return (System.Collections.Generic.List<string>)this.Deserializer.ReadValue(typeof(System.Collections.Generic.List<string>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), await this.FetchXmlAsync(this.CreateRequest(ResourceStrings.LookupString(-337369187)).AddAttribute<long>(ResourceStrings.LookupString(-337368414), siteId).AddAttribute<int>(ResourceStrings.LookupString(-337369212), count)), ResourceStrings.LookupString(-337368502), null);
	}
}

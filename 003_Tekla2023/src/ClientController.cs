/*
 * Adapts one ValidatedRecord client to the ICalbedexApiService interface. Each method converts its
 * arguments to the client's Allocation types, makes a single call on the client, and maps the
 * result back through static converters. Synchronous methods convert results directly.
 * Asynchronous ones attach a ContinueWith continuation that converts the completed task's Result.
 * The only shared state is the client built in the constructor, and calls need no particular
 * order.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class ViewerDataClient : ICalbedexApiService
{
	/// <summary>
	/// Created once in the constructor and reused by every call, so all requests share its server
	/// URL, token and timeout.
	/// </summary>
	private readonly ValidatedRecord _client;

	public ViewerDataClient(string serverURL, CadProgram cadProgram, string token, TimeSpan? httpRequestTimeout = null)
	{
		// The CAD program is converted by ProgramConverter before it reaches the client. A null
		// timeout is passed through unchanged.
		_client = new ValidatedRecord(serverURL, ProgramConverter.kql(cadProgram), token, httpRequestTimeout);
	}

	public List<ProfileData> GetMappingsFor(long orderId, List<LevelRequest> levels)
	{
		// A null levels argument stays null rather than becoming an empty list, so the client
		// receives null. An empty list converts to an empty list.
		List<Allocation.LevelInfo> list = null;
		if (levels != null)
		{
			list = levels.ConvertAll((LevelRequest level) => bcr.oce(level));
		}
		// Results are converted one element at a time, so the output list keeps the client's order
		// and count.
		return _client.gao(orderId, list).ConvertAll((Allocation.ViewLevel level) => bbn.nxq(level));
	}

	public List<BuildingView> GetLevels(long orderId)
	{
		return _client.gaf(orderId).ConvertAll((Allocation.ViewBuilding building) => bnp.qrk(building));
	}

	public List<BuildingView> GetLevelsByName(long orderId, string levelId)
	{
		return _client.gag(orderId, levelId).ConvertAll((Allocation.ViewBuilding building) => bnp.qrk(building));
	}

	public AllocationResultModel CreateDocument(string viewId, List<string> ids, string appKey, long orderId, bool useSelectionSet)
	{
		return ModelAllocationExtensions.ToAllocationResult(_client.gah(viewId, ids, appKey, orderId, useSelectionSet));
	}

	public BuildingModelView GetBuildingModel(long orderId, string buildingId)
	{
		return bnq.qrl(_client.gaj(orderId, buildingId));
	}

	public List<BuildingModelView> GetUserSettings(long orderId, string levelId)
	{
		return _client.gak(orderId, levelId).ConvertAll((Allocation.ViewBuildingModel model) => bnq.qrl(model));
	}

	public List<BoundingVolume> GetNotifications(long orderId)
	{
		// Converted volumes that come back null are dropped. For example, five volumes where two
		// convert to null give a list of three, so the count can differ from the client's result.
		return (from volume in _client.gae(orderId).ConvertAll((Allocation.BoundingVolumeForModel volume) => aps.lgo(volume))
			where volume != null
			select volume).ToList();
	}

	public void UploadFile(string model, long orderId, string appKey, CaptureKind status, DateTime time, Bounds3D fileType)
	{
		// The status and bounds are converted before forwarding. Nothing is returned, so any
		// failure can only surface as an exception from the client call.
		_client.gal(model, orderId, appKey, bbf.nvg(status), time, BoundsExtensions.ToAppAabb(fileType));
	}

	public NamedRecord GetPropertyValue(long orderId, string viewId)
	{
		return aor.lbi(_client.gam(orderId, viewId));
	}

	public List<NamedRecord> GetCaptureGroups(long orderId)
	{
		return _client.gan(orderId).ConvertAll((Allocation.ViewCaptureGroup group) => aor.lbi(group));
	}

	public UploadPlan GetFileContent(long orderId, string appKey = null)
	{
		return LevelMappingExtensions.ToModel(_client.gap(orderId, appKey));
	}

	public void DeleteItem(string model)
	{
		_client.gaq(model);
	}

	public List<SiteView> GetSites()
	{
		return _client.gar().ConvertAll((Allocation.ViewSite site) => awr.mxb(site));
	}

	public StatusFlags GetPropertyData(long siteId, long? buildingId)
	{
		return ju.ely(_client.gas(siteId, buildingId));
	}

	public RangeRecord GetUploadStatus(long orderId, axi type, string filePath)
	{
		return lq.evj(_client.gat(orderId, bgx.oxd(type), filePath));
	}

	public RangeRecord GetTransferStatus(long orderId, TileGrid content)
	{
		return lq.evj(_client.gau(orderId, ModelUploadMapping.ToModel3dUpload(content)));
	}

	public List<string> GetFileIds(long orderId, RowCounter type)
	{
		// The RowCounter is reduced to its GetValue result before the call, while GetNamesAsync
		// takes the raw int.
		return _client.gav(orderId, type.GetValue());
	}

	public Task<List<ProfileData>> GetLevelsAsync(long orderId, List<LevelRequest> levels)
	{
		// levels?.ConvertAll keeps a null levels argument null, as in GetMappingsFor. The
		// continuation reads task.Result, so if the client task faults or is cancelled, Result
		// throws an AggregateException and the returned task faults with it wrapped. A cancelled
		// call is therefore not reported as cancelled.
		return _client.gbg(orderId, levels?.ConvertAll((LevelRequest level) => bcr.oce(level))).ContinueWith((Task<List<Allocation.ViewLevel>> task) => task.Result.ConvertAll((Allocation.ViewLevel level) => bbn.nxq(level)));
	}

	public Task<List<BuildingView>> GetBuildingsAsync(long orderId)
	{
		return _client.gax(orderId).ContinueWith((Task<List<Allocation.ViewBuilding>> task) => task.Result.ConvertAll((Allocation.ViewBuilding building) => bnp.qrk(building)));
	}

	public Task<List<BuildingView>> GetBuildingsByFilterAsync(long orderId, string levelId)
	{
		return _client.gay(orderId, levelId).ContinueWith((Task<List<Allocation.ViewBuilding>> task) => task.Result.ConvertAll((Allocation.ViewBuilding building) => bnp.qrk(building)));
	}

	public Task<AllocationResultModel> AllocateModelAsync(CadProgram cadProgram, List<string> ids, string appKey, long orderId, bool useSelectionSet)
	{
		// Only ids, appKey, orderId and useSelectionSet reach the client.
		return _client.gba(ids, appKey, orderId, useSelectionSet).ContinueWith((Task<Allocation.ModelAllocationResult> task) => ModelAllocationExtensions.ToAllocationResult(task.Result));
	}

	public Task<BuildingModelView> GetBuildingModelAsync(long orderId, string buildingId)
	{
		return _client.gbb(orderId, buildingId).ContinueWith((Task<Allocation.ViewBuildingModel> task) => bnq.qrl(task.Result));
	}

	public Task<List<BuildingModelView>> GetBuildingModelsAsync(long orderId, string levelId)
	{
		return _client.gbc(orderId, levelId).ContinueWith((Task<List<Allocation.ViewBuildingModel>> task) => task.Result.ConvertAll((Allocation.ViewBuildingModel model) => bnq.qrl(model)));
	}

	public Task UpdateRecordAsync(string model, long orderId, string appKey, CaptureKind status, DateTime time, Bounds3D fileType)
	{
		// The client's task is returned as is, without a continuation, so its faults and
		// cancellation reach the caller directly.
		return _client.gbd(model, orderId, appKey, bbf.nvg(status), time, BoundsExtensions.ToAppAabb(fileType));
	}

	public Task<NamedRecord> GetCaptureGroupAsync(long orderId, string viewId)
	{
		return _client.gbe(orderId, viewId).ContinueWith((Task<Allocation.ViewCaptureGroup> task) => aor.lbi(task.Result));
	}

	public Task<List<NamedRecord>> GetCaptureGroupsAsync(long orderId)
	{
		return _client.gbf(orderId).ContinueWith((Task<List<Allocation.ViewCaptureGroup>> task) => task.Result.ConvertAll((Allocation.ViewCaptureGroup group) => aor.lbi(group)));
	}

	public Task<UploadPlan> GetLevelMappingAsync(long orderId, string appKey)
	{
		return _client.gbh(orderId, appKey).ContinueWith((Task<Allocation.LevelMapping> task) => LevelMappingExtensions.ToModel(task.Result));
	}

	public Task DeleteItemAsync(string model)
	{
		// Returned directly like UpdateRecordAsync, with no result to convert.
		return _client.gbi(model);
	}

	public Task<List<SiteView>> GetSitesAsync()
	{
		return _client.gbj().ContinueWith((Task<List<Allocation.ViewSite>> task) => task.Result.ConvertAll((Allocation.ViewSite site) => awr.mxb(site)));
	}

	public Task<StatusFlags> GetSiteRestrictionsAsync(long siteId, long? buildingId)
	{
		return _client.gbk(siteId, buildingId).ContinueWith((Task<Allocation.SiteRestrictions> task) => ju.ely(task.Result));
	}

	public Task<RangeRecord> UploadPackageAsync(long orderId, TileGrid content)
	{
		// ToModel3dUpload runs synchronously before the client is called, so a conversion error
		// throws from this method instead of faulting the returned task.
		return _client.gbm(orderId, ModelUploadMapping.ToModel3dUpload(content)).ContinueWith((Task<Allocation.PluginUploadResult> task) => lq.evj(task.Result));
	}

	public Task<List<string>> GetNamesAsync(long orderId, int type)
	{
		// The client's list of strings needs no mapping and is returned as the client produced it.
		return _client.gbn(orderId, type);
	}
}

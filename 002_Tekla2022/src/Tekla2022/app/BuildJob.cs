using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The CAD service client of the export wizard pages and their progress window: the built ChangeSummary.UploadClient
/// (the same service calls), whose answers these pages read as the PluginCore.RPC models.
/// </summary>
internal sealed class BuildJob : ChangeSummary.UploadClient
{
    public BuildJob(string address, string credentials)
        : base(credentials, CADServiceCommandsCADProgramEnum.Tekla, address)
    {
    }

    public new List<PluginCore.RPC.ViewSite> GetSites()
    {
        return Read<List<PluginCore.RPC.ViewSite>>(CreateRequest(StringTable.Get(2140960958)));
    }

    public new List<PluginCore.RPC.ViewBuilding> GetBuildings(int siteId)
    {
        return Read<List<PluginCore.RPC.ViewBuilding>>(CreateRequest(StringTable.Get(2140960965))
            .AddAttribute(StringTable.Get(2140961646), siteId));
    }

    public new List<PluginCore.RPC.ViewBuildingModel> GetBuildingModels(int buildingId)
    {
        return Read<List<PluginCore.RPC.ViewBuildingModel>>(CreateRequest(StringTable.Get(2140961773))
            .AddAttribute(StringTable.Get(2140961685), buildingId));
    }

    public new PluginCore.RPC.BuildingStatus GetBuildingStatus(int buildingId)
    {
        return Read<PluginCore.RPC.BuildingStatus>(CreateRequest(StringTable.Get(2140961668))
            .AddAttribute(StringTable.Get(2140961685), buildingId));
    }

    public new PluginCore.RPC.ExportSettings GetExportSettings(int siteId, string buildingName, string modelName, int modelId)
    {
        return Read<PluginCore.RPC.ExportSettings>(CreateRequest(StringTable.Get(2140960887))
            .AddAttribute(StringTable.Get(2140961646), siteId)
            .AddAttribute(StringTable.Get(2140960799), buildingName)
            .AddAttribute(StringTable.Get(2140961366), modelName)
            .AddAttribute(StringTable.Get(2140960845), modelId));
    }

    public new PluginCore.RPC.DrawingExportSettings GetDrawingExportSettings(int buildingId, int? modelId)
    {
        return Read<PluginCore.RPC.DrawingExportSettings>(CreateRequest(StringTable.Get(2140961708))
            .AddAttribute(StringTable.Get(2140961685), buildingId)
            .AddSerialized(StringTable.Get(2140960845), modelId));
    }

    /// <summary>The building's restrictions for a building model (whether it takes levels): UploadClient.GetSiteRestrictions.</summary>
    public PluginCore.RPC.SiteRestrictions GetBuilding(int buildingId, int? buildingModelId)
    {
        return Read<PluginCore.RPC.SiteRestrictions>(CreateRequest(StringTable.Get(2140961006))
            .AddAttribute(StringTable.Get(2140961685), buildingId)
            .AddSerialized(StringTable.Get(2140960916), buildingModelId));
    }

    /// <summary>The building model that an export goes to: UploadClient.GetBuildingModelSelection.</summary>
    public PluginCore.RPC.BuildingModelSelection SelectBuildingModel(int siteId, int buildingId, int? modelId, string externalId, string modelName)
    {
        return Read<PluginCore.RPC.BuildingModelSelection>(CreateRequest(StringTable.Get(2140961194))
            .AddAttribute(StringTable.Get(2140961646), siteId)
            .AddAttribute(StringTable.Get(2140961685), buildingId)
            .AddSerialized(StringTable.Get(2140960845), modelId)
            .AddAttribute(StringTable.Get(2140962381), externalId)
            .AddAttribute(StringTable.Get(2140961366), modelName));
    }

    private T Read<T>(RequestDescriptor request)
    {
        XElement response = ExecuteRequest(request);
        return (T)Deserializer.ReadValue(typeof(T), StringTable.Get(2140961558), XElementSerializer.GetDbNull(), response, StringTable.Get(2140961538), null);
    }
}

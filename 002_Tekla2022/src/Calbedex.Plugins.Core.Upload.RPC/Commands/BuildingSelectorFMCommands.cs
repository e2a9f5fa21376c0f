/*
 * Has the same commit-handler shape as the plain building selector, but is backed by
 * FMBuildingService and lists FM buildings. It also links an FM building to its BIM building
 * record.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class BuildingSelectorFMCommands(FMBuildingService instance) : ServiceCommands, ICommitHandler<PluginWeb_BuildingCommitData, List<PluginWeb_FMBuilding>>
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374243); }
    }

    #region Initialize

    public List<PluginWeb_FMBuilding> Initialize()
    {
        return instance.LoadBuildings();
    }

    #endregion Initialize

    #region CanCommit

    public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
    {
        return instance.IsValidBuilding(pluginWebBuildingModelData.Building);
    }

    #endregion CanCommit

    #region Commit

    public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
    {
        instance.SendBuilding(pluginWebBuildingModelData.Building);
    }

    #endregion Commit

    /// <summary>
    /// Changes the passed object in place and returns that same instance. It first resolves a
    /// missing base id from MasterId, then builds the BIM building from that id. If no id can be
    /// found, BimBuilding is left as it was.
    /// </summary>
    public PluginWeb_FMBuilding GetBuildingInBim(PluginWeb_FMBuilding fmBuilding)
    {
        // Both null and zero count as unset. For example, an id of 0 with MasterId 42 triggers a
        // lookup by 42, and the lookup result replaces the id.
        if (!fmBuilding.BimBuildingBaseId.HasValue || (long)fmBuilding.BimBuildingBaseId.Value == 0)
        {
            fmBuilding.BimBuildingBaseId = (LongId?)instance.GetBuildingBaseIdByMasterId(fmBuilding.MasterId);
        }

        // The lookup can yield null, and in that case no BIM building is created.
        if (!fmBuilding.BimBuildingBaseId.HasValue) return fmBuilding;

        var building = instance.CreatePluginWebBuilding((long)fmBuilding.BimBuildingBaseId.Value);

        fmBuilding.BimBuilding = building;
        
        return fmBuilding;
    }
}

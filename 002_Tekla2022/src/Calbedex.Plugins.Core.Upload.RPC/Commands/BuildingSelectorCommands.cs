/*
 * Bridges building selection to BuildingListProvider. Initialize loads the building list,
 * CanCommit validates the Building carried in the commit data, and Commit sends that same
 * Building. Only the Building property of the commit data is read.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class BuildingSelectorCommands(BuildingListProvider instance) : ServiceCommands, ICommitHandler<PluginWeb_BuildingCommitData, List<PluginWeb_Building>>
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374208); }
    }

    #region Commit

    public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
    {
        // Commit does not check validity again, so it sends whatever Building it is given.
        instance.SendBuilding(pluginWebBuildingCommitData.Building);
    }

    #endregion Commit

    #region CanCommit

    public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
    {
        return instance.IsValidBuilding(pluginWebBuildingCommitData.Building);
    }

    #endregion CanCommit

    #region Initialize

    public List<PluginWeb_Building> Initialize()
    {
        return instance.LoadBuildings();
    }

    #endregion Initialize
}

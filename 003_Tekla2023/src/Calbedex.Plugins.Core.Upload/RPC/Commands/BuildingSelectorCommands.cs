/*
 * Command group for picking the export scope building. Initialize lists buildings from the
 * selector, CanCommit asks whether the commit data's Building can be exported, and Commit sets
 * that building as the export scope area.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    class BuildingSelectorCommands : CommandsBase, ICommitter<PluginWeb_BuildingCommitData,List<PluginWeb_Building>>
    {
        private readonly BuildingSelector _instance;

        internal BuildingSelectorCommands(BuildingSelector instance) => _instance = instance;

        public override string CommandsNamespace => "BuildingSelectorCommands";

        public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
        {
            // Only the Building of the commit data is used, and Commit does not rerun the
            // CanCommit check.
            _instance.SetExportScopeArea(pluginWebBuildingCommitData.Building);
        }

        public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
        {
            return _instance.protected_CanExport(pluginWebBuildingCommitData.Building);
        }

        public List<PluginWeb_Building> Initialize()
        {
            return _instance.protected_GetExportScopeAreaList();
        }
    }
}

/*
 * Serves a building picker on the remote side by delegating to a BuildingSelectionStep. Initialize
 * loads the buildings, CanCommit validates the chosen building from the commit data, and Commit
 * stores it on the step.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class BuildingSelectorCommands : ServiceCommands,
        ICommitHandler<PluginWeb_BuildingCommitData, List<PluginWeb_Building>>
    {
        private readonly BuildingSelectionStep _instance;

        internal BuildingSelectorCommands(BuildingSelectionStep instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => ResourceStrings.LookupString(-337316638);

        public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
        {
            _instance.SetBuilding(pluginWebBuildingCommitData.Building);
        }

        /// <summary>
        /// Only the Building member of the commit data is read, both here and in Commit. A null
        /// argument throws when it is dereferenced.
        /// </summary>
        public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingCommitData)
        {
            return _instance.ValidateAndSetBuilding(pluginWebBuildingCommitData.Building);
        }

        public List<PluginWeb_Building> Initialize()
        {
            return _instance.LoadBuildings();
        }
    }
}

/*
 * Exposes building selection under the "plugins.upload" namespace by forwarding every call to the
 * IBuildingSelectorService given to the constructor. The class itself holds no state.
 */
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.Internal.RPC;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
    internal class BuildingSelectorCommands : CommandBase, ICommandSet<BuildingModel, List<BuildingModel>>
    {
        private readonly IBuildingSelectorService _instance;

        internal BuildingSelectorCommands(IBuildingSelectorService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => "plugins.upload";

        /// <summary>
        /// Returns whatever list the service resolves for buildingId and does no filtering or null
        /// check of its own.
        /// </summary>
        public List<PluginWeb_ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            return _instance.ResolveBuildingModels(buildingId);
        }
        public void Commit(BuildingModel obj) => _instance.Commit(obj);
        public bool CanCommit(BuildingModel obj) => _instance.CanCommit(obj);
        public List<BuildingModel> Initialize() => _instance.Initialize();
    }
}

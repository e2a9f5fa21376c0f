using PluginCore.Shared.Interfaces;
using PluginCore.Upload.Internal.Backend;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
    using PluginCore.Shared.Models;

    internal class BuildingSelectorCommands : ServiceCommands, ICommitHandler<BuildingModel, List<BuildingModel>>
    {
        private readonly BuildingSelector _instance;

        internal BuildingSelectorCommands(BuildingSelector instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace { get; } = "PluginCore.Upload.RPC.Commands";
        public List<PluginWeb_ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            return _instance.GetBuildingModels(buildingId);
        }

        public void Commit(BuildingModel obj)
        {
            _instance.Commit(obj);
        }

        public bool CanCommit(BuildingModel obj)
        {
            return _instance.CanCommit(obj);
        }

        public List<BuildingModel> Initialize()
        {
            return _instance.Initialize();
        }
    }
}

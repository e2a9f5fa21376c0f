using PluginCore.RPC;
using System.Collections.Generic;
using System.Linq;

namespace PluginCore.Upload.Internal.Backend
{
    using PluginCore.Shared.Models;

    /// <summary> The building step of the PluginCore upload (BuildingSelectorCommands): offers the project's buildings
    /// and the models of each, and keeps the building that the page commits. </summary>
    internal class BuildingSelector
    {
        private readonly List<BuildingModel> _buildings;

        private readonly List<ViewBuildingModel> _models;

        private BuildingModel _selected;

        internal BuildingSelector(IEnumerable<BuildingModel> buildings, IEnumerable<ViewBuildingModel> models)
        {
            _buildings = buildings.ToList();
            _models = models.ToList();
        }

        public List<BuildingModel> Initialize()
        {
            return _buildings.ToList();
        }

        public List<PluginWeb_ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            return _models.Where(m => m.BuildingID == buildingId).Select(PluginWeb_ViewBuildingModel.From).ToList();
        }

        public bool CanCommit(BuildingModel obj)
        {
            return obj != null && _buildings.Any(b => b.BuildingID == obj.BuildingID);
        }

        public void Commit(BuildingModel obj)
        {
            _selected = _buildings.First(b => b.BuildingID == obj.BuildingID);
        }
    }
}

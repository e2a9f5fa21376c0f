/*
 * Serves a picker of FM buildings by delegating to an FMBuildingSelector. It follows the same
 * Initialize, CanCommit and Commit flow as the plain building selector. It also adds a lookup that
 * links an FM building to its Bim building.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class BuildingSelectorFMCommands : ServiceCommands,
        ICommitHandler<PluginWeb_BuildingCommitData, List<PluginWeb_FMBuilding>>
    {
        private readonly FMBuildingSelector _instance;

        internal BuildingSelectorFMCommands(FMBuildingSelector instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => ResourceStrings.LookupString(-337316671);

        public List<PluginWeb_FMBuilding> Initialize()
        {
            return _instance.LoadBuildings();
        }

        public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
        {
            return _instance.ValidateAndSetBuilding(pluginWebBuildingModelData.Building);
        }

        public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
        {
            _instance.SetBuilding(pluginWebBuildingModelData.Building);
        }

        /// <summary>
        /// Treats a null or zero base id as missing and looks it up by the building's MasterId. If
        /// that lookup still yields null, the object is returned without a linked building. For
        /// example, an id of 0 with a lookup result of 42 sets the id to 42 and BimBuilding to
        /// GetBuildingById(42). The argument itself is changed and then returned.
        /// </summary>
        public PluginWeb_FMBuilding GetBuildingInBim(PluginWeb_FMBuilding fmBuilding)
        {
            if (fmBuilding.BimBuildingBaseId == null || fmBuilding.BimBuildingBaseId == 0)
            {
                fmBuilding.BimBuildingBaseId = _instance.GetBimBuildingBaseId(fmBuilding.MasterId);
            }

            if (fmBuilding.BimBuildingBaseId == null) return fmBuilding;
            fmBuilding.BimBuilding = _instance.GetBuildingById(fmBuilding.BimBuildingBaseId.Value);

            return fmBuilding;
        }
    }
}

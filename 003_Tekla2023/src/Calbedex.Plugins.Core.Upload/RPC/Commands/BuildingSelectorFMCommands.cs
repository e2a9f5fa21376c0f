/*
 * Runs the same list, check and commit flow as the building selector, but for FM buildings on an
 * FMBuildingSelector. It adds GetBuildingInBim, which fills in the BIM building for an FM
 * building.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    class BuildingSelectorFMCommands : CommandsBase, ICommitter<PluginWeb_BuildingCommitData, List<PluginWeb_FMBuilding>>
    {
        private readonly FMBuildingSelector _instance;

        internal BuildingSelectorFMCommands(FMBuildingSelector instance) => _instance = instance;

        public override string CommandsNamespace => "BuildingSelectorFMCommands";


        public List<PluginWeb_FMBuilding> Initialize()
        {
            return _instance.protected_GetExportScopeAreaList();
        }

        public bool CanCommit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
        {
            return _instance.protected_CanExport(pluginWebBuildingModelData.Building);
        }

        public void Commit(PluginWeb_BuildingCommitData pluginWebBuildingModelData)
        {
            _instance.SetExportScopeArea(pluginWebBuildingModelData.Building);
        }

        public PluginWeb_FMBuilding GetBuildingInBim(PluginWeb_FMBuilding fmBuilding)
        {
            // Zero is treated like null, so in either case the id is looked up again from
            // MasterId.
            if (fmBuilding.BimBuildingBaseId == null || fmBuilding.BimBuildingBaseId == 0)
                fmBuilding.BimBuildingBaseId = _instance.GetBimBuilding(fmBuilding.MasterId);

            // If the lookup also returns null, the building comes back without a BimBuilding.
            if (fmBuilding.BimBuildingBaseId == null)
                return fmBuilding;

            // The argument itself is updated and returned, so the caller's object gains both the
            // id and BimBuilding.
            fmBuilding.BimBuilding = _instance.GetBuildingBim2FmInDatabase((long)fmBuilding.BimBuildingBaseId.Value);
            return fmBuilding;
        }
    }
}

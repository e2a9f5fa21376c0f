/*
 * Copies a BuildingModelSelection between the CADClient type and the internal model, in both
 * directions, returning null for null input. BuildingModelExternalId, ShowMsgBox, DisplayMessage
 * and Title are assigned directly with no conversion, so the two methods differ only in which type
 * they construct.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using InternalModels = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class BuildingModelSelectionMapper
    {
        public static InternalModels.BuildingModelSelection? MapToInternal(
            this CadPluginsClient.BuildingModelSelection? buildingModelSelection)
            => buildingModelSelection != null
                ? new InternalModels.BuildingModelSelection
                {
                    BuildingModelExternalId =
                        buildingModelSelection.BuildingModelExternalId,
                    ShowMsgBox = buildingModelSelection.ShowMsgBox,
                    DisplayMessage = buildingModelSelection.DisplayMessage,
                    Title = buildingModelSelection.Title,
                }
                : null;

        /// <summary>
        /// The BimEntry name marks the CADClient direction. This matches the other MapToBimEntry
        /// methods in these mappers, all of which produce CADClient types.
        /// </summary>
        public static CadPluginsClient.BuildingModelSelection? MapToBimEntry(
            this InternalModels.BuildingModelSelection? buildingModelSelection)
            => buildingModelSelection != null
                ? new CadPluginsClient.BuildingModelSelection
                {
                    BuildingModelExternalId =
                        buildingModelSelection.BuildingModelExternalId,
                    ShowMsgBox = buildingModelSelection.ShowMsgBox,
                    DisplayMessage = buildingModelSelection.DisplayMessage,
                    Title = buildingModelSelection.Title,
                }
                : null;
    }
}

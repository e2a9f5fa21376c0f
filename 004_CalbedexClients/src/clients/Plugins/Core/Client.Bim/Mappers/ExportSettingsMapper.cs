/*
 * Translates export selection settings between the CADClient type and the internal model in both
 * directions. These are the site, building and model identifiers and names, plus a conflict
 * message. Each direction copies the same six properties and returns null for a null input.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ExportSettingsMapper
    {
        /// <summary>
        /// The identifier properties change suffix casing, so SelectedSiteID becomes
        /// SelectedSiteId. Name and message properties keep their names. A property added to either
        /// type must be added here and in MapToBimEntry, or it is silently lost in that direction.
        /// </summary>
        public static Models.ExportSettings MapToInternal(this CADClient.ExportSettings exportSettings)
        {
            if (exportSettings == null)
            {
                return null;
            }
            var mappedObject = new Models.ExportSettings()
            {
                SelectedSiteId = exportSettings.SelectedSiteID,
                SelectedBuildingId = exportSettings.SelectedBuildingID,
                SelectedBuildingName = exportSettings.SelectedBuildingName,
                SelectedModelId = exportSettings.SelectedModelID,
                SelectedModelName = exportSettings.SelectedModelName,
                ModelConflictMessage = exportSettings.ModelConflictMessage,
            };
            return mappedObject;
        }

        /// <summary>
        /// Mirror of MapToInternal, so a round trip through the model reproduces all six values.
        /// </summary>
        public static CADClient.ExportSettings MapToBimEntry(this Models.ExportSettings exportSettings)
        {
            if (exportSettings == null)
            {
                return null;
            }
            var mappedObject = new CADClient.ExportSettings()
            {
                SelectedSiteID = exportSettings.SelectedSiteId,
                SelectedBuildingID = exportSettings.SelectedBuildingId,
                SelectedBuildingName = exportSettings.SelectedBuildingName,
                SelectedModelID = exportSettings.SelectedModelId,
                SelectedModelName = exportSettings.SelectedModelName,
                ModelConflictMessage = exportSettings.ModelConflictMessage,
            };
            return mappedObject;
        }
    }
}

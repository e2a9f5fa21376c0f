/*
 * Result of GetExportSettings: the selected site, building and model, with ids and names, plus a
 * model conflict message.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ExportSettings
    {
        public int SelectedSiteId { get; set; }
        public int SelectedBuildingId { get; set; }
        public string SelectedBuildingName { get; set; }
        public int SelectedModelId { get; set; }
        public string SelectedModelName { get; set; }
        public string ModelConflictMessage { get; set; }
    }
}

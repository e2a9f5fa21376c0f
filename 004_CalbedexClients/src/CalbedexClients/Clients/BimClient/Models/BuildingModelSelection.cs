/*
 * Result of ValidateBuildingModelSelection: an external id plus message flag, text and title.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class BuildingModelSelection
    {
        public string BuildingModelExternalId { get; set; }
        public bool ShowMsgBox { get; set; }
        public string DisplayMessage { get; set; }
        public string Title { get; set; }
    }
}

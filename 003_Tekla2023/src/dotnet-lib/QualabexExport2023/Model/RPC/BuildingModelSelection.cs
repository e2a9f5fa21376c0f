/*
 * Carries a selected building model's external ID, plus a title, message and flag for a message
 * box.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class BuildingModelSelection
    {
        public string BuildingModelExternalId { get; set; }
        public bool ShowMsgBox { get; set; }
        public string DisplayMessage { get; set; }
        public string Title { get; set; }
    }
}

/*
 * Names a building model by external ID, with a message box flag, message text and title.
 */
using PluginCore.RPC;

namespace PluginCore.RPC
{
    public class BuildingModelSelection
    {
        public string BuildingModelExternalId { get; set; }
        public bool ShowMsgBox { get; set; }
        public string DisplayMessage { get; set; }
        public string Title { get; set; }
    }
}

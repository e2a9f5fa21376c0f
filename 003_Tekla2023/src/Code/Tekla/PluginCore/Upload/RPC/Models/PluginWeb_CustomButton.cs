/*
 * A custom button given by name, settings menu, icon and placement.
 */
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
    class PluginWeb_CustomButton
    {
        public string Name;
        public string CustomSettingsMenu;
        public string Icon;
        public ButtonPlacement Placement;
    }
}

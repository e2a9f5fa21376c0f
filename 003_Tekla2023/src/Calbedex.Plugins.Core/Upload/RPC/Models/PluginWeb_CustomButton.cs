/*
 * Describes a custom plugin button in public fields; SortPriority starts at 100.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_CustomButton
    {
        public string Name;

        public string Id;

        public string Icon;

        public ButtonPlacement Placement;

        public int SortPriority = 100;
    }
}

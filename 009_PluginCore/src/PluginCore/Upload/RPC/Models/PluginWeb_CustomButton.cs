/*
 * Describes a custom button by name, settings menu, icon and placement.
 */
namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_CustomButton
	{
		public string Name;

		public string CustomSettingsMenu;

		public string Icon;

		public ButtonPlacement Placement;
	}
}

/*
 * Describes one selectable IFC configuration by name, ID and selection state.
 */
namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_IFCConfigurationData
	{
		public string Name { get; set; }

		public string Id { get; set; }

		public bool IsSelected { get; set; }
	}
}

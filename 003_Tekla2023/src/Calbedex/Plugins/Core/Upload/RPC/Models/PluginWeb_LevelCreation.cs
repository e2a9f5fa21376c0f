/*
 * Adds the source model file name and an existing-level flag to the shared level data.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_LevelCreation : PluginWeb_LevelDataShared
	{
		public string SourceModelFileName { get; set; }

		public bool IsExisting { get; set; }
	}
}

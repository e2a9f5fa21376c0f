namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	/// <summary>
	/// The progress of the processing of an exported file, as the web page shows it: a text and a percentage (none when unknown).
	/// </summary>
	internal class PluginWeb_ProcessingProgressInfo
	{
		public string Text;

		public int? Percent;
	}
}

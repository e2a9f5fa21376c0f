/*
 * Carries a file preview's contents as raw bytes.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	public class PluginWeb_FilePreview
	{
		/// <summary>
		/// Starts null until assigned, and nothing here checks size or content.
		/// </summary>
		public byte[] Data { get; set; }
	}
}

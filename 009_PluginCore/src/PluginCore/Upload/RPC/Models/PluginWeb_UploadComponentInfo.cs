/*
 * Bundles the upload layout with the list of files to upload.
 */
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_UploadComponentInfo
	{
		public PluginWeb_UploadLayout Layout { get; set; }

		public List<PluginWeb_File> UploadFiles { get; set; }
	}
}

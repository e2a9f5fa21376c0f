/*
 * Pairs a file's preview image with key/value properties for display.
 */
using System.Collections.Generic;
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_FilePreview
	{
		public PostLocationImage Image;

		public List<KeyValueStringString> DisplayProperties;
	}
}

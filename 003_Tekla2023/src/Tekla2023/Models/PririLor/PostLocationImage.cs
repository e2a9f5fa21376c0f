using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
	public class PostLocationImage
	{
		public List<KeyValueStringString> Metadata { get; set; }
		/// <summary>
		/// Main body of the file
		/// </summary>
		public byte[] Data { get; set; }

		public ImageFileType Type { get; set; }

		/// <summary>
		/// Name of the file, e.g. "front_view.jpg"
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// GUID for storing this file persistently in the server's binary store
		/// </summary>
		public string BinaryStoreGuid { get; set; }
	}
}

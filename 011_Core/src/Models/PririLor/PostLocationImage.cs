/*
 * Holds one image to post, with raw bytes in Data, a PostImageKind, a file name, a binary store
 * guid string and key-value metadata.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
	public class PostLocationImage
	{
		public List<KeyValueStringString> Metadata { get; set; }

		public byte[] Data { get; set; }

		public PostImageKind Type { get; set; }

		public string FileName { get; set; }

		public string BinaryStoreGuid { get; set; }
	}
}

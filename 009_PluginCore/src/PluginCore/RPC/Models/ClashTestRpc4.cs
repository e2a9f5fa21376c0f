/*
 * Holds a snapshot image with its bytes, file name, image type, binary-store GUID and key/value
 * metadata.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC.Models.ClashModels
{
	public class LocationImage
	{
		public List<KeyValueShared> Metadata;

		public byte[] Data;

		public LocationImageTypeEnum Type;

		public string FileName;

		public string BinaryStoreGuid;
	}
}

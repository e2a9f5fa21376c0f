/*
 * Carries one location image upload as plain settable properties: raw bytes, file name, an image
 * type and metadata pairs, plus a binary store reference. No property copies or checks its value,
 * so Data and Metadata share whatever array or list the caller assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class PostLocationImage
	{
		private List<KeyValueShared> metadata;

		private byte[] data;

		private LocationImageTypeEnum type;

		private string fileName;

		private string binaryStoreGuid;

		public List<KeyValueShared> Metadata
		{
			get
			{
				return this.metadata;
			}
			set
			{
				this.metadata = value;
			}
		}

		public byte[] Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public LocationImageTypeEnum Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}

		/// <summary>
		/// The only member here marked IsRequired=false, which lets serialized input omit it.
		/// </summary>
		[DataMember(IsRequired=false)]
		public string BinaryStoreGuid
		{
			get
			{
				return this.binaryStoreGuid;
			}
			set
			{
				this.binaryStoreGuid = value;
			}
		}

		public PostLocationImage()
		{
		}
	}
}

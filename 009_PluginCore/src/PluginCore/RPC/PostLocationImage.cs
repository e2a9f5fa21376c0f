/*
 * Carries an image upload as a data contract with raw bytes, an image type, a file name and
 * optional key-value metadata; each of these is left out of the payload while it holds its
 * default.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class PostLocationImage
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public List<KeyValueShared> Metadata
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public byte[] Data
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public LocationImageTypeEnum Type
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string FileName
		{
			get;
			set;
		}

		/// <summary>
		/// Written even when null, unlike the other members of this class.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string BinaryStoreGuid
		{
			get;
			set;
		}
	}
}

/*
 * Carries a photo upload with bytes, metadata and several optional identifiers; members without
 * EmitDefaultValue = false are always serialized, so receivers get explicit zeros or nulls for
 * them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class PostTaskPhoto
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

		/// <summary>
		/// Always emitted, so an unset value goes out as 0.
		/// </summary>
		[DataMember(IsRequired = false)]
		public int CommentRevisionAttachmentID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string Extension
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable and always emitted, so a missing value is sent as an explicit null.
		/// </summary>
		[DataMember(IsRequired = false)]
		public int? UploadID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public int? AreaFileRevisionID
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

		[DataMember(IsRequired = false)]
		public string BinaryStoreGuid
		{
			get;
			set;
		}
	}
}

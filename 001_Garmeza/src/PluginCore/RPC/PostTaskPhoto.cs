/*
 * Carries one task photo upload: bytes, file name, extension and metadata pairs, with links to a
 * comment revision attachment, an upload and an area file revision. Every property is a bare
 * pass-through over its field, so nothing checks that Data, Extension and FileName agree with each
 * other.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class PostTaskPhoto
	{
		private List<KeyValueShared> metadata;

		private byte[] data;

		private int commentRevisionAttachmentID;

		private string extension;

		private int? uploadID;

		private int? areaFileRevisionID;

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

		/// <summary>
		/// As a plain int this reads 0 when never set rather than being absent; IsRequired=false
		/// only lets serialized input leave it out.
		/// </summary>
		[DataMember(IsRequired=false)]
		public int CommentRevisionAttachmentID
		{
			get
			{
				return this.commentRevisionAttachmentID;
			}
			set
			{
				this.commentRevisionAttachmentID = value;
			}
		}

		public string Extension
		{
			get
			{
				return this.extension;
			}
			set
			{
				this.extension = value;
			}
		}

		/// <summary>
		/// Nullable, so an unset value reads null rather than 0.
		/// </summary>
		[DataMember(IsRequired=false)]
		public int? UploadID
		{
			get
			{
				return this.uploadID;
			}
			set
			{
				this.uploadID = value;
			}
		}

		[DataMember(IsRequired=false)]
		public int? AreaFileRevisionID
		{
			get
			{
				return this.areaFileRevisionID;
			}
			set
			{
				this.areaFileRevisionID = value;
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

		public PostTaskPhoto()
		{
		}
	}
}

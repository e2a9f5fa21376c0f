/*
 * Describes a remote file by name, full and relative URL, thumbnail URL and identifiers; every
 * member except the last is dropped from the payload when null.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class RemoteDescriptionFile
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string FileName
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string FileUrl
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string RelativeFileUrl
		{
			get;
			set;
		}

		/// <summary>
		/// EmitDefaultValue = false drops a null here, whereas PropertyDescriptionFieldID below is
		/// written as an explicit null.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public int? UploadID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string S3FileID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string ThumbnailUrl
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public int? PropertyDescriptionFieldID
		{
			get;
			set;
		}
	}
}

/*
 * Describes a file held remotely: file name, absolute and relative URLs, a thumbnail URL and a
 * storage ID, with optional upload and property description field links. Both URL forms are stored
 * independently, so nothing keeps RelativeFileUrl consistent with FileUrl.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class RemoteDescriptionFile
	{
		private string fileName;

		private string fileUrl;

		private string relativeFileUrl;

		/// <summary>
		/// Nullable, so an unset value reads null rather than 0.
		/// </summary>
		private int? uploadID;

		private string s3FileID;

		private string thumbnailUrl;

		private int? propertyDescriptionFieldID;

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

		public string FileUrl
		{
			get
			{
				return this.fileUrl;
			}
			set
			{
				this.fileUrl = value;
			}
		}

		public string RelativeFileUrl
		{
			get
			{
				return this.relativeFileUrl;
			}
			set
			{
				this.relativeFileUrl = value;
			}
		}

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

		public string S3FileID
		{
			get
			{
				return this.s3FileID;
			}
			set
			{
				this.s3FileID = value;
			}
		}

		public string ThumbnailUrl
		{
			get
			{
				return this.thumbnailUrl;
			}
			set
			{
				this.thumbnailUrl = value;
			}
		}

		/// <summary>
		/// The only member here marked IsRequired=false, which lets serialized input omit it.
		/// </summary>
		[DataMember(IsRequired=false)]
		public int? PropertyDescriptionFieldID
		{
			get
			{
				return this.propertyDescriptionFieldID;
			}
			set
			{
				this.propertyDescriptionFieldID = value;
			}
		}

		public RemoteDescriptionFile()
		{
		}
	}
}

/*
 * Carries the metadata for one file upload: a file name, several optional entity ids, a list of
 * id/string pairs and a PDF path. Each property reads and writes its backing field directly, so
 * nothing validates the values or links them to each other. The fields have no initialisers, so a
 * new instance starts with every string, list and nullable id set to null.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class BoxUploadMetaData
	{
		private string filename;
		private EntityId? masterId;
		private EntityId? areaFileId;
		private EntityId? folderId;
		/// <summary>
		/// Starts null, so a caller must assign a list before adding pairs to it.
		/// </summary>
		private List<KeyValueRPC_IDString> properties;
		private EntityId? statusCodeId;
		private string dbePdfFilePath;
		private EntityId? uploadLogId;
		private EntityId? selectedPackageId;
		public string Filename
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
			}
		}
		public EntityId? MasterID
		{
			get
			{
				return masterId;
			}
			set
			{
				masterId = value;
			}
		}

		/// <summary>
		/// IsRequired = false marks this member as optional, so a serializer that honours these
		/// attributes accepts input that leaves it out.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public EntityId? AreaFileID
		{
			get
			{
				return areaFileId;
			}
			set
			{
				areaFileId = value;
			}
		}
		public EntityId? FolderID
		{
			get
			{
				return folderId;
			}
			set
			{
				folderId = value;
			}
		}
		public List<KeyValueRPC_IDString> Properties
		{
			get
			{
				return properties;
			}
			set
			{
				properties = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public EntityId? StatusCodeID
		{
			get
			{
				return statusCodeId;
			}
			set
			{
				statusCodeId = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public string DbePdfFilePath
		{
			get
			{
				return dbePdfFilePath;
			}
			set
			{
				dbePdfFilePath = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public EntityId? UploadLogID
		{
			get
			{
				return uploadLogId;
			}
			set
			{
				uploadLogId = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public EntityId? SelectedPackageID
		{
			get
			{
				return selectedPackageId;
			}
			set
			{
				selectedPackageId = value;
			}
		}
	}
}

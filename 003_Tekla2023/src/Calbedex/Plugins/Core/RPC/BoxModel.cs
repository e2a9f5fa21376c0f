/*
 * Carries the metadata for an upload as a plain mutable object: a file name, several optional
 * RpcId references, a list of key/value properties and a PDF file path. Each property reads or
 * writes its field directly, with no validation. No field has an initializer, so the IDs start
 * null and so does the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	public class BoxUploadMetaData
	{
		private string filename;

		/// <summary>
		/// Wrapping RpcId in Nullable makes an unset reference read null instead of the RpcId
		/// default value.
		/// </summary>
		private System.Nullable<RpcId> masterID;

		private System.Nullable<RpcId> areaFileID;

		private System.Nullable<RpcId> folderID;

		private System.Collections.Generic.List<KeyValueRPC_IDString>
			properties;

		private System.Nullable<RpcId> statusCodeID;

		private string dbePdfFilePath;

		private System.Nullable<RpcId> uploadLogID;

		private System.Nullable<RpcId> selectedPackageID;

		public string Filename
		{
			get
			{
				return this.filename;
			}
			set
			{
				this.filename = value;
			}
		}

		public System.Nullable<RpcId> MasterID
		{
			get
			{
				return this.masterID;
			}
			set
			{
				this.masterID = value;
			}
		}

		/// <summary>
		/// Five properties here carry DataMember with IsRequired set to false: AreaFileID,
		/// StatusCodeID, DbePdfFilePath, UploadLogID and SelectedPackageID.
		/// </summary>
		[DataMember(IsRequired = false)]
		public System.Nullable<RpcId> AreaFileID
		{
			get
			{
				return this.areaFileID;
			}
			set
			{
				this.areaFileID = value;
			}
		}

		public System.Nullable<RpcId> FolderID
		{
			get
			{
				return this.folderID;
			}
			set
			{
				this.folderID = value;
			}
		}

		/// <summary>
		/// Returns the stored list itself, so entries added through it change this object. It stays
		/// null until assigned.
		/// </summary>
		public List<KeyValueRPC_IDString> Properties
		{
			get
			{
				return this.properties;
			}
			set
			{
				this.properties = value;
			}
		}

		[DataMember(IsRequired = false)]
		public System.Nullable<RpcId> StatusCodeID
		{
			get
			{
				return this.statusCodeID;
			}
			set
			{
				this.statusCodeID = value;
			}
		}

		[DataMember(IsRequired = false)]
		public string DbePdfFilePath
		{
			get
			{
				return this.dbePdfFilePath;
			}
			set
			{
				this.dbePdfFilePath = value;
			}
		}

		[DataMember(IsRequired = false)]
		public System.Nullable<RpcId> UploadLogID
		{
			get
			{
				return this.uploadLogID;
			}
			set
			{
				this.uploadLogID = value;
			}
		}

		[DataMember(IsRequired = false)]
		public System.Nullable<RpcId> SelectedPackageID
		{
			get
			{
				return this.selectedPackageID;
			}
			set
			{
				this.selectedPackageID = value;
			}
		}
	}
}

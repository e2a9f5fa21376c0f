/*
 * Describes one file in an upload: its names, identifiers, version, model flag, asset type,
 * property list and the choices for its status and asset type. Every member is a plain get/set
 * pair over a private field with no checks, so callers must keep the values consistent. The status
 * is held in two forms, as a required flag with selectable pairs and a chosen id, and as a
 * dropdown, and nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_BoxFile
	{
		private string name;
		private string existingBoxName;
		private string externalId;
		private EntityId? masterId;
		private EntityId? areaFileId;
		private EntityId? folderId;
		private string version;
		/// <summary>
		/// Starts false until a caller sets it.
		/// </summary>
		private bool modelFile;
		private string assetTypeName;
		/// <summary>
		/// Starts null like the other lists, so a caller must assign a list before adding
		/// properties to it.
		/// </summary>
		private List<CAD_BoxProperty> properties;
		private bool statusCodeRequired;
		private List<KeyValueRPC_IDString> selectableStatusKeyValues;
		private EntityId? selectedStatusId;
		private string path;
		private CAD_Dropdown assetTypeDropdown;
		private CAD_Dropdown statusDropdown;
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Marked optional for a serializer that honours these attributes, as are AreaFileID and
		/// the status members below.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public string ExistingBoxName
		{
			get
			{
				return existingBoxName;
			}
			set
			{
				existingBoxName = value;
			}
		}
		public string ExternalID
		{
			get
			{
				return externalId;
			}
			set
			{
				externalId = value;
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
		public string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}
		public bool ModelFile
		{
			get
			{
				return modelFile;
			}
			set
			{
				modelFile = value;
			}
		}
		public string AssetTypeName
		{
			get
			{
				return assetTypeName;
			}
			set
			{
				assetTypeName = value;
			}
		}
		public List<CAD_BoxProperty> Properties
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

		/// <summary>
		/// A true flag does not make SelectedStatusID required here, because no code in this class
		/// compares the two.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public bool StatusCodeRequired
		{
			get
			{
				return statusCodeRequired;
			}
			set
			{
				statusCodeRequired = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public List<KeyValueRPC_IDString> SelectableStatusKeyValues
		{
			get
			{
				return selectableStatusKeyValues;
			}
			set
			{
				selectableStatusKeyValues = value;
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
		public EntityId? SelectedStatusID
		{
			get
			{
				return selectedStatusId;
			}
			set
			{
				selectedStatusId = value;
			}
		}
		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}
		/// <summary>
		/// The setter stores the given instance itself, so later changes to that dropdown object
		/// also show through this property.
		/// </summary>
		public CAD_Dropdown AssetTypeDropdown
		{
			get
			{
				return assetTypeDropdown;
			}
			set
			{
				assetTypeDropdown = value;
			}
		}
		public CAD_Dropdown StatusDropdown
		{
			get
			{
				return statusDropdown;
			}
			set
			{
				statusDropdown = value;
			}
		}
	}
}

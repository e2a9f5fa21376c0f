/*
 * Holds the data for one file as a set of separately settable fields: identifiers, version, asset
 * type, a property list, status choices and two dropdowns. Each property is a plain get/set over
 * its private field, with no validation, defaulting or copying. Lists and dropdowns passed in are
 * therefore shared by reference with the caller, and the nullable IDs stay null until they are
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class CAD_BoxFile
	{
		private string name;

		private string existingBoxName;

		private string externalID;

		/// <summary>
		/// The nullable ints here and below let an unassigned ID (null) be told apart from a real
		/// value such as 0.
		/// </summary>
		private int? masterID;

		private int? areaFileID;

		private int? folderID;

		private string version;

		private bool modelFile;

		private string assetTypeName;

		/// <summary>
		/// The setter keeps the caller's list reference rather than a copy, so changes made through
		/// either holder are visible to both.
		/// </summary>
		private List<CAD_BoxProperty> properties;

		/// <summary>
		/// Nothing in this class checks that SelectedStatusID is one of the keys in
		/// SelectableStatusKeyValues, or that it is set when StatusCodeRequired is true. Any such
		/// rule has to be enforced by callers.
		/// </summary>
		private bool statusCodeRequired;

		private List<KeyValueIntString> selectableStatusKeyValues;

		private int? selectedStatusID;

		private string path;

		/// <summary>
		/// AssetTypeName and AssetTypeDropdown are stored independently, and this class does not
		/// keep them in step.
		/// </summary>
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
		/// This property is marked optional for serialization with DataMember(IsRequired = false),
		/// as are AreaFileID and the three status members. The other properties have no such
		/// marking.
		/// </summary>
		[DataMember(IsRequired = false)]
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
				return externalID;
			}
			set
			{
				externalID = value;
			}
		}

		public int? MasterID
		{
			get
			{
				return masterID;
			}
			set
			{
				masterID = value;
			}
		}

		[DataMember(IsRequired = false)]
		public int? AreaFileID
		{
			get
			{
				return areaFileID;
			}
			set
			{
				areaFileID = value;
			}
		}

		public int? FolderID
		{
			get
			{
				return folderID;
			}
			set
			{
				folderID = value;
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

		[DataMember(IsRequired = false)]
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

		[DataMember(IsRequired = false)]
		public List<KeyValueIntString> SelectableStatusKeyValues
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

		[DataMember(IsRequired = false)]
		public int? SelectedStatusID
		{
			get
			{
				return selectedStatusID;
			}
			set
			{
				selectedStatusID = value;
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

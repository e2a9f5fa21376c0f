/*
 * Describes one file row exchanged with the upload UI: its identifiers, folder and path, CAD box
 * properties, selectable statuses and IFC configuration. AreaFileID and ExistingBoxName carry
 * DataMember with IsRequired set to false, marking them optional. GetPropertyById is the only
 * member with logic and searches the Properties list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.RPC;
using PluginCore.Upload.Enums;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_File
	{
		/// <summary>
		/// Initialized so that a new instance always has an empty, non-null list, but the
		/// Properties setter accepts null, after which GetPropertyById throws.
		/// </summary>
		private List<CAD_BoxProperty> _properties = new List<CAD_BoxProperty>();

		public PluginWeb_File()
		{
		}

		public string Name { get; set; }

		public string Guid { get; set; }

		public string FileName { get; set; }

		public int? MasterID { get; set; }

		[DataMember(IsRequired = false)] public int? AreaFileID { get; set; }

		public int? FolderID { get; set; }

		//Is this file an existing box or a new Box?
		[DataMember(IsRequired = false)] public string ExistingBoxName { get; set; }

		public string Version { get; set; }

		public string ExternalID { get; set; }

		public List<CAD_BoxProperty> Properties
		{
			get => _properties;
			set => _properties = value;
		}

		public CAD_BoxProperty GetPropertyById(int propertyMasterId)
		{
			// List.Find returns the first property whose PropertyDefinitionMasterID matches, so
			// later duplicates are ignored. When nothing matches it returns null: for example,
			// searching for id 7 in a list holding only ids 3 and 5 yields null.
			return Properties.Find(x => x.PropertyDefinitionMasterID == propertyMasterId);
		}

		public List<KeyValueIntString> SelectableStatusKeyValues { get; set; }

		public string Path { get; set; }

		public string ToolTipRooms { get; set; }

		public AssetType_Enum FileAssetType { get; set; }

		public string SheetNumber { get; set; }

		public string LastUpload { get; set; }

		public string ViewID { get; set; }

		public int? ActiveViewPortID { get; set; }

		public KeyValueStringString IFCConfiguration { get; set; }
	}
}

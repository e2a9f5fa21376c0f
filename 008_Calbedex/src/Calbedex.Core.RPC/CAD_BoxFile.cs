/*
 * Holds settable fields for one file record (names, identifiers, version, asset type, property
 * list, status choices and path) and has no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_BoxFile
	{
		public string Name { get; set; }

		[DataMember(IsRequired = false)]
		public string ExistingBoxName { get; set; }

		public string ExternalID { get; set; }

		/// <summary>
		/// Nullable because EntityId is a value type, so null leaves the identifier unset, as with
		/// the other EntityId? members.
		/// </summary>
		public EntityId? MasterID { get; set; }

		[DataMember(IsRequired = false)]
		public EntityId? AreaFileID { get; set; }

		public EntityId? FolderID { get; set; }

		public string Version { get; set; }

		public bool ModelFile { get; set; }

		public string AssetTypeName { get; set; }

		/// <summary>
		/// Not initialised here, so it stays null until a caller or deserializer assigns a list.
		/// </summary>
		public List<CAD_BoxProperty> Properties { get; set; }

		[DataMember(IsRequired = false)]
		public bool StatusCodeRequired { get; set; }

		[DataMember(IsRequired = false)]
		public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; }

		[DataMember(IsRequired = false)]
		public EntityId? SelectedStatusID { get; set; }

		public string Path { get; set; }

		public CAD_Dropdown AssetTypeDropdown { get; set; }

		public CAD_Dropdown StatusDropdown { get; set; }
	}
}

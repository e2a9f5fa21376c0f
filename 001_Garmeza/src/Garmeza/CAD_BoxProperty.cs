/*
 * Describes one property of an item: its names, its definition ID, its PropertyTypeEnum kind and
 * editing flags. It also has separate slots for a text, date-time and dropdown value, next to a
 * DisplayValue string. The class does not pick a slot based on PropertyType, and it does not keep
 * DisplayValue in line with the typed values, so callers decide which fields are meaningful. All
 * members are plain get/set pairs with no side effects.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC
{
	public class CAD_BoxProperty
	{
		/// <summary>
		/// DummyDateTime is stored apart from DateTimeValue, and neither setter touches the other.
		/// </summary>
		private DateTime? dummyDateTime;

		private List<string> dropdownValues;

		private string propertyName;

		private bool isEditable;

		/// <summary>
		/// IsEdited is a plain flag that no value setter here raises, so code that changes a value
		/// must set it itself.
		/// </summary>
		private bool isEdited;

		private string name;

		/// <summary>
		/// Unlike the IDs in CAD_BoxFile and CAD_DropdownEntry, this ID is a non-nullable int, so
		/// an instance where it was never set reads 0.
		/// </summary>
		private int propertyDefinitionMasterID;

		private PropertyTypeEnum propertyType;

		private string displayValue;

		private string textValue;

		private DateTime? dateTimeValue;

		private CAD_Dropdown dropdownValue;

		private bool hidden;

		/// <summary>
		/// The list is stored as given, and the class never compares it with any asset type value.
		/// </summary>
		private List<AssetTypeEnum> requiredForAssetTypes;

		public DateTime? DummyDateTime
		{
			get
			{
				return dummyDateTime;
			}
			set
			{
				dummyDateTime = value;
			}
		}

		public List<string> DropdownValues
		{
			get
			{
				return dropdownValues;
			}
			set
			{
				dropdownValues = value;
			}
		}

		public string PropertyName
		{
			get
			{
				return propertyName;
			}
			set
			{
				propertyName = value;
			}
		}

		public bool IsEditable
		{
			get
			{
				return isEditable;
			}
			set
			{
				isEditable = value;
			}
		}

		public bool IsEdited
		{
			get
			{
				return isEdited;
			}
			set
			{
				isEdited = value;
			}
		}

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

		public int PropertyDefinitionMasterID
		{
			get
			{
				return propertyDefinitionMasterID;
			}
			set
			{
				propertyDefinitionMasterID = value;
			}
		}

		public PropertyTypeEnum PropertyType
		{
			get
			{
				return propertyType;
			}
			set
			{
				propertyType = value;
			}
		}

		public string DisplayValue
		{
			get
			{
				return displayValue;
			}
			set
			{
				displayValue = value;
			}
		}

		public string TextValue
		{
			get
			{
				return textValue;
			}
			set
			{
				textValue = value;
			}
		}

		public DateTime? DateTimeValue
		{
			get
			{
				return dateTimeValue;
			}
			set
			{
				dateTimeValue = value;
			}
		}

		public CAD_Dropdown DropdownValue
		{
			get
			{
				return dropdownValue;
			}
			set
			{
				dropdownValue = value;
			}
		}

		public bool Hidden
		{
			get
			{
				return hidden;
			}
			set
			{
				hidden = value;
			}
		}

		public List<AssetTypeEnum> RequiredForAssetTypes
		{
			get
			{
				return requiredForAssetTypes;
			}
			set
			{
				requiredForAssetTypes = value;
			}
		}
	}
}

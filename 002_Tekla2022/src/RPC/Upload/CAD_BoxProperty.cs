/*
 * Holds one property of an uploaded file: its name, edit flags, definition id, type and a value
 * held in one of three slots (text, date or dropdown). The class does not tie the filled slot to
 * PropertyType, and every accessor is a plain field read or write.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_BoxProperty
	{
		private string propertyName;
		/// <summary>
		/// IsEditable and IsEdited are independent flags that both start false, and setting one
		/// leaves the other unchanged.
		/// </summary>
		private bool isEditable;
		private bool isEdited;
		/// <summary>
		/// Unlike the ids in the other classes this one is not nullable, so until it is assigned it
		/// returns the default value of EntityId.
		/// </summary>
		private EntityId propertyDefinitionMasterId;
		private PropertyTypeEnum propertyType;
		private string textValue;
		private DateTime? dateTimeValue;
		private CAD_Dropdown dropdownValue;
		private List<AssetTypeEnum> requiredForAssetTypes;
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
		public EntityId PropertyDefinitionMasterID
		{
			get
			{
				return propertyDefinitionMasterId;
			}
			set
			{
				propertyDefinitionMasterId = value;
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

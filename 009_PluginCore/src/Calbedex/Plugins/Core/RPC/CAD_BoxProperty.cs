/*
 * Holds one property definition and its current value for a file, with separate slots for text,
 * date-time and dropdown values next to a PropertyType tag and flags for editability and edit
 * state.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    ///     Contains all the information of one parameter, including name, property type, the value.
    /// </summary>
    public class CAD_BoxProperty
    {
        private string _propertyName;
        private bool _isEditable;
        /// <summary>
        /// IsEdited is a plain flag; no setter in this class raises it, so whoever changes a value
        /// must set it.
        /// </summary>
        private bool _isEdited;
        private int _propertyDefinitionMasterID;
        private PropertyTypeEnum _propertyType;
        /// <summary>
        /// The three value slots are independent: nothing here enforces that only one is set or
        /// that the one set matches PropertyType.
        /// </summary>
        private string _textValue;
        private System.Nullable<System.DateTime> _dateTimeValue;
        private CAD_Dropdown _dropdownValue;
        /// <summary>
        /// Starts null, so an unassigned list and an empty one are different states to a reader.
        /// </summary>
        private System.Collections.Generic.List<AssetTypeEnum> _requiredForAssetTypes;

        public string PropertyName
        {
            get => _propertyName;
            set => _propertyName = value;
        }

        public bool IsEditable
        {
            get => _isEditable;
            set => _isEditable = value;
        }

        public bool IsEdited
        {
            get => _isEdited;
            set => _isEdited = value;
        }

        public int PropertyDefinitionMasterID
        {
            get => _propertyDefinitionMasterID;
            set => _propertyDefinitionMasterID = value;
        }

        public PropertyTypeEnum PropertyType
        {
            get => _propertyType;
            set => _propertyType = value;
        }

        public string TextValue
        {
            get => _textValue;
            set => _textValue = value;
        }

        public System.Nullable<System.DateTime> DateTimeValue
        {
            get => _dateTimeValue;
            set => _dateTimeValue = value;
        }

        public CAD_Dropdown DropdownValue
        {
            get => _dropdownValue;
            set => _dropdownValue = value;
        }

        public System.Collections.Generic.List<AssetTypeEnum> RequiredForAssetTypes
        {
            get => _requiredForAssetTypes;
            set => _requiredForAssetTypes = value;
        }
    }
}

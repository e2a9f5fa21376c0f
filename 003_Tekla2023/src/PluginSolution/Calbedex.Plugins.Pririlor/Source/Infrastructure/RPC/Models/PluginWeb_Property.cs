/*
 * Builds and converts the editable form of one property: From combines a property definition and
 * its current value into a PluginWeb_Property, CreateBoxPropertyDropdown turns the definition's
 * dropdown options into entries and picks the selected one, and ToPririLorProperty maps the result
 * back to a PririLorPropertyModel. CopySharedValues moves definition-level settings between two
 * instances and leaves their values untouched.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_Property
    {
        private string _propertyName;
        private bool _isRequired;
        private bool _isEditable;
        private bool _doubleClickToEdit;
        private LongId _propertyDefinitionMasterID;
        private FieldKind _propertyType;
        private string _textValue;
        private DateTime? _dateTimeValue;
        private BoxPropertyDropdown _dropdownValue;
        private List<ResourceKind> _requiredForAssetTypes;
        private string _editableReason;
        private string _additionalText;
        /// <summary>
        /// Public field that no method here reads or writes; it keeps the default false unless a
        /// caller sets it.
        /// </summary>
        public bool IsFontSubtle;

        /// <summary>
        /// Either argument may be null. With no definition, the name is null, IsEditable is true,
        /// the ID is default(LongId) and the type falls back to FieldKind.Text. With no value, the
        /// text and date are null.
        /// </summary>
        public static PluginWeb_Property From(IProjectView propertyDefinition, IStampedItem propertyValue)
        {
            var pluginProp = new PluginWeb_Property
            {
                PropertyName = propertyDefinition?.GetProjectCode(),
                IsEditable = propertyDefinition?.IsEditable() ?? true,
                PropertyDefinitionMasterID = propertyDefinition != null ? propertyDefinition.GetIdentifier() : default(LongId),
                PropertyType = (FieldKind)(propertyDefinition != null ? (int)propertyDefinition.GetFieldType() : (int)FieldKind.Text),

                TextValue = propertyValue?.GetLabel(),
                DateTimeValue = propertyValue?.GetTimestamp(),
                DropdownValue = CreateBoxPropertyDropdown(propertyDefinition, propertyValue),

                RequiredForAssetTypes = propertyDefinition?.GetPhases(),
                EditableReason = string.Empty,
                IsRequired = false
            };
            return pluginProp;
        }

        /// <summary>
        /// Each option pair becomes one entry, and its Key is used as both Key and Id. When the
        /// definition or its options are null, Entries is null and nothing can be selected.
        /// </summary>
        private static BoxPropertyDropdown CreateBoxPropertyDropdown(IProjectView propertyDefinition, IStampedItem propertyValue)
        {
            var boxPropertyDropdown = new BoxPropertyDropdown
            {
                Entries = propertyDefinition?.GetDropdownOptions()?
                    .Select(_ => new BoxPropertyDropdownEntry
                    {
                        Key = _.Key,
                        DisplayValue = _.Value,
                        Id = _.Key,
                    }).ToList(),
            };
            // Picks the first entry whose Key equals the key of the value's key/value pair. For
            // example, options {A:"Alpha", B:"Beta"} and a value keyed "B" select the "Beta"
            // entry. A null value, or a key with no match, leaves SelectedEntry null.
            boxPropertyDropdown.SelectedEntry = propertyValue == null ? null : boxPropertyDropdown?.Entries?.FirstOrDefault(_ => _?.Key == propertyValue?.GetKeyValue()?.Key);
            // Kept equal to the selected entry's key, so it is null whenever no entry matched.
            boxPropertyDropdown.SelectedKey = boxPropertyDropdown.SelectedEntry?.Key;
            return boxPropertyDropdown;
        }

        /// <summary>
        /// pluginProperty must be non-null. The model receives the definition data, the current
        /// text, date and dropdown values, and the option display strings.
        /// </summary>
        public static PririLorPropertyModel ToPririLorProperty(PluginWeb_Property pluginProperty)
        {
            var boxProp = new PririLorPropertyModel();
            boxProp.SetPropertyDefinitionMasterId(pluginProperty.PropertyDefinitionMasterID);
            boxProp.SetPropertyName(pluginProperty.PropertyName);
            boxProp.SetPropertyType(pluginProperty.PropertyType);
            // Only the display strings are passed on as options. A missing dropdown or missing
            // entries becomes an empty list, not null.
            boxProp.SetDropdownOptions(pluginProperty.DropdownValue?.Entries?.Select(_ => _.DisplayValue)?.ToList() ?? new List<string>());
            boxProp.SetDateTimeValue(pluginProperty.DateTimeValue);
            boxProp.SetDropdownValue(pluginProperty.DropdownValue);
            boxProp.SetTextValue(pluginProperty.TextValue);
            return boxProp;
        }

        /// <summary>
        /// Copies the editability, requirement, ID, type and asset-type settings. PropertyName, the
        /// text, date and dropdown values, AdditionalText and IsFontSubtle on the target are kept.
        /// The RequiredForAssetTypes list is shared by reference, so later changes to it show in
        /// both objects.
        /// </summary>
        public static void CopySharedValues(PluginWeb_Property from, PluginWeb_Property to)
        {
            to.EditableReason = from.EditableReason;
            to.IsEditable = from.IsEditable;
            to.DoubleClickToEdit = from.DoubleClickToEdit;
            to.PropertyDefinitionMasterID = from.PropertyDefinitionMasterID;
            to.PropertyType = from.PropertyType;
            to.RequiredForAssetTypes = from.RequiredForAssetTypes;
            to.IsRequired = from.IsRequired;
        }

        public string PropertyName { get => _propertyName; set => _propertyName = value; }
        public bool IsRequired { get => _isRequired; set => _isRequired = value; }
        public bool IsEditable { get => _isEditable; set => _isEditable = value; }
        public bool DoubleClickToEdit { get => _doubleClickToEdit; set => _doubleClickToEdit = value; }
        public LongId PropertyDefinitionMasterID { get => _propertyDefinitionMasterID; set => _propertyDefinitionMasterID = value; }
        public FieldKind PropertyType { get => _propertyType; set => _propertyType = value; }

        public string TextValue { get => _textValue; set => _textValue = value; }
        public DateTime? DateTimeValue { get => _dateTimeValue; set => _dateTimeValue = value; }
        public BoxPropertyDropdown DropdownValue { get => _dropdownValue; set => _dropdownValue = value; }
        public List<ResourceKind> RequiredForAssetTypes { get => _requiredForAssetTypes; set => _requiredForAssetTypes = value; }
        public string EditableReason { get => _editableReason; set => _editableReason = value; }
        public string AdditionalText { get => _additionalText; set => _additionalText = value; }

        /// <summary>
        /// Returns the definition ID, the same value as PropertyDefinitionMasterID.
        /// </summary>
        public LongId GetProperty()
        {
            return PropertyDefinitionMasterID;
        }
    }
}

/*
 * Converts property data between a definition/value pair, this editable form, and a BuildProperty.
 * From builds an instance from an IProjectEntry definition and an IRecordStamp value, using
 * CreateBoxPropertyDropdown to build the dropdown. ToPririLorProperty carries the name, ID, kind,
 * options, date, dropdown and text over to a BuildProperty. CopySharedValues moves
 * definition-level settings between two instances and leaves their entered values alone.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_Property
    {
        private string _PropertyName;
        private bool _IsRequired;
        private bool _IsEditable;
        private bool _DoubleClickToEdit;
        private LongId _PropertyDefinitionMasterID;
        private PropertyKind _PropertyType;
        private string _TextValue;
        private System.DateTime? _DateTimeValue;
        private BoxPropertyDropdown _DropdownValue;
        private List<ViewKind> _RequiredForAssetTypes;
        private string _EditableReason;
        private string _AdditionalText;
        public bool IsFontSubtle;

        public string PropertyName { get => _PropertyName; set => _PropertyName = value; }
        public bool IsRequired { get => _IsRequired; set => _IsRequired = value; }
        public bool IsEditable { get => _IsEditable; set => _IsEditable = value; }
        public bool DoubleClickToEdit { get => _DoubleClickToEdit; set => _DoubleClickToEdit = value; }
        public LongId PropertyDefinitionMasterID { get => _PropertyDefinitionMasterID; set => _PropertyDefinitionMasterID = value; }
        public PropertyKind PropertyType { get => _PropertyType; set => _PropertyType = value; }
        public string TextValue { get => _TextValue; set => _TextValue = value; }
        public System.DateTime? DateTimeValue { get => _DateTimeValue; set => _DateTimeValue = value; }
        public BoxPropertyDropdown DropdownValue { get => _DropdownValue; set => _DropdownValue = value; }
        public List<ViewKind> RequiredForAssetTypes { get => _RequiredForAssetTypes; set => _RequiredForAssetTypes = value; }
        public string EditableReason { get => _EditableReason; set => _EditableReason = value; }
        public string AdditionalText { get => _AdditionalText; set => _AdditionalText = value; }

        /// <summary>
        /// Either argument may be null. With no definition, the result has a null name and
        /// asset-type list, is editable, has the default LongId and is Text-typed. With no value,
        /// the text and date stay null.
        /// </summary>
        public static PluginWeb_Property From(IProjectEntry propertyDefinition, IRecordStamp propertyValue)
        {
            // IsRequired always starts false and EditableReason always starts empty here, whatever
            // the definition says. Callers set these later, for example through CopySharedValues.
            PluginWeb_Property property = new PluginWeb_Property()
            {
                PropertyName = propertyDefinition?.GetEntryName(),
                IsEditable = propertyDefinition?.IsEntryEnabled() ?? true,
                PropertyDefinitionMasterID = propertyDefinition?.GetContext() ?? default(LongId),
                PropertyType = propertyDefinition?.GetEntryOptions() ?? PropertyKind.Text,
                TextValue = propertyValue?.TitleValue(),
                DateTimeValue = propertyValue?.ModifiedDateValue(),
                DropdownValue = CreateBoxPropertyDropdown(propertyDefinition, propertyValue),
                RequiredForAssetTypes = propertyDefinition?.GetEntryItems(),
                EditableReason = string.Empty,
                IsRequired = false
            };

            return property;
        }

        /// <summary>
        /// Always returns a dropdown object, even when both inputs are null. In that case its
        /// Entries, SelectedEntry and SelectedKey are all null.
        /// </summary>
        private static BoxPropertyDropdown CreateBoxPropertyDropdown(IProjectEntry propertyDefinition, IRecordStamp propertyValue)
        {
            // Each key/value pair from the definition becomes one entry, with the key used as both
            // Key and Id and the value as DisplayValue. For example, a pair (5, "Draft") gives Key
            // 5, Id 5 and DisplayValue "Draft".
            var dropdown = new BoxPropertyDropdown
            {
                Entries = propertyDefinition?.GetEntryProperties()?.Select(kv => new BoxPropertyDropdownEntry()
                {
                    Key = kv.Key,
                    DisplayValue = kv.Value,
                    Id = kv.Key
                }).ToList()
            };

            // The selection is the first entry whose Key equals the key of the value's OwnerValue.
            // With no value, nothing is selected.
            dropdown.SelectedEntry = propertyValue == null ? null : dropdown.Entries?.FirstOrDefault(e => e?.Key == propertyValue?.OwnerValue()?.Key);
            // SelectedKey mirrors the selected entry, so it is null whenever no entry matched.
            dropdown.SelectedKey = dropdown.SelectedEntry?.Key;

            return dropdown;
        }

        /// <summary>
        /// pluginProperty must not be null. IsEditable, IsRequired, RequiredForAssetTypes,
        /// EditableReason and AdditionalText are not passed on.
        /// </summary>
        public static BuildProperty ToPririLorProperty(PluginWeb_Property pluginProperty)
        {
            BuildProperty property = new BuildProperty();
            property.SetContent(pluginProperty.PropertyDefinitionMasterID);
            property.SetLabel(pluginProperty.PropertyName);
            property.SetDataKind(pluginProperty.PropertyType);
            // The options are the entries' display strings in entry order. If the dropdown or its
            // entries are null, an empty list is passed instead.
            property.SetOptions(pluginProperty.DropdownValue?.Entries?.Select(e => e.DisplayValue)?.ToList() ?? new List<string>());
            property.SetDateValue(pluginProperty.DateTimeValue);
            property.SetDropdown(pluginProperty.DropdownValue);
            property.SetText(pluginProperty.TextValue);
            return property;
        }

        /// <summary>
        /// Both arguments must be non-null. The target's name, text, date, dropdown, AdditionalText
        /// and IsFontSubtle keep their own values. The RequiredForAssetTypes list reference is
        /// shared between the two objects, not cloned.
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

        /// <summary>
        /// Returns the same ID as PropertyDefinitionMasterID.
        /// </summary>
        public LongId GetProperty()
        {
            return PropertyDefinitionMasterID;
        }
    }
}

/*
 * Converts property data in three ways. From a project definition plus a user value it builds a
 * plugin property. From a plugin property it fills a BoxPropertyItem through its setters. It also
 * copies the shared metadata from one plugin property to another. Because every read in From goes
 * through null-conditional access, either input to From may be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models {

    public class PluginWeb_Property {

        /// <summary>
        /// If the definition is null, the name and required-types list are null, the ID is the
        /// default LongId, editing is allowed and the type falls back to Text. EditableReason is
        /// always empty and IsRequired always false here.
        /// </summary>
        public static PluginWeb_Property From(IProjectInfo propertyDefinition, IUserProfile propertyValue) { 
            var propDef = new PluginWeb_Property {
                PropertyName = propertyDefinition?.GetName(),
                IsEditable = propertyDefinition?.GetIsEditable() ?? true,
                PropertyDefinitionMasterID = propertyDefinition != null ? propertyDefinition.GetProjectId() : default(LongId),
                PropertyType = propertyDefinition?.GetRoot() ?? PropertyType.Text,
                TextValue = propertyValue?.GetTextValue(),
                DateTimeValue = propertyValue?.GetLastUpdated(),
                DropdownValue = CreateBoxPropertyDropdown(propertyDefinition, propertyValue),
                RequiredForAssetTypes = propertyDefinition?.GetFiles(),
                EditableReason = string.Empty,
                IsRequired = false,
            };
            return propDef;
        }

        /// <summary>
        /// Each definition property pair becomes one entry, with its key used as both Key and Id
        /// and its value as DisplayValue. Entries is null when the definition or its properties are
        /// null.
        /// </summary>
        private static BoxPropertyDropdown CreateBoxPropertyDropdown(IProjectInfo propertyDefinition, IUserProfile propertyValue) {
            var dropdown = new BoxPropertyDropdown {
                Entries = propertyDefinition?.GetProperties()?.Select(a => new BoxPropertyDropdownEntry { Key = a.Key, DisplayValue = a.Value, Id = a.Key }).ToList()
            };
            // Picks the first entry whose key equals the key of the value's dropdown value. For
            // example, entries keyed A and B with a value keyed B select B. If there is no value,
            // no entries or no match, both SelectedEntry and SelectedKey stay null.
            dropdown.SelectedEntry = propertyValue == null ? null : dropdown?.Entries?.FirstOrDefault(a => a?.Key == propertyValue?.GetDropdownValue()?.Key);
            dropdown.SelectedKey = dropdown.SelectedEntry?.Key;

            return dropdown;
        }

        /// <summary>
        /// pluginProperty must not be null, because its members are read directly.
        /// </summary>
        public static BoxPropertyItem ToPririLorProperty(PluginWeb_Property pluginProperty) {
            var prop = new BoxPropertyItem();
            prop.SetParentContext(pluginProperty.PropertyDefinitionMasterID);
            prop.SetDisplayText(pluginProperty.PropertyName);
            prop.SetValueKind(pluginProperty.PropertyType);
            // Passes the entries' display values, not their keys. If there is no dropdown or no
            // entries, an empty list is passed instead of null.
            prop.SetDropdownKeys(pluginProperty.DropdownValue?.Entries?.Select(e => e.DisplayValue).ToList() ?? new List<string>());
            prop.SetDateValue(pluginProperty.DateTimeValue);
            prop.SetDropdown(pluginProperty.DropdownValue);
            prop.SetTextValue(pluginProperty.TextValue);

            return prop;
        }

        /// <summary>
        /// Leaves PropertyName, TextValue, DateTimeValue, DropdownValue, AdditionalText and
        /// IsFontSubtle on the target untouched. Neither argument may be null.
        /// </summary>
        public static void CopySharedValues(PluginWeb_Property from, PluginWeb_Property to) {
            to.EditableReason = from.EditableReason;
            to.IsEditable = from.IsEditable;
            to.DoubleClickToEdit = from.DoubleClickToEdit;
            to.PropertyDefinitionMasterID = from.PropertyDefinitionMasterID;
            to.PropertyType = from.PropertyType;
            to.RequiredForAssetTypes = from.RequiredForAssetTypes;
            to.IsRequired = from.IsRequired;
        }

        public string PropertyName { get; set; }
        public bool IsRequired { get; set; }
        public bool IsEditable { get; set; }
        public bool DoubleClickToEdit { get; set; }
        public LongId PropertyDefinitionMasterID { get; set; }
        public PropertyType PropertyType { get; set; }
        public string TextValue { get; set; }
        public DateTime? DateTimeValue { get; set; }
        public BoxPropertyDropdown DropdownValue { get; set; }

        public List<ResourceKind> RequiredForAssetTypes { get; set; }
        public string EditableReason { get; set; }
        public string AdditionalText { get; set; }
        public bool IsFontSubtle;
        /// <summary>
        /// Returns the same ID as PropertyDefinitionMasterID.
        /// </summary>
        public LongId GetProperty() => PropertyDefinitionMasterID;

    }
}

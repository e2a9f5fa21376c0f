/*
 * Holds one box property with its definition and current value, and serves it through the
 * definition, ID and value interfaces. Text, date and dropdown values sit side by side, and
 * PropertyType decides which of them the getters expose.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxProperty : IBoxPropertyDefinition, IBoxPropertyId, IBoxPropertyValue
    {
        public RPC_ID PropertyDefinitionMasterId { get; set; }
        public PropertyType PropertyType { get; set; }
        public string TextValue { get; set; }
        public DateTime? DateTimeValue { get; set; }
        public BoxPropertyDropdown DropdownValues { get; set; }
        public List<string> DropdownValuesStrings { get; set; }
        public string PropertyName { get; set; }
        public bool IsEditable { get; set; }
        public bool IsEdited { get; set; }
        public List<FileAssetType> RequiredForAssetTypes { get; set; }

        public string GetPropertyName()
        {
            return PropertyName;
        }

        public RPC_ID GetPropertyId()
        {
            return PropertyDefinitionMasterId;
        }

        /// <summary>
        /// Only the field that matches PropertyType is returned, so a Date property with TextValue
        /// set still yields null here.
        /// </summary>
        public string GetStringValue()
        {
            return PropertyType == PropertyType.Text
                ? TextValue
                : null;
        }

        public DateTime? GetDateValue()
        {
            return PropertyType == PropertyType.Date
                ? DateTimeValue
                : null;
        }

        /// <summary>
        /// For a List property the value is the selected dropdown entry as a key and display value
        /// pair, or null when there is no dropdown or no selection.
        /// </summary>
        public KeyValueStringString GetListValue()
        {
            if (PropertyType != PropertyType.List)
            {
                return null;
            }

            BoxPropertyDropdownEntry selectedEntry = DropdownValues?.SelectedEntry;
            return selectedEntry == null
                ? null
                : new KeyValueStringString(selectedEntry.Key, selectedEntry.DisplayValue);
        }

        public List<FileAssetType> GetRequiredForAssetTypes()
        {
            return RequiredForAssetTypes;
        }

        public PropertyType GetPropertyType()
        {
            return PropertyType;
        }

        public bool GetIsEditable()
        {
            return IsEditable;
        }

        public List<KeyValueStringString> GetListOptions()
        {
            // List options come from all dropdown entries regardless of PropertyType. A null entry
            // gives a pair of nulls instead of being skipped.
            List<BoxPropertyDropdownEntry> entries = DropdownValues?.Entries;
            return entries == null
                ? null
                : entries.Select(entry => new KeyValueStringString(entry?.Key, entry?.DisplayValue)).ToList();
        }
    }
}

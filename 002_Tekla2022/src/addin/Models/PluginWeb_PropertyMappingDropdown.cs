/*
 * Holds a property ID, its value, the list of choices and an optional selected value, with a
 * custom-value flag that starts as false.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models {
    internal class PluginWeb_PropertyMappingDropdown {
        public LongId PropertyMasterID;
        public string PropertyValue;
        public string SelectedValue = null;
        public bool AllowCustomValue = false;
        public List<string> Entries;

        /// <summary>
        /// Replaces the four values but not AllowCustomValue, then returns this instance so calls
        /// can chain. Leaving out selectedValue resets SelectedValue to null.
        /// </summary>
        public PluginWeb_PropertyMappingDropdown SetValue(LongId id, string propertyValue, List<string> entries, string selectedValue = null) {
            this.PropertyMasterID = id;
            this.PropertyValue = propertyValue;
            this.Entries = entries;
            this.SelectedValue = selectedValue;
            return this;
        }

    }
}

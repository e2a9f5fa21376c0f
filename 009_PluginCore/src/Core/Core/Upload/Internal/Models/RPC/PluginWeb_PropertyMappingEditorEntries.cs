/*
 * Describes one property mapping dropdown: the property id and value, its entries, the chosen
 * entry and whether custom text is allowed.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.Internal.RPC
{
    internal class PluginWeb_PropertyMappingDropdown
    {
        public int PropertyMasterID;

        public string PropertyValue;

        public string SelectedValue;

        public bool AllowCustomValue;

        public List<string> Entries;

        /// <summary>
        /// Sets every field except AllowCustomValue and returns the same instance, so calls can
        /// chain; the entries list is stored by reference, not copied.
        /// </summary>
        public PluginWeb_PropertyMappingDropdown SetValue(int id, string propertyValue, List<string> entries, string selectedValue = null)
        {
            this.PropertyMasterID = id;
            this.PropertyValue = propertyValue;
            this.Entries = entries;
            this.SelectedValue = selectedValue;

            return this;
        }
    }
}

using System.Collections.Generic;


namespace Calbedex.Plugins.Core.Upload.Internal.RPC
{
	internal class PluginWeb_PropertyMappingDropdown
	{
        /// <summary>
        /// The property master ID of the mapping.
        /// </summary>
		public int PropertyMasterID;
		
		/// <summary>
		/// The property value to edit.
		/// </summary>
        public string PropertyValue;

		/// <summary>
		/// The currently selected value of the mapping-
		/// </summary>
        public string SelectedValue;

        public bool AllowCustomValue;

		/// <summary>
		/// A list of all the available entries for dropdown.
		/// </summary>
        public List<string> Entries;

        public PluginWeb_PropertyMappingDropdown SetValue(
          int id,
          string propertyValue,
          List<string> entries,
          string selectedValue = null)
        {
            this.PropertyMasterID = id;
            this.PropertyValue = propertyValue;
            this.Entries = entries;
            this.SelectedValue = selectedValue;
            return this;
        }
    }
}

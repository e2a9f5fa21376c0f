/*
 * Holds a dropdown's state: a free-text value, the selected key, the original key, the selected
 * entry and the list of entries. No code here keeps the key and the entry in step.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_Dropdown
	{
		private string value;
		private string selectedKey;
		private string originalKey;
		private CAD_DropdownEntry selectedEntry;
		private List<CAD_DropdownEntry> entries;
		public string Value
		{
			get
			{
				// The this. prefix is needed because the setter's implicit parameter is also named
				// value; without it the setter would assign the parameter to itself.
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
		public string SelectedKey
		{
			get
			{
				return selectedKey;
			}
			set
			{
				selectedKey = value;
			}
		}
		public string OriginalKey
		{
			get
			{
				return originalKey;
			}
			set
			{
				originalKey = value;
			}
		}
		public CAD_DropdownEntry SelectedEntry
		{
			get
			{
				return selectedEntry;
			}
			set
			{
				selectedEntry = value;
			}
		}
		public List<CAD_DropdownEntry> Entries
		{
			get
			{
				return entries;
			}
			set
			{
				entries = value;
			}
		}
	}
}

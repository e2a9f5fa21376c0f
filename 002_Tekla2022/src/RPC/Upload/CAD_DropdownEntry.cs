/*
 * One option of a CAD_Dropdown, with a key, the text to show, extra details and an id, all plain
 * strings that start null.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_DropdownEntry
	{
		private string key;
		private string displayValue;
		private string details;
		private string id;
		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}
		public string DisplayValue
		{
			get
			{
				return displayValue;
			}
			set
			{
				displayValue = value;
			}
		}
		public string Details
		{
			get
			{
				return details;
			}
			set
			{
				details = value;
			}
		}
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
	}
}

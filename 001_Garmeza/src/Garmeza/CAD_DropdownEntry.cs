/*
 * Represents one selectable dropdown item with a nullable int Key, a string Id, and DisplayValue
 * and Details text. Each is a plain get/set field, and nothing links Key to Id.
 */
namespace PluginCore.RPC
{
	public class CAD_DropdownEntry
	{
		private int? key;

		private string displayValue;

		private string details;

		private string id;

		public int? Key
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

/*
 * Holds one property's value in several parallel forms: a stored string, a display string, date
 * and date-time forms, and a list of selections, next to a master ID and a name. The setters never
 * derive one form from another, so a caller that changes StoredValue must also update any other
 * form it relies on.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class PropertyValue
	{
		private int masterID;

		private string name;

		private string storedValue;

		private string displayValue;

		private SimpleDate dateValue;

		private SimpleDateTime dateTimeValue;

		private List<string> listSelectionValues;

		private string instanceID;

		public int MasterID
		{
			get
			{
				return this.masterID;
			}
			set
			{
				this.masterID = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string StoredValue
		{
			get
			{
				return this.storedValue;
			}
			set
			{
				this.storedValue = value;
			}
		}

		public string DisplayValue
		{
			get
			{
				return this.displayValue;
			}
			set
			{
				this.displayValue = value;
			}
		}

		/// <summary>
		/// The date, date-time, list and instance ID members are marked IsRequired=false, so
		/// serialized input may leave them out.
		/// </summary>
		[DataMember(IsRequired=false)]
		public SimpleDate DateValue
		{
			get
			{
				return this.dateValue;
			}
			set
			{
				this.dateValue = value;
			}
		}

		[DataMember(IsRequired=false)]
		public SimpleDateTime DateTimeValue
		{
			get
			{
				return this.dateTimeValue;
			}
			set
			{
				this.dateTimeValue = value;
			}
		}

		/// <summary>
		/// Starts null, not as an empty list, and stays null if never assigned.
		/// </summary>
		[DataMember(IsRequired=false)]
		public List<string> ListSelectionValues
		{
			get
			{
				return this.listSelectionValues;
			}
			set
			{
				this.listSelectionValues = value;
			}
		}

		[DataMember(IsRequired=false)]
		public string InstanceID
		{
			get
			{
				return this.instanceID;
			}
			set
			{
				this.instanceID = value;
			}
		}

		public PropertyValue()
		{
		}
	}
}

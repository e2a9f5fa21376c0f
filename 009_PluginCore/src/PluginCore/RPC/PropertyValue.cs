/*
 * Holds one property value in several forms: stored and display strings, a date, a date-time and
 * list selections, plus an integer and a string identifier.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class PropertyValue
	{
		/// <summary>
		/// Omitted when 0, and a reader that finds it missing also ends up with 0.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public int MasterID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		[Obsolete]
		public string Name
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string StoredValue
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string DisplayValue
		{
			get;
			set;
		}

		/// <summary>
		/// The date, date-time, list and instance members are serialized even when null, so an
		/// empty value still appears in the payload.
		/// </summary>
		[DataMember(IsRequired = false)]
		public SimpleDate DateValue
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public SimpleDateTime DateTimeValue
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public List<string> ListSelectionValues
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public string InstanceID
		{
			get;
			set;
		}
	}
}

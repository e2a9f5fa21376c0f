/*
 * Groups a property's value, its view definition and a selected enumeration item into one data
 * contract; any of the three left null is dropped from the serialized form.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class Property
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public PropertyValue Value
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public ViewPropertyDefinition Definition
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public EnumerationItem SelectedEnumerationItem
		{
			get;
			set;
		}
	}
}

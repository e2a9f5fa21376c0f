/*
 * Data contract of string and integer members plus an enum kind; the whole class is marked
 * obsolete, and every member is left out of the serialized form while it holds its default.
 */
using System;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	[Obsolete]
	public class RPC_SystemAttribute
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string TargetType
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public int LayerFieldID
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string MatchName
		{
			get;
			set;
		}

		/// <summary>
		/// IsRequired is not set here, but it defaults to false, so this member behaves like the
		/// others.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string ColumnName
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string Name
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public RPC_SystemAttributeTypeEnum Type
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string MatchedAttributeName
		{
			get;
			set;
		}
	}
}

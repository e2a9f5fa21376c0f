/*
 * Pairs an elevation with an external ID; an elevation of exactly 0.0 is omitted when serialized
 * and reads back as 0.0.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class ResponseLevelsElevationMapping
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public double Elevation
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string ExternalID
		{
			get;
			set;
		}
	}
}

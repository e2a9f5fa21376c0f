/*
 * Reports a version check as two flags and extra text; a false flag is omitted when serialized,
 * and a reader that finds it missing gets false.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class ResponseVersionInfo
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public bool VersionValid
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public bool NewVersionAvailable
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string ExtraInformation
		{
			get;
			set;
		}
	}
}

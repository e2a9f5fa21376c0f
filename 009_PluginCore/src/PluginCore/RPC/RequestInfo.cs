/*
 * Carries per-request context: an authentication string, a module, the client software name and
 * versions, a platform, a URL, a customer ID and the full and short names of the called method.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	[DataContract]
	public class RequestInfo
	{
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string Authentication
		{
			get;
			set;
		}

		/// <summary>
		/// An enum left at its zero value is omitted, and the receiver then reads that same zero
		/// value.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public CalbedexFmModuleEnum Module
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string ClientSoftwareName
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string ClientSoftwareVersion
		{
			get;
			set;
		}

		/// <summary>
		/// This member, MobilePlatform, ClientVersion and both method-name members are written even
		/// when null; the rest are omitted when null.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ClientSoftwareDisplayVersion
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public string MobilePlatform
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public VersionParser ClientVersion
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string Url
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string CustomerId
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public string FullRequestMethodName
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public string ShortRequestMethodName
		{
			get;
			set;
		}
	}
}

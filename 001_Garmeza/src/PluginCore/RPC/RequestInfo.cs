/*
 * Collects per-request context for an RPC call: an authentication string, the module, the client's
 * software name, version strings and mobile platform, a parsed client version, the URL, the
 * customer ID, and full and short method names. Every property is an independent field with no
 * derivation, so ClientVersion is not computed from ClientSoftwareVersion here; whoever fills the
 * object sets each one it needs.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class RequestInfo
	{
		/// <summary>
		/// Kept as the raw string the caller assigned; this class neither parses nor checks it.
		/// </summary>
		private string authentication;

		private CalbedexFmModuleEnum module;

		private string clientSoftwareName;

		private string clientSoftwareVersion;

		private string clientSoftwareDisplayVersion;

		private string mobilePlatform;

		private VersionParser clientVersion;

		private string url;

		private string customerId;

		private string fullRequestMethodName;

		private string shortRequestMethodName;

		public string Authentication
		{
			get
			{
				return this.authentication;
			}
			set
			{
				this.authentication = value;
			}
		}

		public CalbedexFmModuleEnum Module
		{
			get
			{
				return this.module;
			}
			set
			{
				this.module = value;
			}
		}

		public string ClientSoftwareName
		{
			get
			{
				return this.clientSoftwareName;
			}
			set
			{
				this.clientSoftwareName = value;
			}
		}

		public string ClientSoftwareVersion
		{
			get
			{
				return this.clientSoftwareVersion;
			}
			set
			{
				this.clientSoftwareVersion = value;
			}
		}

		[DataMember(IsRequired=false)]
		public string ClientSoftwareDisplayVersion
		{
			get
			{
				return this.clientSoftwareDisplayVersion;
			}
			set
			{
				this.clientSoftwareDisplayVersion = value;
			}
		}

		[DataMember(IsRequired=false)]
		public string MobilePlatform
		{
			get
			{
				return this.mobilePlatform;
			}
			set
			{
				this.mobilePlatform = value;
			}
		}

		[DataMember(IsRequired=false)]
		public VersionParser ClientVersion
		{
			get
			{
				return this.clientVersion;
			}
			set
			{
				this.clientVersion = value;
			}
		}

		public string Url
		{
			get
			{
				return this.url;
			}
			set
			{
				this.url = value;
			}
		}

		public string CustomerId
		{
			get
			{
				return this.customerId;
			}
			set
			{
				this.customerId = value;
			}
		}

		/// <summary>
		/// Full and short method names are both stored as given; the short form is not derived from
		/// the full one here.
		/// </summary>
		[DataMember(IsRequired=false)]
		public string FullRequestMethodName
		{
			get
			{
				return this.fullRequestMethodName;
			}
			set
			{
				this.fullRequestMethodName = value;
			}
		}

		[DataMember(IsRequired=false)]
		public string ShortRequestMethodName
		{
			get
			{
				return this.shortRequestMethodName;
			}
			set
			{
				this.shortRequestMethodName = value;
			}
		}

		public RequestInfo()
		{
		}
	}
}

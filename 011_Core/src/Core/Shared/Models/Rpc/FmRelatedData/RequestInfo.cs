using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	public class RequestInfo
	{
		public string Authentication;

		public CalbedexFmModuleEnum Module;

		public string ClientSoftwareName;

		public string ClientSoftwareVersion;

		/// <summary>
		/// Will be true if the user impersonates another user and is changed with
		/// rights to change/modify and add data.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool EnabledImpersonatorChanges;

        /// <summary>
        /// View of the other Calbedex FM module.
        /// </summary>
		[DataMember(IsRequired = false)]
		public int ViewID;

		public string ClientLanguageCode;

		[DataMember(IsRequired = false)]
		public string HelpDeskSessionId;

		[DataMember(IsRequired = false)]
		public string HelpDeskEmail;

		[DataMember(IsRequired = false)]
		public string ClientSoftwareDisplayVersion;

        /// <summary>
        /// Determines if the mobile application is running on IOS or Android.
        /// </summary>
		[DataMember(IsRequired = false)]
		public string MobilePlatform;

		[DataMember(IsRequired = false)]
		public VersionParser ClientVersion;

		[DataMember(IsRequired = false)]
		public bool ClientIsFmApp;

		[DataMember(IsRequired = false)]
		public bool ClientIsHelpDeskApp;

		// Will ALWAYS be empty/null when returned from the server
		public string Url;

		// Will ALWAYS be empty/null when returned from the server
		public string CustomerId;

        [DataMember(IsRequired = false)]
        public string FullRequestMethodName;

		[DataMember(IsRequired = false)]
		public string ShortRequestMethodName;
    }

	public class VersionParser
	{
		public List<int> ClientVersionNumbers;
	}
}

namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Model for version info
	/// </summary>
	public class ResponseVersionInfo
	{
		/// <summary>
		/// Gets or sets a value indicating whether valid version
		/// </summary>
		public bool VersionValid{get;set;}
		
		/// <summary>
		/// Gets or sets a value indicating whether new version available
		/// </summary>
		public bool NewVersionAvailable{get;set;}
		
		/// <summary>
		/// Gets or sets extra information
		/// </summary>
		public string ExtraInformation{get;set;}
	}
}

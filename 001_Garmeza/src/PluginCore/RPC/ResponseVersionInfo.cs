/*
 * Reports the outcome of a version check as two flags and a free-text note. Both flags default to
 * false, so a fresh instance reads as an invalid version with no update available.
 */
namespace PluginCore.RPC
{
	public class ResponseVersionInfo
	{
		private bool versionValid;

		private bool newVersionAvailable;

		private string extraInformation;

		public bool VersionValid
		{
			get
			{
				return this.versionValid;
			}
			set
			{
				this.versionValid = value;
			}
		}

		public bool NewVersionAvailable
		{
			get
			{
				return this.newVersionAvailable;
			}
			set
			{
				this.newVersionAvailable = value;
			}
		}

		public string ExtraInformation
		{
			get
			{
				return this.extraInformation;
			}
			set
			{
				this.extraInformation = value;
			}
		}

		public ResponseVersionInfo()
		{
		}
	}
}

namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Model for capture groups
	/// </summary>
	public class ViewCaptureGroup
	{
		/// <summary>
		/// Gets or sets the ID of the capture group
		/// </summary>
		public int ID {get;set;}
		
		/// <summary>
		/// Gets or sets the name of the capture group
		/// </summary>
		public string Name {get;set;}
	}
}

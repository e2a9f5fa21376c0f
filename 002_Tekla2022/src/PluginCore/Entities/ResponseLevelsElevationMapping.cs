namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Result contract type for level elevation mapping
	/// </summary>
	public class ResponseLevelsElevationMapping
	{
		/// <summary>
		/// Gets or sets the elevation
		/// </summary>
		public double Elevation {get;set;}
		
		/// <summary>
		/// Gets or sets the external id
		/// </summary>
		public string ExternalID { get;set; }
	}
}

using System.Collections.Generic;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for upload results
	/// </summary>
	public class UploadResult
	{
		/// <summary>
		/// Gets or sets the ID of the building
		/// </summary>
		public int BuildingModelBaseID {get;set;}
		
		/// <summary>
		/// Gets or sets the ID of the building model
		/// </summary>
		public int BuildingModelID {get;set;}
		
		/// <summary>
		/// Gets or sets the drawings
		/// </summary>
		public List<UploadResultDrawingInfo> Drawings {get;set;}
	}
}

using System.Runtime.Serialization;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for site information
	/// </summary>
	public class SiteRestrictions
	{
		/// <summary>
		/// Gets or sets the maximum number of polygons allowed
		/// </summary>
		public int MaxBuildingPolygons {get;set;}
		
		/// <summary>
		/// Gets or sets the current number of polygons used
		/// </summary>
		public int UsedBuildingPolygons {get;set;}
		
		/// <summary>
		/// Gets or sets the maximum number of drawings allowed
		/// </summary>
		public int MaxDrawings {get;set;}
		
		/// <summary>
		/// Gets or sets the current number of drawings used
		/// </summary>
		public int UsedDrawings {get;set;}
		
		/// <summary>
		/// Gets or sets whether has elements
		/// </summary>
		public bool HasElements {get;set;}
		
		/// <summary>
		/// Gets or sets whether surroundings allowed
		/// </summary>
		public bool Surroundings {get;set;}
		
		/// <summary>
		/// Gets or sets whether levels allowed
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool LevelsAllowed {get;set;}
	}
}

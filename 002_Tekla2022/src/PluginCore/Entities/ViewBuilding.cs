using System.Runtime.Serialization;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Data model for the building entity
	/// </summary>
	public class ViewBuilding
	{
		/// <summary>
		/// Gets or sets the ID of the building
		/// </summary>
		public int BuildingID {get;set;}
		
		/// <summary>
		/// Gets or sets the ID of the building's base
		/// </summary>
		public int BaseID {get;set;}
		
		/// <summary>
		/// Gets or sets the name of the building's base
		/// </summary>
		public string Name {get;set;}
		
		/// <summary>
		/// Gets or sets the cache path
		/// </summary>
		public string CachePath {get;set;}
		
		/// <summary>
		/// Gets or sets the building tag which is used to group building models to buildings
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Tag {get;set;}
	}
}

using System.Collections.Generic;
namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Result contract type for level mapping request
	/// </summary>
	public class LevelMapping
	{
		/// <summary>
		/// Gets or sets viewer levels
		/// </summary>
		public List<ViewLevel> Levels {get;set;}
		
		/// <summary>
		/// Gets or sets elevation mappings
		/// </summary>
		public List<ResponseLevelsElevationMapping> ElevationMappings {get;set;}
	}
}

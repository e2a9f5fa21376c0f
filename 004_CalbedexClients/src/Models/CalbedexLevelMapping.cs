/*
 * Result of GetLevels: levels and elevation mappings held in two separate lists.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class CalbedexLevelMapping
    {
        public System.Collections.Generic.List<ViewLevel> Levels { get; set; }
        public System.Collections.Generic.List<ElevationMapping> ElevationMappings { get; set; }
    }
}

/*
 * Result of GetSiteRestrictions: maximum and used counts for building polygons and drawings, and
 * flags for elements, surroundings, rooms, gridlines and levels.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class SiteRestrictions
    {
        public int MaxBuildingPolygons { get; set; }
        public int UsedBuildingPolygons { get; set; }
        public int MaxDrawings { get; set; }
        public int UsedDrawings { get; set; }
        public bool HasElements { get; set; }
        public bool HasSurroundings { get; set; }
        public bool HasRooms { get; set; }
        public bool HasGridlines { get; set; }
        public bool LevelsAllowed { get; set; }
    }
}

/*
 * Site building as returned by GetSiteBuildings: ids, name, cache path and tag.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewBuilding
    {
        public int BuildingId { get; set; }
        public int BaseId { get; set; }
        public string Name { get; set; }
        public string CachePath { get; set; }
        public string Tag { get; set; }
    }
}

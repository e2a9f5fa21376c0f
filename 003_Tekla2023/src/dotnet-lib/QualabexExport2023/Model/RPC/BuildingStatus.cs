/*
 * Carries a building's name, status value, status detail text and site rights ID.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class BuildingStatus
    {
        public string Name { get; set; }
        public BuildingStatusEnum Status { get; set; }
        public string StatusDetail { get; set; }
        public int SiteRightsID { get; set; }
    }
}

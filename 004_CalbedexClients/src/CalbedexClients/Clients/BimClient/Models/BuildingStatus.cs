/*
 * Result of GetBuildingStatus: name, status value with detail, and site rights id.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class BuildingStatus
    {
        public string Name { get; set; }
        public Status Status { get; set; }
        public string StatusDetail { get; set; }
        public int SiteRightsId { get; set; }
    }
}

/*
 * Pairs an elevation with an external id, as listed in CalbedexLevelMapping.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ElevationMapping
    {
        public double Elevation { get; set; }
        public string ExternalId { get; set; }
    }
}

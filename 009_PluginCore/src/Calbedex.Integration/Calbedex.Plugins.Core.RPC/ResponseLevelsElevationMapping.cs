/*
 * One pair linking an elevation value to an external ID, of the kind held in LevelMapping.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ResponseLevelsElevationMapping
    {
        public double Elevation { get; set; }
        public string ExternalID { get; set; }
    }
}

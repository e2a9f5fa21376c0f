/*
 * Pairs one elevation with one external ID string and serves as an entry of
 * LevelMapping.ElevationMappings. The elevation defaults to 0.0 and the ID defaults to null.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ResponseLevelsElevationMapping
    {
        private double elevation;
        private string externalID;

        public double Elevation
        {
            get
            {
                return this.elevation;
            }
            set
            {
                this.elevation = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return this.externalID;
            }
            set
            {
                this.externalID = value;
            }
        }
    }
}

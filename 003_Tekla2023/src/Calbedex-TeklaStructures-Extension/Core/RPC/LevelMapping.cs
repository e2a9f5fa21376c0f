/*
 * Pairs a list of levels with a list of elevation-to-external-ID entries; the two lists are
 * separate properties.
 */
using CalbedexTeklaExtension;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class LevelMapping
    {
        public List<ViewLevel> Levels { get; set; }
        public List<ResponseLevelsElevationMapping> ElevationMappings { get; set; }
    }

    /// <summary>
    /// One elevation value paired with one external ID string.
    /// </summary>
    public class ResponseLevelsElevationMapping
    {
        public double Elevation { get; set; }
        public string ExternalID { get; set; }
    }
}

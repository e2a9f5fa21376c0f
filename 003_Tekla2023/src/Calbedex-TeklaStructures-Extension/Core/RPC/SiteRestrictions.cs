/*
 * Holds maximum and used counts for building polygons and drawings, plus feature flags for the
 * site.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class SiteRestrictions
    {
        public int MaxBuildingPolygons { get; set; }
        public int UsedBuildingPolygons { get; set; }
        public int MaxDrawings { get; set; }
        public int UsedDrawings { get; set; }
        public bool HasElements { get; set; }
        public bool Surroundings { get; set; }

        /// <summary>
        /// The initializer makes this true, so levels stay allowed unless something assigns false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool LevelsAllowed { get; set; } = true;
    }
}

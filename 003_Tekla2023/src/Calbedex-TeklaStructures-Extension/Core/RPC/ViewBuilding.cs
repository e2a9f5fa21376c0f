/*
 * Plain data holder for a building's IDs, name, cache path and an optional tag string.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ViewBuilding
    {
        public int BuildingID { get; set; }
        public int BaseID { get; set; }
        public string Name { get; set; }
        public string CachePath { get; set; }

        /// <summary>
        /// Not required; stays null when no value is supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Tag { get; set; }
    }
}

/*
 * Building descriptor with location, estate, name, address, a master id and a nullable building
 * base id.
 */
namespace PluginCore.RPC
{
    public class FmBuildingInfo
    {
        public string Location { get; set; }
        public string Estate { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int MasterId { get; set; }
        public int? BimBuildingBaseId { get; set; }
    }
}

/*
 * Describes a building by location, estate, name and address, with a master id and a BIM base id
 * that may be null.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class FmBuildingInfo
    {
        public string Location;
        public string Estate;
        public string Name;
        public string Address;
        public int MasterId;
        public int? BimBuildingBaseId;
    }
}

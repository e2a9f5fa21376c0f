/*
 * Groups FM import flags and a building base id with lists of room-to-parameter and room-to-level
 * mappings.
 */
namespace Calbedex.Plugins.Core.RPC
{
    using System.Collections.Generic;

    public class FmMetaData
    {
        public bool SubmitChanges;
        public bool ManualFmImport;
        public bool UpdateAreas;
        public int BuildingBaseId;
        public List<RevitFmRoomMapping> RoomMappings;
        public List<RoomLevelMapping> RoomLevelMappings;
    }
}

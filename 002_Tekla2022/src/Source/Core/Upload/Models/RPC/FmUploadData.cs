/*
 * Upload payload of model ids and base ids. RoomLevelMappings and BIMData are marked nullable, so
 * either may be absent.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class FmUploadData
    {
        public List<int> BuildingModelIds;
        public int BuildingBaseId;
        public int BaseBuildingModelId;
        public List<RoomLevelMapping>? RoomLevelMappings;
        public Commit3d? BIMData;
    }
}

/*
 * Extension that copies an ItemFilter's building ids, room-level mappings and BIM data into a new
 * FmUploadData, returning null for a null filter.
 */
using System.Collections.Generic;
using System.Linq;

internal static class UploadDataMapper {
  public static Calbedex.uk.UploadToCalbedex_201123.FmUploadData ToUploadData(this ItemFilter filter) {
    if (filter == null) return null;

    var result = new Calbedex.uk.UploadToCalbedex_201123.FmUploadData();
    result.BuildingModelIds =
        filter.BuildingModelIds;
    result.BuildingBaseId = filter.BuildingBaseId;
    result.BaseBuildingModelId =
        filter.BaseBuildingModelId;
    // Null mappings become an empty list rather than null, and each entry goes through
    // ToRoomLevelMapping.
    result.RoomLevelMappings =
        filter.RoomLevelMappings?.Select(RoomLevelMappingExtensions.ToRoomLevelMapping)
          .ToList() ??
        new List<Calbedex.uk.UploadToCalbedex_201123.RoomLevelMapping>();
    result.BIMData = BuildingDataMapper.ToBimData(filter.BimData);
    return result;
  }
}

/*
 * Extension method that turns an ItemFilter into the upload model. It copies the building ids
 * directly and hands room-level mappings and BIM data to their own mappers.
 */
using System.Collections.Generic;
using System.Linq;
using mm = Calbedex.uk.UploadToCalbedex_201123;

internal static class UploadDataMapper {
  public static mm.FmUploadData ToUploadData(this ItemFilter filter) {
    // A null filter yields null rather than an empty upload object.
    if (filter == null) return null;

    var result = new mm.FmUploadData();
    result.BuildingModelIds =
        filter.BuildingModelIds;
    result.BuildingBaseId = filter.BuildingBaseId;
    result.BaseBuildingModelId =
        filter.BaseBuildingModelId;
    // A null mapping list becomes an empty list, so the result never carries null here.
    result.RoomLevelMappings =
        filter.RoomLevelMappings?.Select(RoomLevelMappingExtensions.ToRoomLevelMapping)
          .ToList() ??
        new List<mm.RoomLevelMapping>();
    result.BIMData = BuildingDataMapper.ToBimData(filter.BimData);
    return result;
  }
}

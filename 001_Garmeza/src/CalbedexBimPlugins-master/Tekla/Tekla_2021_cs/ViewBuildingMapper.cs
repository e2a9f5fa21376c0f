/*
 * Maps a ViewBuilding onto a new TimeRange: BuildingID to start time, BaseID to end time,
 * CachePath to unit, Tag to category; null gives null.
 */
using static BuildingApiClient;

#nullable disable
internal static class ViewBuildingMapper
{
  public static TimeRange ToBuildingModel(this ViewBuilding building)
  {
    if (building == null)
      return null;
    TimeRange model = new TimeRange();
    model.SetStartTime(building.BuildingID);
    model.SetEndTime(building.BaseID);
    model.Name = building.Name;
    model.SetUnit(building.CachePath);
    model.SetCategory(building.Tag);
    return model;
  }
}

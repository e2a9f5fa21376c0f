// ReSharper disable All

internal static class ViewBuildingMapper
{
    public static Metadata ToBuildingView(this BuildingApiClient.ViewBuilding self)
    {
        if (self == null)
            return null;
        var metadata = new Metadata();
        metadata.SetStartTime(self.BuildingID);
        metadata.SetEndTime(self.BaseID);
        metadata.Name = self.Name;
        metadata.SetDescription(self.CachePath);
        metadata.SetComment(self.Tag);
        return metadata;
    }
}

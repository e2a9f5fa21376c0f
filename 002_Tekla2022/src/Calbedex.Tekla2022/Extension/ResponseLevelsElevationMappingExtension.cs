/// <summary>
/// Converts an API elevation mapping into an ElevationEntry, copying Elevation and using ExternalID
/// as the label. A null input returns null.
/// </summary>
static class ElevationMappingConverter
{
    public static ElevationEntry ToElevationEntry(this BuildingApiClient.ResponseLevelsElevationMapping obj)
    {
        if (obj == null)
            return null;

        var item = new ElevationEntry();
        item.SetElevation(obj.Elevation);
        item.SetLabel(obj.ExternalID);

        return item;
    }
}

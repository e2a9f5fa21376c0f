/// <summary>
/// Maps a BuildingApiClient.LevelMapping to ItemLists, turning Levels into primary items and
/// ElevationMappings into secondary items. A null mapping returns null, and a null list is passed
/// on as null.
/// </summary>
internal static class LevelMappingExtensions
{
    public static ItemLists ToViewModel(this BuildingApiClient.LevelMapping levelMapping)
    {
        if (levelMapping == null)
        {
            return null;
        }

        var itemLists = new ItemLists();

        itemLists.SetPrimaryItems(levelMapping.Levels?.ConvertAll(x => ViewLevelMapper.ToLevelInfo(x)));
        itemLists.SetSecondaryItems(levelMapping.ElevationMappings?.ConvertAll(x => ElevationMappingConverter.ToElevationEntry(x)));

        return itemLists;
    }
}

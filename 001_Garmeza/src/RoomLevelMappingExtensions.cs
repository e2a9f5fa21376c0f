/// <summary>
/// Maps a FolderTag to an FmApiClient RoomLevelMapping with its room and level unique ids, and
/// returns null for a null tag.
/// </summary>
static class RoomLevelMappingExtensions
{
    public static FmApiClient.RoomLevelMapping ToRoomLevelMapping(this FolderTag room)
    {
        return room == null
            ? null
            : new FmApiClient.RoomLevelMapping
            {
                RoomUniqueId = room.GetRoomUniqueId(),
                LevelUniqueId = room.GetLevelUniqueId(),
            };
    }
}

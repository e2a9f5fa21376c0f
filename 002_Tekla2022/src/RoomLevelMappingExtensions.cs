/// <summary>
/// Converts a TextPair into an mm.RoomLevelMapping, with the first text as RoomUniqueId and the
/// second as LevelUniqueId. A null pair returns null.
/// </summary>
internal static class RoomLevelMappingExtensions
{
    public static mm.RoomLevelMapping ToRoomLevelMapping(this TextPair textPair)
    {
        if (textPair == null)
        {
            return null;
        }

        var roomLevelMapping = new mm.RoomLevelMapping();

        roomLevelMapping.RoomUniqueId = textPair.GetFirstText();
        roomLevelMapping.LevelUniqueId = textPair.GetSecondText();

        return roomLevelMapping;
    }
}

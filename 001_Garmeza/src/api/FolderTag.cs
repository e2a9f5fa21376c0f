/// <summary>
/// A room-to-level assignment carried by an ItemCollection: the unique id of the room and of the level
/// it belongs to (RoomLevelMappingExtensions sends it to the FM service).
/// </summary>
public sealed class FolderTag
{
    private string roomUniqueId;

    private string levelUniqueId;

    public string GetRoomUniqueId() { return this.roomUniqueId; }

    public void SetRoomUniqueId(string value) { this.roomUniqueId = value; }

    public string GetLevelUniqueId() { return this.levelUniqueId; }

    public void SetLevelUniqueId(string value) { this.levelUniqueId = value; }
}

/// <summary>
/// A room-to-level assignment carried by an ItemCollection: the unique id of the room and of the level
/// it belongs to (RoomLevelMappingExtensions sends it to the FM service).
/// </summary>
public sealed class FolderTag
{
    private string roomUniqueId;

    private string levelUniqueId;

    public string dbq() { return this.roomUniqueId; }

    public void dbr(string value) { this.roomUniqueId = value; }

    public string dbs() { return this.levelUniqueId; }

    public void dbt(string value) { this.levelUniqueId = value; }
}

namespace Calbedex.Plugins.Core.RPC;

public class RPC_SystemAttribute
{
    public string TargetType;
    public int LayerFieldID;
    public string MatchName;
    public string ColumnName;
    public string Name;
    public RPC_SystemAttributeTypeEnum Type;
    public string MatchedAttributeName;
}

//IMPORTANT: This list should be kept in sync with the server
public enum RPC_SystemAttributeTypeEnum
{
    RoomName = 1,
    RoomNumber,
    RoomCategory,
    RoomSubCategory,
    RoomUser,
    RoomSubUser,
}

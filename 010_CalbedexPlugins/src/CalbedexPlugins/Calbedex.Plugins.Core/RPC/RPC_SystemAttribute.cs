using Calbedex.Plugins.Core.Library;

namespace Calbedex.Plugins.Core.RPC;

public class RPC_SystemAttribute
{
    /// <summary>
    /// Type of the target object the attribute applies to (e.g. Room)
    /// </summary>
    public string TargetType;
    /// <summary>
    /// The fieldID that identifies the mapped field, this field empty for fields added in UserSetting
    /// </summary>
    public int LayerFieldID;
    /// <summary>
    /// Key for the mapped Field
    /// </summary>
    public string MatchName;
    /// <summary>
    /// Name of the column
    /// </summary>
    public string ColumnName;
    /// <summary>
    /// Calbedex Name of target's property containing the defined column information
    /// </summary>
    public string Name;
    /// <summary>
    /// Type of system attribute
    /// </summary>
    public RPC_SystemAttributeTypeEnum Type;
    /// <summary>
    /// Can be added when uploading attributes from file to indicate the corresponding room Name, 
    /// May overwrite the get/setter for TargetAttributeName
    /// </summary>
    public string MatchedAttributeName;
}

/// <summary>
/// Type of system attribute
/// </summary>
public enum RPC_SystemAttributeTypeEnum
{
    RoomName = 1,
    RoomNumber,
    RoomCategory,
    RoomSubCategory,
    RoomUser,
    RoomSubUser
}

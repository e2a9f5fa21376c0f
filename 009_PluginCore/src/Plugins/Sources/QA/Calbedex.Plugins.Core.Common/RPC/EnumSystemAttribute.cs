/*
 * Numbers the room attributes from 1 upward; 0 has no member, so an unset field matches none of
 * them.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum RPC_SystemAttributeTypeEnum
    {
        RoomName = 1,
        RoomNumber = 2,
        RoomCategory = 3,
        RoomSubCategory = 4,
        RoomUser = 5,
        RoomSubUser = 6,
    }
}

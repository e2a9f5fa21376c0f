/*
 * Pairs a room's unique id with the unique id of a level.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public class RoomLevelMapping
	{
		public string RoomUniqueId;
		public string LevelUniqueId;
	}
}

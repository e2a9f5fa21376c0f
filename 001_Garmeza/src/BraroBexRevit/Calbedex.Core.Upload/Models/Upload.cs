/*
 * Carries the FM import flags, a building base id and the room and room-level mapping lists.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class FmMetaData
	{
		public bool SubmitChanges;

		public bool ManualFmImport;

		public bool UpdateAreas;

		public int BuildingBaseId;

		public List<RevitFmRoomMapping> RoomMappings;

		public List<RoomLevelMapping> RoomLevelMappings;
	}
}

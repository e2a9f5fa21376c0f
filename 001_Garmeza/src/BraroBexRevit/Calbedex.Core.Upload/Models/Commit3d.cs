/*
 * Mutable data holder with two integer IDs and three boolean flags, all public fields.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public class Commit3d
	{
		public int ModelId;

		public int BuildingId;

		public bool Surroundings;

		public bool Gridlines;

		public bool Rooms;
	}
}

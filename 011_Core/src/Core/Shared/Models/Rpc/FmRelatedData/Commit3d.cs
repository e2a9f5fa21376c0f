/*
 * Carries a model id and a building id with three flags for surroundings, gridlines and rooms.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
	public class Commit3d
	{
		public int ModelId;

		public int BuildingId;

		public Boolean Surroundings;

		public Boolean Gridlines;

		public Boolean Rooms;
	}
}

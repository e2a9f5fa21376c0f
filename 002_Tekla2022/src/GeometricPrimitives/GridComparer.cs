/*
 * Compares Tekla grids by exact equality of their three coordinate values and by origins that
 * match within 0.001 on each axis. Two null grids, or any null argument, never compare equal.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Model;

public sealed class GridComparer : IEqualityComparer<Grid>
{
	public bool Equals(Grid first, Grid second)
	{
		if (first == null || second == null)
		{
			return false;
		}
		if (first.CoordinateX == second.CoordinateX && first.CoordinateY == second.CoordinateY && first.CoordinateZ == second.CoordinateZ && Math.Abs(first.Origin.X - second.Origin.X) < 0.001 && Math.Abs(first.Origin.Y - second.Origin.Y) < 0.001)
		{
			return Math.Abs(first.Origin.Z - second.Origin.Z) < 0.001;
		}
		return false;
	}

	/// <summary>
	/// Only the coordinate values are hashed, so grids that are equal under the origin tolerance
	/// still get the same hash. For example, origins 0.0004 apart compare equal, and both grids
	/// hash alike.
	/// </summary>
	public int GetHashCode(Grid grid)
	{
		int hash = 17;
		hash = hash * 31 + (grid.CoordinateX?.GetHashCode() ?? 0);
		hash = hash * 31 + (grid.CoordinateY?.GetHashCode() ?? 0);
		hash = hash * 31 + (grid.CoordinateZ?.GetHashCode() ?? 0);
		return hash;
	}
}

using System;
using Tekla.Structures.Model;

public sealed class GridComparer : global::System.Collections.Generic.IEqualityComparer<global::Tekla.Structures.Model.Grid>
{
    public bool Equals(Tekla.Structures.Model.Grid? first, Tekla.Structures.Model.Grid? second)
    {
        if (first == null)
        {
            return false;
        }
        if (second == null)
        {
            return false;
        }
        if (!(first.CoordinateX == second.CoordinateX))
        {
            return false;
        }
        if (first.CoordinateY == second.CoordinateY && first.CoordinateZ == second.CoordinateZ && Math.Abs(first.Origin.X - second.Origin.X) < 0.001 && Math.Abs(first.Origin.Y - second.Origin.Y) < 0.001)
        {
            return Math.Abs(first.Origin.Z - second.Origin.Z) < 0.001;
        }
        return false;
    }

    public int GetHashCode(Tekla.Structures.Model.Grid grid)
    {
        int hash = 17;
        hash = hash * 31 + ( grid.CoordinateX?.GetHashCode() ?? 0 );
        hash = hash * 31 + ( grid.CoordinateY?.GetHashCode() ?? 0 );
        hash = hash * 31 + ( grid.CoordinateZ?.GetHashCode() ?? 0 );
        return hash;
    }
}

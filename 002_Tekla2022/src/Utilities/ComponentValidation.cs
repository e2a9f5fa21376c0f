using System;

internal sealed class VectorCombiner
{
    /// <summary>
    /// Places a copy of the first outline at every point of the second outline and builds the quads between them.
    /// </summary>
    /// <param name="first">The outline that is moved.</param>
    /// <param name="second">The outline that gives the offsets.</param>
    /// <param name="add">True to add the points, false to subtract them.</param>
    /// <param name="closed">True when the second outline is closed.</param>
    /// <returns>The quads between the copies.</returns>
    private static Matrix Combine(PointList first, PointList second, bool add, bool closed)
    {
        int start = !closed ? 1 : 0;
        int firstCount = first.Count;
        int secondCount = second.Count;
        Matrix translated = new Matrix(secondCount);
        foreach (Point2 offset in second)
        {
            PointList row = new PointList(firstCount);
            if (add)
            {
                foreach (Point2 point in first)
                {
                    row.Add(offset + point);
                }
            }
            else
            {
                foreach (Point2 point in first)
                {
                    row.Add(offset - point);
                }
            }
            translated.Add(row);
        }

        Matrix result = new Matrix((secondCount - start) * firstCount);
        int previousRow = closed ? secondCount - 1 : 0;
        int previousColumn = firstCount - 1;
        for (int rowIndex = start; rowIndex < secondCount; rowIndex++)
        {
            for (int column = 0; column < firstCount; column++)
            {
                PointList quad = new PointList(4)
                {
                    translated[previousRow][previousColumn],
                    translated[rowIndex][previousColumn],
                    translated[rowIndex][column],
                    translated[previousRow][column]
                };
                if (!MathHelper.IsClockwise(quad))
                {
                    result.Add(MathHelper.Reverse(quad));
                }
                else
                {
                    result.Add(quad);
                }
                previousColumn = column;
            }
            previousRow = rowIndex;
        }
        return result;
    }

    public static Matrix Sum(PointList polygon1, PointList polygon2, bool closed)
    {
        return MathHelper.Union(Combine(polygon1, polygon2, true, closed), BoundaryMode.Outer);
    }

    /// <summary>
    /// Sums two outlines into a single outline.
    /// </summary>
    /// <param name="polygon1">The first outline.</param>
    /// <param name="polygon2">The second outline.</param>
    /// <param name="closed">True when <paramref name="polygon2"/> is closed.</param>
    /// <param name="round">Rounding level as a power of ten.</param>
    /// <returns>The summed outline.</returns>
    public static ItemCollection Sum(EntryList polygon1, EntryList polygon2, bool closed, int round)
    {
        double roundds = Math.Pow(10, round);
        return MathHelper.Round(MathHelper.Union(Combine(MathHelper.ListRound(polygon1, roundds), 
            MathHelper.ListRound(polygon2, roundds), true, closed), BoundaryMode.Outer),
            1/roundds);
    }

    public static Matrix Difference(PointList polygon1, PointList polygon2, bool closed)
    {
        return MathHelper.Union(Combine(polygon1, polygon2, false, closed), BoundaryMode.Outer);
    }

    /// <summary>
    /// Subtracts the first outline along the second outline.
    /// </summary>
    /// <param name="polygon1">The first outline.</param>
    /// <param name="polygon2">The second outline.</param>
    /// <param name="closed">True when <paramref name="polygon2"/> is closed.</param>
    /// <param name="round">Rounding level as a power of ten.</param>
    /// <returns>The resulting outline.</returns>
    public static ItemCollection Difference(EntryList polygon1, EntryList polygon2, bool closed, int round)
    {
        double roundds = Math.Pow(10, round);
        return MathHelper.Round(MathHelper.Union(Combine(MathHelper.ListRound(polygon1, roundds), 
            MathHelper.ListRound(polygon2, roundds), false, closed), BoundaryMode.Outer),
            1/roundds);
    }
}

using System;

/// <summary>
/// Small computations on the paths of the scene tree (ScaledNode): an integer path (ItemList) scaled back to
/// real coordinates, and the length of a path.
/// </summary>
internal static class Maths
{
    /// <summary> The path with every point multiplied by the factor (integer coordinates back to real ones). </summary>
    public static RecordList Multiply(ItemList items, double factor)
    {
        RecordList result = new RecordList();
        if (items == null)
        {
            return result;
        }
        foreach (LongPoint point in items)
        {
            result.Add(new Vector2D2(point, factor));
        }
        return result;
    }

    /// <summary> The length of the path: the sum of the distances between its consecutive points. </summary>
    public static double GetLength(RecordList path)
    {
        double length = 0d;
        for (int i = 1; i < path.Count; i++)
        {
            double dx = path[i].X - path[i - 1].X;
            double dy = path[i].Y - path[i - 1].Y;
            length += Math.Sqrt(dx * dx + dy * dy);
        }
        return length;
    }
}

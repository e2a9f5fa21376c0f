/*
 * Rounds path coordinates to a fixed precision around a clipping engine inherited from
 * DecimalProjectionStrategy. Paths added through the Add methods are passed to MathHelper.ovo or
 * ovp with scale, along with a role and a closed flag. The TryClip methods run ick with the
 * operation and mode, collect the results, and call ibb whether or not the run threw. Result paths
 * come back through MathHelper.ovq with inverseScale.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class PrecisionRounder : DecimalProjectionStrategy
{
    /// <summary>
    /// Equals 10^decimals: 2 decimals give 100, and -2 give 0.01.
    /// </summary>
    private readonly double scale;
    /// <summary>
    /// Reciprocal of scale, used to map results back: 0.01 for 2 decimals.
    /// </summary>
    private readonly double inverseScale;
    /// <summary>
    /// Field initializers run before the constructor body, so the message is ready when the range
    /// check throws.
    /// </summary>
    private readonly string rangeMessage = StringPool.GetString(744416987);
    public PrecisionRounder(int decimals = 2)
    {
        // Only -8 through 8 inclusive are accepted; for example, 9 throws before any scale is
        // computed.
        if (decimals < -8 || decimals > 8)
        {
            throw new PrecisionRangeException(rangeMessage);
        }
        scale = Math.Pow(10d, (double)decimals);
        inverseScale = 1d / scale;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddRoundedPoint(EntryList path, PathRole role, bool closed)
    {
        ibm(MathHelper.ovo(path, scale), role, closed);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddRoundedShape(ItemCollection paths, PathRole role, bool closed)
    {
        ibn(MathHelper.ovp(paths, scale), role, closed);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddPoint(EntryList path)
    {
        AddRoundedPoint(path, PathRole.Primary, false);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddPointFlagged(EntryList path)
    {
        AddRoundedPoint(path, PathRole.Primary, true);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddPointAlternate(EntryList path)
    {
        AddRoundedPoint(path, PathRole.Secondary, false);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddVertex(ItemCollection paths)
    {
        AddRoundedShape(paths, PathRole.Primary, false);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddVertexFlagged(ItemCollection paths)
    {
        AddRoundedShape(paths, PathRole.Primary, true);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddVertexAlternate(ItemCollection paths)
    {
        AddRoundedShape(paths, PathRole.Secondary, false);
    }
    public bool TryClipPaths(ClipOperation operation, BoundaryMode mode, ItemCollection solution, ItemCollection openSolution)
    {
        Matrix closedPaths = new Matrix(0);
        Matrix openPaths = new Matrix(0);
        bool succeeded = true;
        // Both outputs are cleared first, so a failed run leaves them empty rather than holding
        // stale data.
        solution.Clear();
        openSolution.Clear();
        try
        {
            ick(operation, mode);
            idw(closedPaths, openPaths);
        }
        catch
        {
            succeeded = false;
        }
        // ibb runs on both the success and failure paths, before the outputs are filled.
        ibb();
        if (!succeeded)
        {
            return false;
        }
        // Presetting Capacity to the result count avoids regrowing the list while copying.
        solution.Capacity = closedPaths.Count;
        foreach (PointList path in closedPaths)
        {
            solution.Add(MathHelper.ovq(path, inverseScale));
        }
        openSolution.Capacity = openPaths.Count;
        foreach (PointList path in openPaths)
        {
            openSolution.Add(MathHelper.ovq(path, inverseScale));
        }
        return true;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryClipPathsSingle(ClipOperation operation, BoundaryMode mode, ItemCollection solution)
    {
        // Open results go into a throwaway collection and are discarded.
        return TryClipPaths(operation, mode, solution, new ItemCollection(0));
    }
    public bool TryClipPathsToTree(ClipOperation operation, BoundaryMode mode, ProgressCounter tree, ItemCollection openSolution)
    {
        // The tree is reset with fik, hzo is set, and the tree receives scale through SetAmount,
        // all before the run.
        tree.fik();
        openSolution.Clear();
        hzo = true;
        tree.SetAmount(scale);
        Matrix openPaths = new Matrix(0);
        bool succeeded = true;
        try
        {
            ick(operation, mode);
            iea(tree, openPaths);
        }
        catch
        {
            succeeded = false;
        }
        ibb();
        if (!succeeded)
        {
            return false;
        }
        // Open results are copied only if any exist; otherwise openSolution stays cleared.
        if (openPaths.Count > 0)
        {
            openSolution.Capacity = openPaths.Count;
            foreach (PointList path in openPaths)
            {
                openSolution.Add(MathHelper.ovq(path, inverseScale));
            }
        }
        return true;
    }
    public bool TryClipPathsToTreeSingle(ClipOperation operation, BoundaryMode mode, ProgressCounter tree)
    {
        // As TryClipPathsToTree, but open results are discarded.
        return TryClipPathsToTree(operation, mode, tree, new ItemCollection(0));
    }
}

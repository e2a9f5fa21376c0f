using System;
using System.Runtime.CompilerServices;

[SchemaVersion((byte)1)]
[Payload((byte)0)]
internal sealed class PrecisionRounder : GeometryClipper
{
    private readonly double scale;
    private readonly double inverseScale;
    private readonly string rangeMessage = ResourceStrings.LookupString(-337367559);
    public PrecisionRounder(int precision = 2)
    {
        if (precision < -8 || precision > 8)
        {
            throw new RangeException(this.rangeMessage);
        }

        this.scale = Math.Pow(10.0, (double)precision);
        this.inverseScale = 1.0 / this.scale;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddRounded(RecordList path, PathRole role, bool closed)
    {
        AddPath(PathScaler.ScalePath(path, this.scale), role, closed);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddRoundedList(TextLineList paths, PathRole role, bool closed)
    {
        AddPaths(PathScaler.ScalePaths(paths, this.scale), role, closed);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddStart(RecordList path)
    {
        this.AddRounded(path, PathRole.Subject, false);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddStartReversed(RecordList path)
    {
        this.AddRounded(path, PathRole.Subject, true);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddEnd(RecordList path)
    {
        this.AddRounded(path, PathRole.Clip, false);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddStart(TextLineList paths)
    {
        this.AddRoundedList(paths, PathRole.Subject, false);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddStartReversed(TextLineList paths)
    {
        this.AddRoundedList(paths, PathRole.Subject, true);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void AddEnd(TextLineList paths)
    {
        this.AddRoundedList(paths, PathRole.Clip, false);
    }

    public bool TryCollect(ClipRequest request, FillMode fillMode, TextLineList closedResult, TextLineList openResult)
    {
        GroupList closedPaths = new GroupList(0);
        GroupList openPaths = new GroupList(0);
        bool succeeded = true;
        closedResult.Clear();
        openResult.Clear();
        try
        {
            Prepare(request, fillMode);
            CollectPaths(closedPaths, openPaths);
        }
        catch
        {
            succeeded = false;
        }
        Reset();
        if (!succeeded)
        {
            return false;
        }
        closedResult.Capacity = closedPaths.Count;
        foreach (ItemList path in closedPaths)
        {
            closedResult.Add(PathScaler.UnscalePath(path, this.inverseScale));
        }
        openResult.Capacity = openPaths.Count;
        foreach (ItemList path in openPaths)
        {
            openResult.Add(PathScaler.UnscalePath(path, this.inverseScale));
        }
        return true;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryCollect(ClipRequest request, FillMode fillMode, TextLineList closedResult)
    {
        return this.TryCollect(request, fillMode, closedResult, new TextLineList(0));
    }

    public bool TryCollect(ClipRequest request, FillMode fillMode, ScaleProvider tree, TextLineList openResult)
    {
        tree.ClearChildren();
        openResult.Clear();
        this.TreeOutput = true;
        tree.SetScaleFactor(this.scale);
        GroupList openPaths = new GroupList(0);
        bool succeeded = true;
        try
        {
            Prepare(request, fillMode);
            CollectTree(tree, openPaths);
        }
        catch
        {
            succeeded = false;
        }
        Reset();
        if (!succeeded)
        {
            return false;
        }
        if (openPaths.Count > 0)
        {
            openResult.Capacity = openPaths.Count;
            foreach (ItemList path in openPaths)
            {
                openResult.Add(PathScaler.UnscalePath(path, this.inverseScale));
            }
        }
        return true;
    }

    public bool TryCollect(ClipRequest request, FillMode fillMode, ScaleProvider tree)
    {
        return this.TryCollect(request, fillMode, tree, new TextLineList(0));
    }
}

/// <summary>
/// Holds plain values with no checks or derived state: Record pairs a numeric key with a title, and
/// DisplayOptions2 holds a target Dataset and three integers.
/// </summary>
public sealed class Record
{
    private long _key;
    private string _title;
    public long GetKey() { return this._key; }
    public void SetKey(long key) { _key = key; }
    public string GetTitle() { return this._title; }
    public void SetTitle(string title) { _title = title; }
}

/// <summary>
/// Nothing links the left, top and depth numbers to Target, and the setters accept any int.
/// </summary>
public sealed class DisplayOptions2
{
    private Dataset _target;
    private int _left;
    private int _top;
    private int _depth;
    public Dataset Target { get { return this._target; } set { this._target = value; } }
    public int GetLeft() { return this._left; }
    public void SetLeft(int left) { _left = left; }
    public int GetTop() { return this._top; }
    public void SetTop(int top) { _top = top; }
    public int GetDepth() { return this._depth; }
    public void SetDepth(int depth) { _depth = depth; }
}

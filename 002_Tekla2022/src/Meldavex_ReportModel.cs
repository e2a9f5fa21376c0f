/*
 * Models an axis-aligned rectangle and a selection record that holds project, time-range and
 * profile data. Bounds is a value type with measurements, point and box containment tests, an
 * overlap test and conversion to a four-corner polygon. Annotation only stores values through
 * get/set pairs. It adds two read helpers that report its profile list and name as a selection,
 * and it shares no state with Bounds.
 */
using System;
using System.Collections.Generic;

internal struct Bounds
{
    public double MinX;

    public double MinY;

    public double MaxX;

    public double MaxY;

    public Bounds(double minX, double minY, double maxX, double maxY)
    {
        MinX = minX;
        MinY = minY;
        MaxX = maxX;
        MaxY = maxY;
    }

    public Bounds(Bounds other) : this(other.MinX, other.MinY, other.MaxX, other.MaxY)
    {
    }
    /// <summary>
    /// With false, min fields start at double.MaxValue and max fields at double.MinValue, giving an
    /// inverted box: IsEmpty returns true and GetWidth overflows to negative infinity.
    /// </summary>
    public Bounds(bool zero)
    {
        if (zero)
        {
            MinX = 0.0;
            MinY = 0.0;
            MaxX = 0.0;
            MaxY = 0.0;
            return;
        }
        MinX = double.MaxValue;
        MinY = double.MaxValue;
        MaxX = double.MinValue;
        MaxY = double.MinValue;
    }

    public double GetWidth()
    {
        double num = MaxX - MinX;
        return num;
    }

    /// <summary>
    /// MinX stays fixed and only MaxX moves, so a zero or negative width makes IsEmpty true.
    /// </summary>
    public void SetWidth(double width)
    {
        MaxX = MinX + width;
    }
    public double GetHeight()
    {
        double num = MaxY - MinY;
        return num;
    }

    public void SetHeight(double height)
    {
        MaxY = MinY + height;
    }
    /// <summary>
    /// A zero extent counts as empty, so Bounds(true), with every field at 0, is empty.
    /// </summary>
    public bool IsEmpty()
    {
        if (MaxY <= MinY)
        {
            return true;
        }
        bool result = MaxX <= MinX;
        return result;
    }

    public Vector2D GetCenter()
    {
        double num = (MinX + MaxX) / 2.0;
        double y = (MinY + MaxY) / 2.0;
        Vector2D result = new Vector2D(num, y);
        return result;
    }
    /// <summary>
    /// Comparisons are strict, so edge points are outside: with 0..10 on both axes, (0, 5) gives
    /// false.
    /// </summary>
    public bool Contains(Vector2D point)
    {
        if (point.X > MinX && point.X < MaxX && point.Y > MinY && point.Y < MaxY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Comparisons are inclusive, so a box contains itself and any box that touches its edges from
    /// inside.
    /// </summary>
    public bool Contains(Bounds other)
    {
        if (other.MinX >= MinX && other.MaxX <= MaxX && other.MinY >= MinY && other.MaxY <= MaxY)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The four values are the overlap rectangle's edges. Strict comparison means boxes that only
    /// share an edge, such as X 0..5 and 5..10, do not intersect.
    /// </summary>
    public bool Intersects(Bounds other)
    {
        double _a = Math.Max(MinX, other.MinX);
        double _b = Math.Min(MaxX, other.MaxX);
        double _c = Math.Max(MinY, other.MinY);
        double _d = Math.Min(MaxY, other.MaxY);
        return _a < _b && _c < _d;
    }

    /// <summary>
    /// Corners start at the min corner and run counter-clockwise when Y points up.
    /// </summary>
    [Level(1)]
    public EntryList ToPolygon()
    {
        EntryList polygon = new EntryList(4);
        polygon.Add(new Vector2D(MinX, MinY));
        polygon.Add(new Vector2D(MaxX, MinY));
        polygon.Add(new Vector2D(MaxX, MaxY));
        polygon.Add(new Vector2D(MinX, MaxY));
        return polygon;
    }
}

public sealed class Annotation : IProjectSelectionState
{
    private System.Nullable<LongId> selectedProjectId;
    private string label;
    private System.Nullable<long> startTicks;
    private System.Nullable<long> endTicks;
    private System.Nullable<long> version;
    private string title;
    private string note;
    private string name;
    private string code;
    private string source;
    private List<IUserProfile> items;
    public System.Nullable<LongId> GetSelectedProjectId()
    {
        return selectedProjectId;
    }
    public void SetSelectedProjectId(System.Nullable<LongId> projectId)
    {
        selectedProjectId = projectId;
    }
    public string get_Label()
    {
        return label;
    }
    public void set_Label(string value)
    {
        label = value;
    }
    public System.Nullable<long> GetStartTicks()
    {
        return startTicks;
    }
    public void SetStartTicks(System.Nullable<long> ticks)
    {
        startTicks = ticks;
    }
    public System.Nullable<long> GetEndTicks()
    {
        return endTicks;
    }
    public void SetEndTicks(System.Nullable<long> ticks)
    {
        endTicks = ticks;
    }
    public System.Nullable<long> GetVersion()
    {
        return version;
    }

    public void SetVersion(System.Nullable<long> value)
    {
        version = value;
    }
    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }
    public string GetNote()
    {
        return note;
    }

    public void SetNote(string value)
    {
        note = value;
    }
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    public string GetSource()
    {
        return source;
    }

    public void SetSource(string value)
    {
        source = value;
    }
    public List<IUserProfile> GetItems()
    {
        return items;
    }
    public void SetItems(List<IUserProfile> value)
    {
        items = value;
    }
    /// <summary>
    /// A stored list is returned as is, so changes to it reach Annotation. When none is stored, a
    /// new empty list is returned but not kept, so additions to it are lost.
    /// </summary>
    public List<IUserProfile> GetSelections()
    {
        List<IUserProfile> values = this.GetItems();
        if (values == null)
        {
            values = new List<IUserProfile>();
        }
        return values;
    }
    public string GetSelectionName()
    {
        return this.Name;
    }
}

/*
 * Holds a set of display settings with a getter and setter for each value, and makes a copy of the
 * whole set through Clone, which passes every value through the same accessors.
 */
using System;

internal sealed class DisplayOptions : ICloneable
{
    private PaperSize _layout;
    private Vector2D _scale;
    private BoundingBox2 _style;
    private bool _visible;
    /// <summary>
    /// Starts as ExportTimestamp.CBGeometryClash rather than null, so a new instance has units set
    /// until SetUnits is called.
    /// </summary>
    private ExportTimestamp? _units = ExportTimestamp.CBGeometryClash;
    private int _level = 1;

    public ExportTimestamp? GetUnits()
    {
        return _units;
    }

    public void SetUnits(ExportTimestamp? updatedValue)
    {
        _units = updatedValue;
    }

    public PaperSize GetLayout()
    {
        return _layout;
    }

    public void SetLayout(PaperSize layout)
    {
        _layout = layout;
    }

    public Vector2D GetScale()
    {
        return _scale;
    }

    public void SetScale(Vector2D scale)
    {
        _scale = scale;
    }

    public BoundingBox2 GetStyle()
    {
        return _style;
    }

    public void SetStyle(BoundingBox2 style)
    {
        _style = style;
    }

    public int GetLevel()
    {
        return _level;
    }

    public void SetLevel(int level)
    {
        _level = level;
    }

    public bool IsVisible()
    {
        return _visible;
    }

    public void SetVisible(bool visible)
    {
        _visible = visible;
    }

    public object Clone()
    {
        DisplayOptions newSetting = new DisplayOptions();

        newSetting.SetUnits(GetUnits());
        newSetting.SetLayout(GetLayout());
        newSetting.SetScale(GetScale());
        // Only the style goes through Duplicate(); units, layout, scale, level and visibility are
        // handed to the copy as they are.
        newSetting.SetStyle(GetStyle().Duplicate());
        newSetting.SetLevel(GetLevel());
        newSetting.SetVisible(IsVisible());

        return newSetting;
    }
}

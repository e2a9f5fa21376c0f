/*
 * Mutable option bag with getter/setter pairs. Clone builds a new instance field by field.
 * Defaults are targetSystem All, level 1 and isEnabled false; the remaining fields start at their
 * type defaults.
 */
using System;

internal sealed class CloneableOptions : ICloneable
{
    private DataSource dataSource;
    private Point2D filterSet;
    private BoundingBox3 formatOptions;
    private bool isEnabled;
    /// <summary>
    /// The type is nullable, so SetTargetSystem(null) is accepted and is copied by Clone as null.
    /// </summary>
    private SelectionKey? targetSystem = SelectionKey.All;
    private int level = 1;

    public SelectionKey? GetTargetSystem()
    {
        return targetSystem;
    }

    public void SetTargetSystem(SelectionKey? value)
    {
        targetSystem = value;
    }

    public DataSource GetDataSource()
    {
        return dataSource;
    }

    public void SetDataSource(DataSource value)
    {
        dataSource = value;
    }

    public Point2D GetFilterSet()
    {
        return filterSet;
    }

    public void SetFilterSet(Point2D value)
    {
        filterSet = value;
    }

    public BoundingBox3 GetFormatOptions()
    {
        return formatOptions;
    }

    public void SetFormatOptions(BoundingBox3 value)
    {
        formatOptions = value;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public object Clone()
    {
        var clone = new CloneableOptions();
        clone.SetTargetSystem(GetTargetSystem());
        clone.SetDataSource(GetDataSource());
        clone.SetFilterSet(GetFilterSet());
        // Only format options go through Copy, and a null value stays null through the ?.
        // operator. The data source and filter set are assigned to the clone as they are.
        clone.SetFormatOptions(GetFormatOptions()?.Copy());
        clone.SetLevel(GetLevel());
        clone.SetIsEnabled(GetIsEnabled());
        return clone;
    }
}

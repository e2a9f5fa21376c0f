/*
 * Mutable sheet model with an id, a name, a width and a height, and a list of parts, each read and
 * written through Get/Set method pairs.
 */
using System;
using System.Collections.Generic;

public sealed class Sheet
{
    private Guid id;

    private string name;

    private double width;

    private double height;

    /// <summary>
    /// Starts as an empty list, so GetParts is non-null until SetParts is given null.
    /// </summary>
    private List<SheetPart> parts = new List<SheetPart>();

    public Guid GetId()
    {
        return this.id;
    }

    public void SetId(Guid value)
    {
        this.id = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public double GetWidth()
    {
        return this.width;
    }

    public void SetWidth(double value)
    {
        this.width = value;
    }

    public double GetHeight()
    {
        return this.height;
    }

    public void SetHeight(double value)
    {
        this.height = value;
    }

    /// <summary>
    /// Returns the live list, so a caller that adds or removes parts changes this sheet.
    /// </summary>
    public List<SheetPart> GetParts()
    {
        return this.parts;
    }

    /// <summary>
    /// Stores the given list as is, so the caller keeps a reference it can still change.
    /// </summary>
    public void SetParts(List<SheetPart> value)
    {
        this.parts = value;
    }
}

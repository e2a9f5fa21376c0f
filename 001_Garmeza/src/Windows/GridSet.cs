/*
 * GridSet holds one exported grid: its identifier, label, start and end height offsets and its
 * lines. The lines list starts empty and GetLines returns the live list, so GridLineFactory adds
 * lines straight into it. SetLines replaces the list reference.
 */
using System;
using System.Collections.Generic;

public sealed class GridSet
{
    private Guid identifier;
    private string label;
    private double startOffset;
    private double endOffset;
    private List<LinkInfo> lines = new List<LinkInfo>();

    public GridSet()
    {
    }

    public Guid GetIdentifier()
    {
        return identifier;
    }

    public void SetIdentifier(Guid value)
    {
        identifier = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public double GetStartOffset()
    {
        return startOffset;
    }

    public void SetStartOffset(double value)
    {
        startOffset = value;
    }

    public double GetEndOffset()
    {
        return endOffset;
    }

    public void SetEndOffset(double value)
    {
        endOffset = value;
    }

    public List<LinkInfo> GetLines()
    {
        return lines;
    }

    public void SetLines(List<LinkInfo> value)
    {
        lines = value;
    }
}

/*
 * Settings data object that keeps a tolerance, tags, a revision number and a label. All except
 * Tags are read and written through get and set methods.
 */
using System.Collections.Generic;

using Calbedex.Plugins.Core.Shared.Models;

public class PluginSettings : Plugin_AbstractData
{
    private double tolerance;
    private List<string> tags;
    private long revision;
    private string label;

    public double GetTolerance()
    {
        return tolerance;
    }

    public void SetTolerance(double value)
    {
        tolerance = value;
    }

    public List<string> Tags
    {
        // Returns the stored list itself, so a caller's changes to it change these settings.
        get => tags;
        set => tags = value;
    }

    public long GetRevision()
    {
        return revision;
    }

    public void SetRevision(long value)
    {
        revision = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}

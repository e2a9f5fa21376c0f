/*
 * Data holder extending Plugin_AbstractData with a scale, tags, a version and a name. Tags is a
 * property and the rest use get and set methods. Scale and version start at 0, tags and name start
 * null, and the setters store values without checks.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Shared.Models;

public class PluginData2 : Plugin_AbstractData
{
    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        this.scale = value;
    }

    public List<string>? Tags
    {
        get
        {
            return this.tags;
        }
        set
        {
            this.tags = value;
        }
    }

    public long GetVersion()
    {
        return this.version;
    }

    public void SetVersion(long value)
    {
        this.version = value;
    }

    public string? GetName()
    {
        return this.name;
    }

    public void SetName(string? value)
    {
        this.name = value;
    }

    private double scale;

    private List<string>? tags;

    private long version;

    private string? name;
}

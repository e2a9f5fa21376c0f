/*
 * Holds plugin settings as a scale, a limit and a label, each behind a get/set method pair with no
 * checks, plus a settable list of tags.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Shared.Models;

public class PluginSettings : Plugin_AbstractData
{
    private double _scale;
    private long _limit;
    private string _label;

    public double GetScale() { return _scale; }

    public void SetScale(double scale) { _scale = scale; }

    /// <summary>
    /// Tags stays null until a caller assigns a list.
    /// </summary>
    public List<string> Tags { get; set; }

    public long GetLimit() { return _limit; }

    public void SetLimit(long limit) { _limit = limit; }

    public string GetLabel() { return _label; }

    public void SetLabel(string label) { _label = label; }
}

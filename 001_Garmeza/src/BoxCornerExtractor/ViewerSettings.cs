/*
 * A mutable bag of viewer settings with paired getters and setters. Margin starts at 0.15, scale
 * at 1.16, labels as an empty dictionary, and every other field at its type default.
 */
using System.Collections.Generic;

internal sealed class ViewerSettings
{
    private bool enabled;

    private Vector3D origin;

    private double depth;

    private double margin = 0.15;

    private double scale = 1.16;

    private Dictionary<string, string> labels = new Dictionary<string, string>();

    public ViewerSettings()
    {
    }

    public double GetMargin()
    {
        return margin;
    }

    public void SetMargin(double value)
    {
        margin = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public Vector3D GetOrigin()
    {
        return origin;
    }

    public void SetOrigin(Vector3D value)
    {
        origin = value;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public double GetDepth()
    {
        return depth;
    }

    public void SetDepth(double value)
    {
        depth = value;
    }

    /// <summary>
    /// The stored dictionary itself is returned, so changes made through it alter these settings
    /// directly.
    /// </summary>
    public Dictionary<string, string> GetLabels()
    {
        return labels;
    }

    /// <summary>
    /// Replaces the reference with no copy and no null check, so later changes to the caller's
    /// dictionary show up here.
    /// </summary>
    public void SetLabels(Dictionary<string, string> value)
    {
        labels = value;
    }
}

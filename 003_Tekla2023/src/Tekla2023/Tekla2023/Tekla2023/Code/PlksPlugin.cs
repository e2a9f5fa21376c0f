/*
 * SegmentData holds two Vector3D points, a weight and a visibility flag, each written by its own
 * setter and read back through a differently named getter.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class SegmentData : Plugin_AbstractData, IExtendedEntity, INamedEntity
{
    private Vector3D start;
    private Vector3D end;
    private double weight;
    private bool visible;
    /// <summary>
    /// Returns the value last passed to SetStart, or the default Vector3D before any call.
    /// </summary>
    public Vector3D GetPrimaryView()
    {
        return start;
    }
    public void SetStart(Vector3D value)
    {
        start = value;
    }
    /// <summary>
    /// Returns the value last passed to SetEnd.
    /// </summary>
    public Vector3D GetSecondaryView()
    {
        return end;
    }
    public void SetEnd(Vector3D value)
    {
        end = value;
    }
    /// <summary>
    /// Returns the weight stored by SetWeight, 0 until set.
    /// </summary>
    public double GetScale()
    {
        return weight;
    }
    public void SetWeight(double value)
    {
        weight = value;
    }
    public bool IsVisible()
    {
        return visible;
    }
    public void SetVisible(bool value)
    {
        visible = value;
    }
}

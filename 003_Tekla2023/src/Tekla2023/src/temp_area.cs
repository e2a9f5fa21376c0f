/*
 * Mutable bag of scaling settings: an enabled flag, an active Vector3D, a last value, a smoothing
 * factor that starts at 0.15, a scale factor that starts at 1.16, and a string property map. Each
 * getter returns the stored field and each setter overwrites it.
 */
using System.Collections.Generic;

internal sealed class ScalingOptions
{
    private bool enabled;
    private Vector3D activeProfile;
    private double lastValue;
    private double smoothingFactor = 0.15;
    private double scaleFactor = 1.16;
    /// <summary>
    /// The map starts empty. GetProperties hands out this same instance, so a caller's edits change
    /// these options.
    /// </summary>
    private Dictionary<string, string> properties = new Dictionary<string, string>();

    public double GetSmoothingFactor()
    {
        return smoothingFactor;
    }

    public void SetSmoothingFactor(double value)
    {
        // No range check: negative, zero, NaN or values above 1 are stored as given.
        smoothingFactor = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public Vector3D GetActiveProfile()
    {
        return activeProfile;
    }

    public void SetActiveProfile(Vector3D value)
    {
        activeProfile = value;
    }

    public double GetScaleFactor()
    {
        return scaleFactor;
    }

    public void SetScaleFactor(double value)
    {
        // Like the other setters, this accepts any double, replacing the 1.16 default.
        scaleFactor = value;
    }

    public double GetLastValue()
    {
        return lastValue;
    }

    public void SetLastValue(double value)
    {
        lastValue = value;
    }

    public Dictionary<string, string> GetProperties()
    {
        return properties;
    }

    public void SetProperties(Dictionary<string, string> value)
    {
        // Replaces the map reference outright and may store null, which later GetProperties calls
        // then return.
        properties = value;
    }
}

/*
 * Exposes plugin version and access level from ServiceLocator2, and forwards zoom changes to the
 * ScaleChanged handler.
 */
using System;

internal sealed class ViewportBridge : IDrawingSelectable
{
    public Action<double> ScaleChanged;

    public string GetPluginVersion()
    {
        return ServiceLocator2.GetPluginVersion();
    }

    public LongId? GetAccessLevel()
    {
        return ServiceLocator2.GetAccessLevel();
    }

    public void SetZoom(double zoom)
    {
        // With no handler assigned, the zoom value is dropped.
        if (ScaleChanged != null)
        {
            ScaleChanged(zoom);
        }
    }
}

/*
 * Holds a replaceable factory for the current ITeklaHost. GetValue returns its default when the
 * factory yields no host, and Release shuts down whatever host the factory returns at that moment.
 */
using System;

internal static class ServiceLocator2
{
    private static Func<ITeklaHost> _hostGetter = () => null;

    public static bool IsProviderSet()
    {
        // The factory is called again on each check, so the result reflects the host it gives now.
        return _hostGetter() != null;
    }

    internal static void SetProvider(Func<ITeklaHost> hostGetter)
    {
        // A null argument restores the host-less factory, so _hostGetter itself is never null.
        _hostGetter = hostGetter ?? (() => null);
    }

    private static ITeklaHost GetHost(string mesg)
    {
        var host = _hostGetter();
        if (host == null)
        {
            return default;
        }

        return host;
    }

    private static T GetValue<T>(Func<ITeklaHost, T> getter, T defaultValue, string mesg)
    {
        var host = GetHost(mesg);
        if (host == null)
        {
            return defaultValue;
        }

        return getter(host);
    }

    public static void Release()
    {
        var modelInstance = GetHost(null);
        modelInstance?.Shutdown();
    }
}

using System;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Validation.VersionValidation;

static class PluginProvider
{
    static Func<IUploadSessionView> viewFactory = () => null;

    public static bool HasProvider()
    {
        return viewFactory() != null;
    }

    internal static void SetProvider(Func<IUploadSessionView> factory)
    {
        viewFactory = factory ?? (() => null);
    }

    static IUploadSessionView GetView(string caller)
    {
        IUploadSessionView result = viewFactory();
        return result;
    }

    static T Query<T>(Func<IUploadSessionView, T> func, T fallback, string caller)
    {
        IUploadSessionView view = GetView(caller);
        if (view == null)
        {
            return fallback;
        }
        return func(view);
    }

    public static void InvokeTarget()
    {
        GetView(null)?.RefreshSession();
    }
}

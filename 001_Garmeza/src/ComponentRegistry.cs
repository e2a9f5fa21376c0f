/*
 * Collects module factories in a static list shared by every registry, then, per registry
 * instance, creates each module, attaches it to a view context and later calls its view-loaded
 * hook. InitializeAll must run first: it invokes each factory, skips null results, calls Attach
 * and keeps the modules that attached without throwing. ShutdownAll calls OnViewLoaded on those
 * kept modules and then empties the list, so FindFirst can find modules only between the two
 * calls. A failure in one module is logged and does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class ComponentRegistry
{
    /// <summary>
    /// Holds the modules whose Attach succeeded, in factory order. InitializeAll appends to it and
    /// ShutdownAll clears it.
    /// </summary>
    private readonly List<IClientSession> _modulesExecuted = new List<IClientSession>();

    public ComponentRegistry()
    {
    }

    /// <summary>
    /// Static, so registrations outlive any instance and apply to every registry created
    /// afterwards.
    /// </summary>
    private static readonly List<Func<IClientSession>> _modules = new List<Func<IClientSession>>();

    /// <remarks>Use this method only for core modules, this method does not check for duplicates,
    /// if you call this method with a specific type from 2 different places it will execute its
    /// <see cref="IClientSession.PreBoot"/> and <see cref="IClientSession.PostBoot"/> methods twice!</remarks>
    public static void RegisterType<T>() where T : IClientSession, new()
    {
        Logger.LogInfo("Registering plugin: " + typeof(T).Name, null);
        // A new instance is created on each InitializeAll call, not once at registration.
        ComponentRegistry._modules.Add(() => new T());
    }

    public static void RegisterFactory(Func<IClientSession> getModule)
    {
        // A null factory is ignored without logging.
        if (getModule != null)
        {
            _modules.Add(getModule);
        }
    }

    internal void InitializeAll(IUploadSessionView context)
    {
        Logger.LogInfo($"Executing {_modules.Count} PreBoot methods", null);
        foreach (Func<IClientSession> getModule in _modules)
        {
            try
            {
                IClientSession bootstrapModule = getModule.Invoke();
                if (bootstrapModule != null)
                {
                    Logger.LogDebug("Executing pre boot for: " + bootstrapModule.GetType().Name, null);
                    bootstrapModule.Attach(context);
                    // Added only after Attach returns, so a module whose Attach throws gets no
                    // OnViewLoaded call.
                    _modulesExecuted.Add(bootstrapModule);
                }
            }
            catch (Exception exception)
            {
                Logger.LogError($"Failed pre boot for: {exception.Message}", exception);
            }
        }
    }

    internal void ShutdownAll()
    {
        Logger.LogInfo($"Executing {_modulesExecuted.Count} PostBoot methods", null);
        foreach (IClientSession boostrapModule in _modulesExecuted)
        {
            try
            {
                Logger.LogDebug("Executing post boot for: " + boostrapModule.GetType().Name, null);
                boostrapModule.OnViewLoaded();
            }
            catch (Exception exception)
            {
                Logger.LogError($"Failed post boot for: {exception.Message}", exception);
            }
        }

        _modulesExecuted.Clear();
    }

    public T FindFirst<T>() where T : class
    {
        try
        {
            // OfType matches any module assignable to T, such as an interface it implements, and
            // the earliest registered match wins.
            T module = _modulesExecuted.OfType<T>().FirstOrDefault();
            if (module == null)
            {
                Logger.LogError(ResourceStrings.LookupString(-337371156) + typeof(T).Name + ResourceStrings.LookupString(-337371196), null);
                return default(T);
            }

            return module;
        }
        catch (Exception exception)
        {
            Logger.LogError(ResourceStrings.LookupString(-337371524) + typeof(T).Name + ResourceStrings.LookupString(-337371559) + exception.Message, exception);
            return default(T);
        }
    }
}

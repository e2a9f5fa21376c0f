/*
 * Creates, attaches and detaches listeners for the plugin host. Factories sit in a static list
 * shared by every registry, while each instance keeps the listeners it created. A registration
 * only counts if it comes before InitializeAll, and a factory registered twice produces two
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class PluginRegistry
{
    private static readonly List<Func<IPluginHostListener>> factories = new List<Func<IPluginHostListener>>();

    private readonly List<IPluginHostListener> listeners = new List<IPluginHostListener>();

    public static void Register<T>() where T : IPluginHostListener, new()
    {
        Logger.LogWarning(StringPool.GetString(744413134) + typeof(T).Name, null);
        factories.Add(() => new T());
    }

    public static void Register(Func<IPluginHostListener> factory)
    {
        if (factory != null)
        {
            factories.Add(factory);
        }
    }

    /// <summary>
    /// Runs every factory in registration order. A null result is skipped, and an exception from
    /// the factory or from Attach is logged while the loop goes on, so only listeners whose Attach
    /// returned are kept. Calling it again adds a second set.
    /// </summary>
    internal void InitializeAll(ITeklaHost host)
    {
        Logger.LogWarning(string.Format(StringPool.GetString(744413165), factories.Count), null);
        foreach (Func<IPluginHostListener> factory in factories)
        {
            try
            {
                IPluginHostListener listener = factory();
                if (listener == null)
                {
                    continue;
                }
                Logger.LogInfo(StringPool.GetString(744412165) + listener.GetType().Name, null);
                listener.Attach(host);
                listeners.Add(listener);
            }
            catch (Exception ex)
            {
                Logger.LogFatal(StringPool.GetString(744412197) + ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// Detaches in the order the listeners were added, logging failures, then empties the list
    /// whether or not each Detach succeeded.
    /// </summary>
    internal void ShutdownAll()
    {
        Logger.LogWarning(string.Format(StringPool.GetString(744412284), listeners.Count), null);
        foreach (IPluginHostListener listener in listeners)
        {
            try
            {
                Logger.LogInfo(StringPool.GetString(744412308) + listener.GetType().Name, null);
                listener.Detach();
            }
            catch (Exception ex)
            {
                Logger.LogFatal(StringPool.GetString(744412340) + ex.Message, ex);
            }
        }
        listeners.Clear();
    }

    /// <summary>
    /// Returns the first kept listener assignable to T, or logs and returns null when there is
    /// none.
    /// </summary>
    public T FindFirst<T>() where T : class
    {
        try
        {
            T found = listeners.OfType<T>().FirstOrDefault();
            if (found == null)
            {
                Logger.LogFatal(StringPool.GetString(744412366) + typeof(T).Name + StringPool.GetString(744412390), null);
                return null;
            }
            return found;
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744412510) + typeof(T).Name + StringPool.GetString(744412539) + ex.Message, ex);
            return null;
        }
    }
}

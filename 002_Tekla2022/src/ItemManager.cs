/*
 * Tracks UI service clients in a registry stack, whose Peek result is the default service, and in
 * a map keyed by each client's service name. RegisterCommands opens a client on the UI thread,
 * adds its commands and maps it, while Register pushes a client and shows it if it is a
 * WebViewWindow. SetLogFile disposes a named client and drops it from both collections, and
 * Dispose clears both after disposing every mapped client.
 */
using Login;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

public sealed class ItemManager : IServiceHost, IDisposable
{
    private bool isDisposed = false;
    /// <summary>
    /// Set only while Unregister runs Register, so a nested Unregister during that span is logged
    /// and ignored.
    /// </summary>
    private bool enterGate = false;

    private readonly IntPtr handle;

    /// <summary>
    /// Filled by Register; it may hold clients absent from the map, which Dispose clears without
    /// disposing them.
    /// </summary>
    private readonly LinkedStack<IServiceClient> registry = new LinkedStack<IServiceClient>();

    /// <summary>
    /// A registry that enables easy access to each ui instance by the instance identifier.
    /// </summary>
    private readonly Dictionary<string, IServiceClient> mapByInstanceId = new Dictionary<string, IServiceClient>();
    public ItemManager()
    {
        handle = IntPtr.Zero;
    }

    public ItemManager(IntPtr handle)
    {
        this.handle = handle;
    }

    public void RegisterCommands<CommandType>(IServiceClient ui, List<CommandType> commands, Uri localWsServerPath) where CommandType : ServiceCommands
    {
        if (ui == null)
        {
            Logger.LogInfo(StringPool.GetString(744398501), null);
            return;
        }

        string instanceId = ui.GetServiceName();
        // Disposes and unmaps any client already under this name, unless the manager is disposed
        // or that window refuses to close; only a client kept that way trips the duplicate check
        // below.
        SetLogFile(instanceId);

        ServiceOptions instanceConfig = new ServiceOptions
        {
            LogAction = Logger.GetErrorHandler(),
            Verbose = VersionProvider.IsDebugBuild,
            Endpoint = localWsServerPath
        };

        if (mapByInstanceId.ContainsKey(instanceId))
        {
            Logger.LogWarning(StringPool.GetString(744398532) + instanceId, null);
            return;
        }

        // Opening and command registration run on the UI thread; a null command list still opens
        // the client.
        UiDispatcher2.InvokeOnUiThread(delegate
        {
            ui.Open(ValidationState.GetName(), VersionProvider.GetVersion(), instanceConfig);
            if (commands == null)
            {
                return;
            }
            foreach (CommandType command in commands)
            {
                ui.RegisterCommands<ServiceCommands>(command);
            }
        }, null);

        mapByInstanceId.Add(instanceId, ui);
    }

    public void Register(IServiceClient instance)
    {
        if (instance == null)
        {
            return;
        }

        registry.Push(instance);
        WebViewWindow window = instance as WebViewWindow;
        if (window == null)
        {
            return;
        }

        // An STA caller shows the window directly; other threads pass the same call to the UI
        // thread.
        if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
        {
            HandleValidator.GetInstance().ShowWindow(window, null, null);
            return;
        }

        UiDispatcher2.InvokeOnUiThread(delegate
        {
            HandleValidator.GetInstance().ShowWindow(window, null, null);
        }, null);
    }

    public void Unregister(IServiceClient state)
    {
        if (enterGate)
        {
            Logger.LogError(StringPool.GetString(744398601), null);
            return;
        }

        enterGate = true;
        Register(state);
        enterGate = false;
    }

    public IServiceClient GetServiceByName(string id)
    {
        if (mapByInstanceId.TryGetValue(id, out IServiceClient value))
        {
            return value;
        }
        return null;
    }

    public IServiceClient GetDefaultService()
    {
        if (!(registry?.Count == 0))
        {
            return registry?.Peek();
        }
        return null;
    }

    public IServiceClient GetCurrentService()
    {
        IServiceClient value = GetDefaultService();
        if (value != null)
        {
            return value;
        }
        // Falls back to the last entry the map enumerates, which covers clients added only through
        // RegisterCommands.
        if (!(mapByInstanceId?.Count == 0) && mapByInstanceId != null)
        {
            return mapByInstanceId.LastOrDefault().Value;
        }
        return null;
    }

    public void Start()
    {
        UiDispatcher2.InvokeOnUiThread(CloseDefaultWindow, null);
    }

    public void Stop()
    {
        // Only the HandleValidator entry is removed; the client stays in the registry and is not
        // disposed.
        WebViewWindow window = GetDefaultService() as WebViewWindow;
        if (window != null)
        {
            HandleValidator.GetInstance().RemoveWindow(window);
        }
    }

    public void InvokeService<ClientServiceType>(IServiceClient instance, Action<ClientServiceType> invoke) where ClientServiceType : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new()
    {
        if (instance == null)
        {
            Logger.LogInfo(StringPool.GetString(744398662), null);
            return;
        }

        string instanceId = instance.GetServiceName();
        IServiceClient instanceById = GetServiceByName(instanceId);
        if (instanceById == null)
        {
            Logger.LogInfo(StringPool.GetString(744398732), null);
            return;
        }

        // Acts on the client mapped under the name, not necessarily the instance passed in; an
        // unmapped name is logged and skipped.
        instanceById.Use<ClientServiceType>(invoke);
    }

    public void SetLogFile(string id)
    {
        if (isDisposed)
        {
            return;
        }

        IServiceClient instanceById = GetServiceByName(id);
        if (instanceById == null)
        {
            return;
        }

        WebViewWindow window = instanceById as WebViewWindow;
        // A window whose CanClose returns false stays registered and undisposed.
        if (window != null && !window.CanClose())
        {
            return;
        }

        // A client missing from the registry is still disposed and unmapped; the miss is only
        // logged.
        if (!registry.Remove(instanceById))
        {
            Logger.LogInfo(StringPool.GetString(744398806), null);
        }

        instanceById.Dispose();
        mapByInstanceId.Remove(id);
    }

    public bool IsRunning(IServiceClient state)
    {
        IServiceClient userControlView = state;
        if (userControlView != null)
        {
            // Running means open and still in the registry; a client known only to the map counts
            // as not running.
            return userControlView.IsOpen() && registry.Contains(state);
        }
        return false;
    }

    private void ClearUIResources()
    {
        registry.Clear();
        foreach (IServiceClient item in mapByInstanceId.Values.OfType<IServiceClient>())
        {
            item.Dispose();
        }
        mapByInstanceId.Clear();
    }

    protected void DisposeCore(bool disposing)
    {
        if (isDisposed)
        {
            return;
        }

        // Runs once: later calls stop at the isDisposed check, and SetLogFile also returns early
        // from then on.
        if (disposing)
        {
            ClearUIResources();
            registry.Clear();
            mapByInstanceId.Clear();
        }

        isDisposed = true;
    }

    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    public IntPtr GetHandle()
    {
        return handle;
    }

    private void CloseDefaultWindow()
    {
        WebViewWindow window = GetDefaultService() as WebViewWindow;
        if (window == null)
        {
            return;
        }

        // ApproveClose runs before Close, both inside one synchronous Invoke on the window's
        // dispatcher.
        window.Dispatcher.Invoke(() =>
        {
            window.ApproveClose();
            window.Close();
        });
    }
}

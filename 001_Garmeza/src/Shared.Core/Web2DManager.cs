using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App;
using Calbedex.Plugins.Core.Shared.Services;

public sealed class PluginRegistry : IWebViewHost, IDisposable
{
    public void RegisterPlugin<CommandType>(IWebViewHost2? plugin, List<CommandType>? commands, Uri? serverUri) where CommandType : ServiceCommands
    {
        if (plugin == null)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337357433), null);
            return;
        }
        string text = plugin.GetHostName();
        this.ClosePlugin(text);
        ConnectionOptions options = new ConnectionOptions
        {
            ErrorCallback = Logger.GetErrorHandler(),
            IsSecure = new bool?(ValidationState.IsReady),
            ServerUri = serverUri
        };
        if (this.plugins.ContainsKey(text))
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337357338) + text, null);
            return;
        }
        ThreadingHelper.InvokeOnContext(delegate()
        {
            plugin.Navigate(ValidationState.GetProgramKind(), ValidationState.GetPluginVersionString(), options);
            if (commands == null)
            {
                return;
            }
            foreach (CommandType command in commands)
            {
                plugin.RegisterCommands<ServiceCommands>(command);
            }
        }, null);
        this.plugins.Add(text, plugin);
    }

    public void LaunchPlugin(IWebViewHost2? plugin)
    {
        if (plugin == null)
        {
            return;
        }
        this.pluginStack.Push(plugin);
        WebViewWindow? window = plugin as WebViewWindow;
        if (window == null)
        {
            return;
        }
        if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
        {
            HandleValidator.GetInstance().ShowWindow(window, null, null);
            return;
        }
        ThreadingHelper.InvokeOnContext(delegate()
        {
            HandleValidator.GetInstance().ShowWindow(window, null, null);
        }, null);
    }

    public void SafeLaunchPlugin(IWebViewHost2? plugin)
    {
        if (this.launching)
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337357781), null);
            return;
        }
        this.launching = true;
        this.LaunchPlugin(plugin);
        this.launching = false;
    }

    public IWebViewHost2? FindPlugin(string? hostName)
    {
        IWebViewHost2 result;
        if (!this.plugins.TryGetValue(hostName, out result))
        {
            return null;
        }
        return result;
    }

    public IWebViewHost2? GetCurrentPlugin()
    {
        if (this.pluginStack == null || this.pluginStack.Count == 0)
        {
            return null;
        }
        LinkedStack<IWebViewHost2> stack = this.pluginStack;
        if (stack == null)
        {
            return null;
        }
        return stack.Peek();
    }

    public IWebViewHost2? GetLastPlugin()
    {
        IWebViewHost2? plugin = this.GetCurrentPlugin();
        if (plugin != null)
        {
            return plugin;
        }
        if (!(this.plugins?.Count == 0))
        {
            Dictionary<string, IWebViewHost2> registered = this.plugins;
            if (registered == null)
            {
                return null;
            }
            return (from kv in registered.AsEnumerable<KeyValuePair<string, IWebViewHost2>>()
                    select kv.Value).LastOrDefault<IWebViewHost2>();
        }
        return null;
    }

    public void ScheduleClose()
    {
        ThreadingHelper.InvokeOnContext(new Action(this.CloseTopWindow), null);
    }

    public void ShutdownCurrent()
    {
        WebViewWindow? window;
        if ((window = (this.GetCurrentPlugin() as WebViewWindow)) == null)
        {
            return;
        }
        HandleValidator.GetInstance().CloseDialogAndWait(window);
    }

    public void ApplyToPlugin<ClientServiceType>(IWebViewHost2? plugin, Action<ClientServiceType>? action) where ClientServiceType : BaseClientService, new()
    {
        if (plugin == null)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337357724), null);
            return;
        }
        string key = plugin.GetHostName();
        IWebViewHost2? registered = this.FindPlugin(key);
        if (registered == null)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337357650), null);
            return;
        }
        registered.UseService<ClientServiceType>(action);
    }

    public void ClosePlugin(string hostName)
    {
        if (this.disposed)
        {
            return;
        }
        IWebViewHost2? plugin = this.FindPlugin(hostName);
        if (plugin == null)
        {
            return;
        }
        WebViewWindow? window = plugin as WebViewWindow;
        if (window != null && !window.CanClose())
        {
            return;
        }
        if (!this.pluginStack.Remove(plugin))
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337357580), null);
        }
        plugin.Dispose();
        this.plugins.Remove(hostName);
    }

    public bool ContainsPlugin(IWebViewHost2? plugin)
    {
        IWebViewHost2? plugin2 = plugin;
        if (plugin2 == null)
        {
            return false;
        }
        bool isReady = plugin2.IsReady();
        return isReady & this.pluginStack.Contains(plugin);
    }

    private void DisposeAll()
    {
        this.pluginStack.Clear();
        foreach (IWebViewHost2 plugin in this.plugins.Values.OfType<IWebViewHost2>())
        {
            plugin.Dispose();
        }
        this.plugins.Clear();
    }

    protected void DisposeResources(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        if (disposing)
        {
            this.DisposeAll();
            this.pluginStack.Clear();
            this.plugins.Clear();
        }
        this.disposed = true;
    }

    public void Dispose()
    {
        this.DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    public IntPtr GetHandle()
    {
        return this.handle;
    }

    private void CloseTopWindow()
    {
        WebViewWindow? window = this.GetCurrentPlugin() as WebViewWindow;
        if (window == null)
        {
            return;
        }
        window.Dispatcher.Invoke(new Action(delegate()
        {
            window.AllowClose();
            window.Close();
        }));
    }

    public PluginRegistry()
    {
        this.handle = IntPtr.Zero;
    }

    public PluginRegistry(IntPtr handle)
    {
        this.handle = handle;
    }

    private bool disposed;

    private bool launching;

    private readonly LinkedStack<IWebViewHost2> pluginStack = new LinkedStack<IWebViewHost2>();

    private readonly Dictionary<string, IWebViewHost2> plugins = new Dictionary<string, IWebViewHost2>();

    private readonly IntPtr handle;
}

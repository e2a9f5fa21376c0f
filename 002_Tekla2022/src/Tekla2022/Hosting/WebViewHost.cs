/*
 * Hosts a web view session tied to a plugin host and lets subclasses hook into its lifecycle.
 * Create<T> builds a subclass by reflection, then Attach subscribes to host events and builds the
 * service client from the subclass's GetHostConfig; after that OnConfigured, OnAttached and
 * finally OnInitialized run. Host data, state and close events are forwarded to virtual hooks. A
 * close event leads to Close, which unsubscribes, detaches and disposes. Dispose drops the host
 * reference. GetUser and GetSessionId use the host without a null check, so they need an attached,
 * undisposed session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calbedex.Plugins.Core.RPC.Commands;
using TalbeZa.Core.SharedCommands;

public abstract class WebViewHost : IPluginSession, IDisposable
{
    /// <summary>
    /// Set only as the last step of Attach, so it stays false if any earlier step throws, and it
    /// makes a second Attach throw.
    /// </summary>
    private bool _initialized;

    private bool _disposed;

    private ITeklaHost _pluginHost;

    private IServiceClient _serviceClient;

    private PluginStateFlags _flags;

    protected abstract SelectionBundle GetHostConfig();

    protected abstract void OnStart();

    protected abstract void OnHostClosed();

    protected abstract void OnHostEvent(string text, MessageDispatcher.NotificationKind kind, int code);

    protected abstract void OnAttached();

    public IServiceHost ServiceHost { get; private set; }

    protected IServiceClient GetWebView()
    {
        return _serviceClient;
    }

    private void SetWebView(IServiceClient serviceClient)
    {
        _serviceClient = serviceClient;
    }

    /// <summary>
    /// Returns null when the host is null or not ready, or when no constructor accepts args;
    /// nothing is attached in those cases.
    /// </summary>
    private static T Create<T>(IServiceHost serviceHost, ITeklaHost pluginHost, object[] args) where T : WebViewHost
    {
        if (pluginHost == null)
            return default(T);

        if (!pluginHost.IsReady())
            return default(T);

        var bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        T instance;
        try
        {
            // The binding flags let non-public constructors match as well as public ones.
            instance = (T)Activator.CreateInstance(typeof(T), bindingFlags, null, args, null);
        }
        catch (MissingMethodException ex)
        {
            // On a constructor mismatch, the log records the type, the argument type names and
            // every constructor's parameter types, so the two lists can be compared.
            Logger.LogFatal(string.Format(StringPool.GetString(744408208), typeof(T), ex.Message), ex);
            Logger.LogFatal(StringPool.GetString(744408319) + string.Join(StringPool.GetString(744408340), args.Select(arg => arg.GetType().Name)), null);
            Logger.LogFatal(string.Format(StringPool.GetString(744408333), typeof(T)), null);
            foreach (var constructor in typeof(T).GetConstructors(bindingFlags))
            {
                Logger.LogFatal(string.Format(StringPool.GetString(744408359), constructor), null);
                Logger.LogFatal(StringPool.GetString(744408398) + string.Join(StringPool.GetString(744408340), constructor.GetParameters().Select(parameter => parameter.ParameterType.Name)), null);
            }
            return default(T);
        }

        // OnInitialized runs only after Attach has finished, so by then the host, ServiceHost and
        // service client are all in place.
        instance.Attach(serviceHost, pluginHost);
        instance.OnInitialized();
        return instance;
    }

    public void Close()
    {
        OnClosing();
        Teardown();
    }

    private void Attach(IServiceHost serviceHost, ITeklaHost pluginHost)
    {
        if (_initialized)
            throw new InvalidOperationException(StringPool.GetString(744408445));

        if (pluginHost == null)
            throw new ArgumentException(StringPool.GetString(744408473));

        // ServiceHost must be set before ConfigureServiceClient, because that method registers
        // commands through it.
        ServiceHost = serviceHost;
        SubscribeHost(pluginHost);
        ConfigureServiceClient();
        OnConfigured();
        OnAttached();
        _initialized = true;
    }

    private void SubscribeHost(ITeklaHost pluginHost)
    {
        _pluginHost = pluginHost;
        _pluginHost.AddDataChanged(new EventHandler<StateChangedEventArgs>(HandleDataChanged));
        _pluginHost.AddClosed(new EventHandler<EventArgs>(HandleClosed));
        _pluginHost.AddStateChanged(new EventHandler<StateEventArgs>(HandleStateChanged));
    }

    /// <summary>
    /// Runs safely before or after disposal; removal relies on new delegates over the same target
    /// and method comparing equal to the ones that were added.
    /// </summary>
    private void UnsubscribeHost()
    {
        if (_pluginHost == null)
            return;

        _pluginHost.RemoveDataChanged(new EventHandler<StateChangedEventArgs>(HandleDataChanged));
        _pluginHost.RemoveClosed(new EventHandler<EventArgs>(HandleClosed));
        _pluginHost.RemoveStateChanged(new EventHandler<StateEventArgs>(HandleStateChanged));
    }

    private void ConfigureServiceClient()
    {
        var config = GetHostConfig();
        // A Document takes precedence over a Source. If both are null, no client is set and
        // GetHandle returns IntPtr.Zero.
        if (config.Document != null)
        {
            var uri = new Uri(StringPool.GetString(744408569));
            ServiceHost.RegisterCommands<ServiceCommands>(config.Document, config.Commands, uri);
            SetWebView(config.Document);
            return;
        }

        if (config.Source != null)
        {
            // A null item list is first replaced with an empty one. Commands are then appended
            // into a new list rather than into the existing one.
            if (config.Source.GetItems() == null)
                config.Source.SetItems(new List<ServiceCommands>());

            if (config.Commands != null && config.Commands.Count > 0)
                config.Source.SetItems(config.Source.GetItems().Concat(config.Commands).ToList());

            SetWebView(ServiceHost.RegisterCommands<DrawingRequest>(config.Source));
        }
    }

    public bool IsInitialized()
    {
        return _initialized;
    }

    protected virtual void OnInitialized()
    {
    }

    /// <summary>
    /// Unsubscribing comes first, so no host events reach the hooks during OnDetached or after
    /// Dispose.
    /// </summary>
    private void Teardown()
    {
        UnsubscribeHost();
        OnDetached();
        Dispose();
    }

    protected virtual void OnClosing()
    {
    }

    public ITeklaHost GetProject()
    {
        return _pluginHost;
    }

    protected virtual void OnConfigured()
    {
    }

    protected virtual void OnDetached()
    {
    }

    private void HandleDataChanged(object sender, StateChangedEventArgs args)
    {
        OnMessage(args);
    }

    protected virtual void OnMessage(StateChangedEventArgs args)
    {
    }

    private void HandleStateChanged(object sender, EventArgs args)
    {
        OnNavigated();
    }

    protected virtual void OnNavigated()
    {
    }

    /// <summary>
    /// OnHostClosed runs while the host is still referenced. OnProcessFailed runs after Dispose,
    /// when GetProject already returns null.
    /// </summary>
    private void HandleClosed(object sender, EventArgs args)
    {
        OnHostClosed();
        Close();
        OnProcessFailed();
    }

    protected virtual void OnProcessFailed()
    {
    }

    /// <summary>
    /// With no host, it logs, shows a prompt and returns false; otherwise the answer comes from the
    /// plugin id in the host settings.
    /// </summary>
    public bool IsAuthorized()
    {
        if (_pluginHost == null)
        {
            Logger.LogFatal(StringPool.GetString(744408551), null);
            MessageBoxService.ShowPrompt(CommandFactory.HostMissingMessage.GetText(), CommandFactory.HostMissingTitle.GetText(), DialogButtons.OK, AlertIcon.Asterisk);
            return false;
        }

        return PluginVersionChecker.IsPluginAllowed(_pluginHost.GetSettings().GetPluginId());
    }

    public void Connect()
    {
        if (CanStart())
            OnStart();
    }

    public Message GetUser()
    {
        return _pluginHost.GetServices().GetCurrentUser();
    }

    /// <summary>
    /// Bits are set and cleared with OR and AND-NOT. For example, flags A then AddFlag(B) gives
    /// A|B, and RemoveFlag(A) then leaves B.
    /// </summary>
    protected void AddFlag(PluginStateFlags flag)
    {
        _flags = _flags | flag;
    }

    protected void RemoveFlag(PluginStateFlags flag)
    {
        _flags = _flags & ~flag;
    }

    /// <summary>
    /// Enum.HasFlag is true only when every bit of flag is set, so a zero flag always returns true.
    /// </summary>
    public bool HasFlag(PluginStateFlags flag)
    {
        return _flags.HasFlag(flag);
    }

    public virtual string GetSessionId()
    {
        return _pluginHost.GetSettings().GetSessionId();
    }

    protected virtual bool CanStart()
    {
        return true;
    }

    public virtual void CollectItems(ref List<ServiceCommands> items)
    {
        var sharedCommands = new WebViewSharedCommands { WebViewSharedCommandsBehaviour = new ViewportBridge() };
        items.Add(sharedCommands);
        items.Add(new SessionCommands());
    }

    public IntPtr GetHandle()
    {
        var serviceClient = GetWebView();
        if (serviceClient == null)
            return IntPtr.Zero;

        return serviceClient.GetWindowHandle();
    }

    /// <summary>
    /// Repeated calls do nothing, because _disposed is checked first.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (_disposed)
            return;

        _pluginHost = null;
        _disposed = true;
    }

    public void Dispose()
    {
        DisposeResources(true);
        GC.SuppressFinalize(this);
    }
}

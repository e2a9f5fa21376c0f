using Calbedex.Plugins.Core.RPC.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public abstract class ComponentHostBase : IUploadSession, IDisposable
{
    private bool initialized;
    private bool disposed;
    private IUploadSessionView sessionView;
    private IWebViewHost2 rootElement;
    private IWebViewHost context;
    private ApplicationComponentBehaviourFlags flags;
    protected abstract ExportContext CreateContext();
    protected abstract void OnCloseConfirmed();
    protected abstract void OnSessionClosing();
    protected abstract void OnOperationCompleted(string pluginName, Notifier.NoticeKind min, int del);
    protected abstract void OnAttached();
    protected IWebViewHost2 GetRootElement() => rootElement;
    private void SetRootElement(IWebViewHost2 value) => rootElement = value;
    public IWebViewHost GetContext() => context;
    private void SetContext(IWebViewHost value) => context = value;
    private ApplicationComponentBehaviourFlags GetFlags() => flags;
    private void SetFlags(ApplicationComponentBehaviourFlags value) => flags = value;
    internal static T Create<T>(IWebViewHost uiMainThread, IUploadSessionView data, object[] args) where T : ComponentHostBase
    {
        if (data == null) return null;
        if (!data.IsAuthenticated()) return null;
        var bindings = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        T result;
        try
        {
            result = (T)System.Activator.CreateInstance(typeof(T), bindings, null, args, null);
        }
        catch (MissingMethodException error)
        {
            Logger.LogError(string.Format("Failed to create instance of class {0} because of the exception {1}. There might not be a suitable constructor.", typeof(T), error.Message), error);
            Logger.LogError("Arguments:" + string.Join(",", args.Select(x => x.GetType().Name)), null);
            Logger.LogError(string.Format("Constructors for type {0}:", typeof(T)), null);
            foreach (var constructorInfo in typeof(T).GetConstructors(bindings))
            {
                Logger.LogError(string.Format("  Constructor: {0}", constructorInfo), null);
                Logger.LogError("    available arguments:" + string.Join(",", constructorInfo.GetParameters().Select(x => x.ParameterType.Name)), null);
            }
            return null;
        }
        result.Initialize(uiMainThread, data);
        result.OnCreated();
        return result;
    }
    public void EndSession()
    {
        OnReloading();
        Teardown();
    }
    private void Initialize(IWebViewHost uiThread, IUploadSessionView initializationData)
    {
        if (initialized)
            throw new InvalidOperationException("The component has already been initialized.");
        if (initializationData == null) throw new ArgumentException("'Data' can not be empty.");
        SetContext(uiThread);
        AttachSessionView(initializationData);
        RegisterView();
        OnLoaded();
        OnAttached();
        initialized = true;
    }
    private void AttachSessionView(IUploadSessionView value)
    {
        sessionView = value;
        sessionView.AddModelChangedHandler(new EventHandler<ModelChangedEventArgs>(HandleModelChanged));
        sessionView.AddViewChangedHandler(new EventHandler<EventArgs>(HandleViewChanged));
        sessionView.AddStatusHandler(new EventHandler<ContextEventArgs>(HandleStatusChanged));
    }
    private void DetachSessionView()
    {
        if (sessionView == null) return;
        sessionView.RemoveModelChangedHandler(new EventHandler<ModelChangedEventArgs>(HandleModelChanged));
        sessionView.RemoveViewChangedHandler(new EventHandler<EventArgs>(HandleViewChanged));
        sessionView.RemoveStatusHandler(new EventHandler<ContextEventArgs>(HandleStatusChanged));
    }
    private void RegisterView()
    {
        var instance = CreateContext();
        if (instance.View != null)
        {
            var loc = new Uri("http://127.0.0.1");
            this.GetContext().RegisterPlugin<ServiceCommands>(instance.View, instance.Services, loc);
            SetRootElement(instance.View);
            return;
        }
        if (instance.Host != null)
        {
            if (instance.Host.GetItems() == null)
                instance.Host.SetItems(new List<ServiceCommands>());
            if (instance.Services != null && instance.Services.Count > 0)
                instance.Host.SetItems(instance.Host.GetItems().Concat(instance.Services).ToList());
            SetRootElement(this.GetContext().RegisterPlugin<ImportOptions>(instance.Host));
        }
    }
    /// <summary>
    /// True if the user interface component has been initialized, otherwise false. 
    /// </summary>
    public bool IsActive() => this.initialized;
    protected virtual void OnCreated() { }
    private void Teardown()
    {
        DetachSessionView();
        OnTeardown();
        this.Dispose();
    }
    /// <summary>
    /// Function to try and dispose of things we don't want to keep around. 
    /// This can be called beforehand to try and dispose of objects before the actual dispose command is sent 
    /// </summary>
    protected virtual void OnReloading() { }
    public IUploadSessionView GetSessionView() => this.sessionView;
    IUploadSessionView IUploadSession.GetView() => GetSessionView();
    void IUploadSession.BeginSession() => TryClose();
    /// <summary>
    /// Function is called when this user interface component has been initialised. 
    /// </summary>
    protected virtual void OnLoaded() { }
    /// <summary>
    /// Function used to release and unsubscribe event handlers, and anything else not done in Ui Bridge's DefaultComponent destructor 
    /// </summary>
    protected virtual void OnTeardown() { }
    private void HandleModelChanged(object sender, ModelChangedEventArgs eventArgs) => OnViewChanged(eventArgs);
    protected virtual void OnViewChanged(ModelChangedEventArgs args) { }
    private void HandleStatusChanged(object sender, EventArgs eventArgs) => OnStatusChanged();
    protected virtual void OnStatusChanged() { }
    private void HandleViewChanged(object sender, EventArgs eventArgs)
    {
        OnSessionClosing();
        EndSession();
        OnViewLoaded();
    }
    protected virtual void OnViewLoaded() { }
    public bool CanContinue()
    {
        if (sessionView == null)
        {
            Logger.LogError("Tried to login before initialization data was available", null);
            MessageBoxHelper.QueryValue(MessageCatalog.LoginRequired.GetText(), MessageCatalog.Alert.GetText(),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        return VersionGate.CheckVersion(sessionView.GetSessionOptions().GetWebHost());
    }
    public void TryClose()
    {
        if (this.CanClose())
            OnCloseConfirmed();
    }
    public ExportJob GetOptions() => sessionView.GetSessionStatus().GetModel();
    protected void AddFlag(ApplicationComponentBehaviourFlags bti) => SetFlags(GetFlags() | bti);
    protected void RemoveFlag(ApplicationComponentBehaviourFlags bti) => SetFlags(GetFlags() & ~bti);
    public bool ValidateItem(ApplicationComponentBehaviourFlags biv) => GetFlags().HasFlag(biv);
    public virtual string GetDisplayName() => sessionView.GetSessionOptions().GetWebHost();
    protected virtual bool CanClose() => true;
    /// <summary>
    /// Set up basic plugin commands
    /// </summary>
    /// <param name="commands"></param>
    public virtual void CollectServices(ref List<ServiceCommands> commands)
    {
        var webCommands = new TalbeZa.Core.SharedCommands.WebViewSharedCommands();
        webCommands.WebViewSharedCommandsBehaviour = new ValueNotifier();
        commands.Add(webCommands);
        commands.Add(new SessionCommands());
    }
    /// <summary>
    /// Return the main window handle, required for modal windows 
    /// </summary>
    public nint GetHandle() => GetRootElement()?.GetWindowHandle() ?? IntPtr.Zero;
    protected virtual void Release(bool disposing)
    {
        if (disposed) return;
        sessionView = null;
        disposed = true;
    }
    public void Dispose()
    {
        Release(true);
        GC.SuppressFinalize(this);
    }
}
internal sealed class WrappedNode : NamedItem
{
    public readonly IVersionKey Inner;

    public WrappedNode(IVersionKey inner) => Inner = inner;
    public sealed override string Name()
    {
        if (Inner is CompositeChoice composite) return $"Delayed ({composite.Name()})";
        return $"{Inner.Name()} (Delayed)";
    }
    public sealed override System.Collections.Generic.IReadOnlyList<string> Aliases() => Inner.Aliases();
    public sealed override IVersionKey GetParent() => this;
    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });
    public sealed override bool IsReadOnly() => false;
}
internal sealed class RootNode : NamedItem
{
    public sealed override string Name() => "Calbedex Plugin C# Development";
    public sealed override System.Collections.Generic.IReadOnlyList<string> Aliases() => new List<string>();
    public sealed override IVersionKey GetParent() => this;
    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });
    public sealed override bool IsReadOnly() => false;
}

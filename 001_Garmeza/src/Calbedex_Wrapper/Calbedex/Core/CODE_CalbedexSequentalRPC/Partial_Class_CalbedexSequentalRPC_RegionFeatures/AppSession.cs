/*
 * Keeps one process-wide session, tied to a controller found through the current process's main
 * window handle, and runs its lifecycle. GetInstance reuses the stored session while
 * IsAuthenticated holds. Otherwise it tears that session down and builds a new one, whose
 * Initialize hooks active-source changes, builds options, creates the starter, raises the Started
 * and status events and initializes registered components. RefreshSession is the single teardown
 * path. AddModel and RemoveModel replace the held ModelWrapper and call ApplyStatus, which pushes
 * lock and block state into the starter and selects target 0 or 1.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using NordeBex.ClientLib.UserService;
#pragma warning disable CS0108
#pragma warning disable CS8602
#pragma warning disable CS8631
#pragma warning disable CS1998

internal sealed class AppSession : IUploadSessionView, IWebViewEnvironment
{
    /// <summary>
    /// When null, GetAuthToken returns an empty string, GetEnvironment returns None and
    /// IsAuthenticated returns false.
    /// </summary>
    private readonly MessageEventArgs _controller;
    /// <summary>
    /// Only RefreshSession sets this, and nothing resets it, so a closed session stays closed and
    /// GetInstance must build a new one.
    /// </summary>
    private bool _isClosed;
    /// <summary>
    /// Shared by GetInstance and ClearInstance; the provider lambdas read it at call time.
    /// </summary>
    private static AppSession _instance;
    private EventHandler<EventArgs> _viewChanged;
    private EnvironmentConfig _options;
    private EventHandler<ContextEventArgs> _statusChanged;
    private SessionStarter _starter;
    private EventHandler<EventArgs> _started;
    private EventHandler<ModelChangedEventArgs> _modelChanged;
    private readonly ComponentRegistry _components = new ComponentRegistry();
    /// <summary>
    /// Starts as a wrapper around null, so GetSessionStatus returns a wrapper even before any model
    /// is added.
    /// </summary>
    private ModelWrapper _status = new ModelWrapper(null);

    private AppSession(MessageEventArgs controller)
    {
        _controller = controller;
    }

    public ComponentRegistry GetSessionHost()
    {
        return _components;
    }

    public string GetAuthToken()
    {
        return _controller?.GetName() ?? string.Empty;
    }

    public Calbedex.Plugins.Core.RPC.Environment GetEnvironment()
    {
        if (_controller == null)
        {
            return Calbedex.Plugins.Core.RPC.Environment.None;
        }

        return EnvironmentParser.Parse(_controller.GetMessage());
    }

    /// <summary>
    /// Returns null both when the relay finds no controller for the window handle and when the
    /// controller's name is null or empty.
    /// </summary>
    private static MessageEventArgs FindPluginSession()
    {
        var controller = ActiveSourceRelay.GetInstance().LookupProjectFile(Process.GetCurrentProcess().MainWindowHandle);
        if (controller == null || string.IsNullOrEmpty(controller.GetName()))
        {
            return null;
        }

        return controller;
    }

    /// <summary>
    /// Options and _starter must be set before RaiseStatusChanged, because it reads
    /// GetSessionOptions and a null there would throw inside its try and only be logged. Components
    /// are initialized last, so they see a fully prepared session. Returns false only when the
    /// controller guard fails.
    /// </summary>
    private bool Initialize()
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337377711), null);
        if (!Guards.CheckNotNull(_controller, string.Empty))
        {
            return false;
        }

        MessageBoxHelper.GetSession().GetWindowState(MessageCatalog.Initializing);
        ActiveSourceRelay.GetInstance().AddActiveChangedHandler(OnActiveChanged);
        SetSessionOptions(new EnvironmentConfig(EnvironmentParser.Parse(_controller)));
        _starter = new SessionStarter(this);
        RaiseStarted();
        RaiseStatusChanged();
        ValidationLanguageManager.RegisterLanguageManager();
        ThreadingHelper.CaptureContext();
        MessageBoxHelper.Initialize(this);
        GetSessionHost().InitializeAll(this);
        return true;
    }

    /// <summary>
    /// A lock-free subscribe: it combines the handler into the value last read and swaps it in only
    /// if the field still holds that value. If another thread changed the field meanwhile,
    /// CompareExchange returns the newer list and the loop retries with it.
    /// </summary>
    private static void AddHandler<T>(ref EventHandler<T> field, EventHandler<T> value)
    {
        EventHandler<T> current = field;
        EventHandler<T> previous;
        do
        {
            previous = current;
            var combined = (EventHandler<T>)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref field, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same compare-and-swap loop as AddHandler. Delegate.Remove takes out the last matching
    /// occurrence and leaves the list unchanged when the handler is absent.
    /// </summary>
    private static void RemoveHandler<T>(ref EventHandler<T> field, EventHandler<T> value)
    {
        EventHandler<T> current = field;
        EventHandler<T> previous;
        do
        {
            previous = current;
            var remaining = (EventHandler<T>)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref field, remaining, previous);
        }
        while (current != previous);
    }

    public void AddViewChangedHandler(EventHandler<EventArgs> value)
    {
        AddHandler(ref _viewChanged, value);
    }

    public void RemoveViewChangedHandler(EventHandler<EventArgs> value)
    {
        RemoveHandler(ref _viewChanged, value);
    }

    /// <summary>
    /// _isClosed is set before any notification, so a re-entrant call, for example from
    /// OnActiveChanged or a view handler, returns at once. An exception from a view handler is
    /// logged and teardown still continues.
    /// </summary>
    public void RefreshSession()
    {
        if (_isClosed)
        {
            return;
        }

        Logger.LogInfo(ResourceStrings.LookupString(-337377628), null);
        _isClosed = true;
        ActiveSourceRelay.GetInstance().RemoveActiveChangedHandler(OnActiveChanged);

        try
        {
            _viewChanged?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377653), ex);
        }

        GetSessionHost()?.ShutdownAll();
        _starter = null;
        // Clears the static slot only if it still points at this session, so an old session
        // closing late cannot wipe a newer one.
        ClearInstance(this);
        RemoteConfigProvider.Reinitialize(ResourceStrings.LookupString(-337377589));
    }

    private static void ClearInstance(AppSession instance)
    {
        if (_instance != instance)
        {
            return;
        }

        _instance = null;
        PluginProvider.SetProvider(null);
    }

    /// <summary>
    /// Any active-source change tears the session down, whatever the value of isActive.
    /// </summary>
    private void OnActiveChanged(object sender, bool isActive)
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337379032), null);
        RefreshSession();
    }

    /// <summary>
    /// Returns null for a null host. A stored session that is still authenticated is reused and
    /// re-registered with the provider. A stale one is refreshed first, which also clears
    /// _instance, so a failed controller lookup afterwards leaves no session at all.
    /// </summary>
    internal static IUploadSessionView GetInstance(IWebViewHost host)
    {
        if (!Guards.CheckNotNull(host, ResourceStrings.LookupString(-337378948)))
        {
            return null;
        }

        EnsureDefaultProxy();

        if (_instance != null)
        {
            if (_instance.IsAuthenticated())
            {
                // The lambda reads the static field each time it is invoked rather than holding
                // this object.
                PluginProvider.SetProvider(() => _instance);
                return _instance;
            }

            Logger.LogError(ResourceStrings.LookupString(-337379008), null);
            _instance.RefreshSession();
        }

        var controller = FindPluginSession();
        if (controller == null)
        {
            return null;
        }

        _instance = new AppSession(controller);
        PluginProvider.SetProvider(() => _instance);

        // The object returned by GetWindowState is disposed when the block exits, including on the
        // early return after a failed Initialize.
        using (MessageBoxHelper.GetSession().GetWindowState(MessageCatalog.Starting))
        {
            if (!_instance.Initialize())
            {
                // Tearing down here clears _instance and the provider, so callers never receive a
                // session that is half initialized.
                _instance.RefreshSession();
                return null;
            }
        }

        return _instance;
    }

    /// <summary>
    /// Only fills in the system proxy when no default proxy is set, so a proxy configured elsewhere
    /// is kept.
    /// </summary>
    private static void EnsureDefaultProxy()
    {
        if (WebRequest.DefaultWebProxy == null)
        {
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
        }
    }

    /// <summary>
    /// Depends on the relay currently having a source, not on the token value.
    /// </summary>
    public bool IsAuthenticated()
    {
        if (_controller == null)
        {
            return false;
        }

        return ActiveSourceRelay.GetInstance().HasSource();
    }

    public EnvironmentConfig GetSessionOptions()
    {
        return _options;
    }

    private void SetSessionOptions(EnvironmentConfig options)
    {
        _options = options;
    }

    public void AddStatusHandler(EventHandler<ContextEventArgs> value)
    {
        AddHandler(ref _statusChanged, value);
    }

    public void RemoveStatusHandler(EventHandler<ContextEventArgs> value)
    {
        RemoveHandler(ref _statusChanged, value);
    }

    /// <summary>
    /// Raised with a null sender; exceptions thrown by handlers are logged and swallowed.
    /// </summary>
    private void RaiseStatusChanged()
    {
        try
        {
            var args = new ContextEventArgs();
            args.SetEnvironment(GetSessionOptions().GetEnvironment());
            args.SetInstanceUrl(GetSessionOptions().GetInstanceUrl());
            args.SetIdToken(GetSessionOptions().GetIdToken());
            _statusChanged?.Invoke(null, args);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378833), ex);
        }
    }

    public IProjectContext GetSessionModel()
    {
        return _starter;
    }

    public void AddStarted(EventHandler<EventArgs> value)
    {
        AddHandler(ref _started, value);
    }

    public void RemoveStarted(EventHandler<EventArgs> value)
    {
        RemoveHandler(ref _started, value);
    }

    private void RaiseStarted()
    {
        try
        {
            _started?.Invoke(null, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378833), ex);
        }
    }

    public void AddModelChangedHandler(EventHandler<ModelChangedEventArgs> value)
    {
        AddHandler(ref _modelChanged, value);
    }

    public void RemoveModelChangedHandler(EventHandler<ModelChangedEventArgs> value)
    {
        RemoveHandler(ref _modelChanged, value);
    }

    public ModelWrapper GetSessionStatus()
    {
        return _status;
    }

    private void SetStatus(ModelWrapper status)
    {
        _status = status;
    }

    private void SetModel(ExportJob job)
    {
        SetStatus(new ModelWrapper(job));
    }

    /// <summary>
    /// True only when the current wrapper holds a model.
    /// </summary>
    public bool HasSession()
    {
        return GetSessionStatus().HasModel();
    }

    /// <summary>
    /// Has three outcomes. With no disciplines loaded, it logs an error and returns false without a
    /// notice. When the feature is listed, it returns true. Otherwise it shows a notice if notify
    /// is set, logs the disciplines it found and returns false.
    /// </summary>
    public bool TryRequireAccess(PluginFeature feature, bool notify = true)
    {
        if (!GetSessionStatus().HasDisciplines())
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337379280), feature), null);
            return false;
        }

        if (GetSessionStatus().HasDiscipline(feature))
        {
            return true;
        }

        if (notify)
        {
            MessageBoxHelper.ShowNotice();
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337379234), feature, string.Join(ResourceStrings.LookupString(-337375690), GetSessionStatus().GetDisciplines())), null);
        return false;
    }

    /// <summary>
    /// Installs job as the current model and marks it highlighted before applying status. Unlike
    /// AddModel, it raises no model-changed event.
    /// </summary>
    public void RemoveModel(ExportJob job)
    {
        SetModel(job);
        GetSessionStatus().SetHighlighted(true);
        ApplyStatus();
    }

    /// <summary>
    /// Order matters: the model is stored before SelectModel and ApplyStatus read it, and listeners
    /// are notified last. A null job or the same model returns early, with no status change and no
    /// event.
    /// </summary>
    public void AddModel(ExportJob job)
    {
        if (job == null)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337379089), null);
            return;
        }

        if (IsSameModel(job))
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337378507), job.Id), null);
            return;
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337378545), job.Name, job.Id), null);
        SetModel(job);
        SelectModel(job);
        ApplyStatus();

        if (GetSessionStatus().IsBlocked() && GetSessionStatus().GetStatus().HasValue)
        {
            UpdateRepository();
        }

        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337378469), GetSessionStatus().GetModel()), null);
        RaiseModelChanged();
    }

    /// <summary>
    /// A job that requires upload matches on Id: a current Id of 5 against a job Id of 5 is the
    /// same model. Any other job matches only if the current model requires preview and both
    /// destinations are equal.
    /// </summary>
    private bool IsSameModel(ExportJob job)
    {
        ExportJob current = GetSessionStatus().GetModel();
        if (current == null)
        {
            return false;
        }

        if (job.RequiresUpload())
        {
            return current.Id == job.Id;
        }

        return current.RequiresPreview() && current.Destination == job.Destination;
    }

    /// <summary>
    /// Does nothing without a host or for jobs that don't require upload. A selection failure is
    /// logged as fatal and not rethrown, so AddModel goes on.
    /// </summary>
    private void SelectModel(ExportJob job)
    {
        IPluginHost host = GetSessionModel().Credentials();
        if (host == null || !job.RequiresUpload())
        {
            return;
        }

        try
        {
            host.SelectByName(job.GetFileName());
        }
        catch (Exception ex)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337378394) + job.Name + ResourceStrings.LookupString(-337378314) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Message is the instance URL joined with a resource suffix through CombinePath, with no extra
    /// path segments.
    /// </summary>
    private void RaiseModelChanged()
    {
        string url = GetSessionOptions().GetInstanceUrl();
        var args = new ModelChangedEventArgs
        {
            IsModified = true,
            Model = GetSessionStatus().GetModel(),
            Message = SystemHelpers.CombinePath(url + ResourceStrings.LookupString(-337363007), Array.Empty<string>()),
            IsSaved = true
        };

        _modelChanged?.Invoke(null, args);
    }

    /// <summary>
    /// Uses _starter and _controller without null checks, so it may only run after Initialize has
    /// succeeded. Target 1 is selected only when the model is locked and the environment is Prod,
    /// LocalProd or Stage; every other case selects target 0.
    /// </summary>
    private void ApplyStatus()
    {
        if (GetSessionStatus().IsLocked())
        {
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337378763), GetSessionStatus().GetCode(), GetSessionStatus().GetStatusById()), null);
            _starter.SetMessage(_controller.GetName(), GetSessionStatus().GetModel(), GetSessionOptions().CurrentTarget.GetOrder());
        }

        if (GetSessionStatus().IsBlocked())
        {
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337378690), GetSessionStatus().GetStatus(), GetSessionStatus().GetStatusById()), null);
            if (GetSessionStatus().GetStatus().HasValue)
            {
                _starter.OnSessionUpdated(GetSessionStatus().GetStatus().Value);
            }

            MessageBoxHelper.GetSession().SetWindowState(MessageCatalog.LoadingModel);
            string name = _controller.GetName();
            LongId? status = GetSessionStatus().GetStatus();
            // GetValueOrDefault passes the default LongId when no status is present.
            KeyValueConverter.RegisterHandler(name, status.GetValueOrDefault(), GetSessionModel().SessionEvent(), false);
        }

        Calbedex.Plugins.Core.RPC.Environment environment = GetSessionOptions()?.GetEnvironment() ?? Calbedex.Plugins.Core.RPC.Environment.None;
        if (GetSessionStatus().IsLocked()
            && (environment == Calbedex.Plugins.Core.RPC.Environment.Prod
                || environment == Calbedex.Plugins.Core.RPC.Environment.LocalProd
                || environment == Calbedex.Plugins.Core.RPC.Environment.Stage))
        {
            GetSessionOptions().TrySelectTarget(1);
        }
        else
        {
            GetSessionOptions().TrySelectTarget(0);
        }

        _starter.RefreshProgramLink(this);
    }

    /// <summary>
    /// Returns an empty string when the starter has no user; otherwise the first and last names are
    /// joined with a resource separator.
    /// </summary>
    public string GetUserFullName()
    {
        ViewUser user = _starter.GetViewUser();
        if (user == null)
        {
            return string.Empty;
        }

        return string.Join(ResourceStrings.LookupString(-337367599), new[] { user.FirstName, user.LastName });
    }

    public string GetUserEmail()
    {
        ViewUser user = _starter.GetViewUser();
        if (user == null)
        {
            return string.Empty;
        }

        return user.EMail;
    }

    /// <summary>
    /// False when not authenticated, when the method list is null, or when it lacks MFA.
    /// </summary>
    public bool HasMfaAuthentication()
    {
        if (IsAuthenticated())
        {
            var methods = _starter.GetAuthenticationMethods();
            return methods != null && methods.Contains(AuthenticationMethodReferenceEnum.MFA);
        }

        return false;
    }

    /// <summary>
    /// Reloads the disciplines and visibility from the repository item for the current status; with
    /// no status it only logs.
    /// </summary>
    public void ResetSession()
    {
        LongId? status = GetSessionStatus().GetStatus();
        if (status.HasValue)
        {
            IPluginItem item = GetSessionModel().SessionEvent().GetItem(status.Value);
            GetSessionStatus().SetDisciplines(item.GetPluginFeatures(), item.IsVisible());
            return;
        }

        Logger.LogFatal(ResourceStrings.LookupString(-337378746), null);
    }

    /// <summary>
    /// Returns early when there is no status or when the status is negative. Both repository and
    /// general exceptions are logged and swallowed, so AddModel still reaches RaiseModelChanged.
    /// </summary>
    private void UpdateRepository()
    {
        LongId? status = GetSessionStatus().GetStatus();
        if (!status.HasValue)
        {
            return;
        }

        status = GetSessionStatus().GetStatus();
        // For example, a status of -1 returns here while 0 goes on to the lookup.
        if ((long)status.Value < 0L)
        {
            return;
        }

        try
        {
            IProjectRepository repository = GetSessionModel().SessionEvent();
            if (repository != null)
            {
                repository.GetItem(GetSessionStatus().GetStatus().GetValueOrDefault());
            }
        }
        catch (RepositoryException ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378566), ex);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337371855), ex);
        }
    }
}
#pragma warning restore CS1998
#pragma warning restore CS8631
#pragma warning restore CS8602
#pragma warning restore CS0108

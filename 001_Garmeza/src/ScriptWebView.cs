/*
 * Hosts a WebView2 control that serves as a message bridge between page script and .NET code.
 * Construction captures the UI synchronization context and starts asynchronous setup. Setup
 * creates the browser environment, exposes a tsHost state object to script and starts two
 * background consumer threads. Web messages from the page are split on '@' and routed by their
 * first part: MQ and QR messages drive per-namespace pending entries that complete the tasks
 * GetServiceAsync returns, CLOSEWEBVIEW raises the close handlers, and anything else goes to the
 * plugin-to-client queue. Script reaches the page through PostToUi, which marshals
 * ExecuteScriptAsync onto the captured UI context.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

public sealed class ScriptWebView : WebView2
{
    /// <summary>
    /// Each source stops one monitor thread; it is replaced whenever that thread is restarted and
    /// cancelled on dispose.
    /// </summary>
    private CancellationTokenSource pluginToClientMonitorCancellationTokenSource;
    private CancellationTokenSource clientToPluginMonitorCancellationTokenSource;
    /// <summary>
    /// Unbounded; the web message handler fills it with every message that isn't MQ, QR or
    /// CLOSEWEBVIEW, and the MessageProcessor thread drains it.
    /// </summary>
    private BlockingCollection<string> PluginToClientQueue;
    /// <summary>
    /// Capacity 1, so a producer's Add waits until the QueueConsumer thread has taken the previous
    /// record.
    /// </summary>
    private BlockingCollection<InvocationRecord> ClientToPluginQueue;
    /// <summary>
    /// Keyed by service namespace; each value is either a completable entry created by
    /// GetServiceAsync or a placeholder recorded when an MQ message arrived first.
    /// </summary>
    private ConcurrentDictionary<string, PendingEntry> RequestQueues;
    /// <summary>
    /// Keyed by CommandsNamespace; RegisterCommands refuses a second entry for the same key, and
    /// the same dictionary instance is handed to the MessageProcessor.
    /// </summary>
    private ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>> ServiceCommandsRegistered;
    /// <summary>
    /// Captured in the constructor and used by PostToUi, so the control must be created on a thread
    /// that has a synchronization context, such as the WPF dispatcher thread.
    /// </summary>
    private SynchronizationContext DispatcherSynchronizationContext;
    private string profileName;
    private EventHandler navigationCompletedHandler;
    private EventHandler closeRequestedHandler;
    private EventHandler<double> loadProgressHandler;
    /// <summary>
    /// Kept so Dispose can wait for setup to finish before cancelling the monitor threads.
    /// </summary>
    private Task initializationTask;

    static ScriptWebView()
    {
        // Points WPF at a style keyed by this type instead of the base WebView2 style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ScriptWebView), new FrameworkPropertyMetadata(typeof(ScriptWebView)));
    }

    public ScriptWebView(
        ProgramKind webviewHost,
        string webviewHostVersion,
        Action<string, Exception> cbErr = null,
        bool? isDevEnabled = null)
    {
        // The field is still null here, so the profile becomes "none". InitializeWebviewAsync
        // reads it before its first await, which gives a data folder of
        // LocalApplicationData\HostFiles\none.
        if (string.IsNullOrWhiteSpace(this.GetProfileName())) this.SetProfileName("none");

        this.PluginToClientQueue = new BlockingCollection<string>();
        this.ClientToPluginQueue = new BlockingCollection<InvocationRecord>(1);
        this.RequestQueues = new ConcurrentDictionary<string, PendingEntry>();
        this.ServiceCommandsRegistered = new ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>>();

        this.DispatcherSynchronizationContext = SynchronizationContext.Current;

        // Create and Initialize the Webview Host.
        this.initializationTask = InitializeWebviewAsync(webviewHost, webviewHostVersion, isDevEnabled, cbErr);
    }

    public string GetProfileName()
    {
        return this.profileName;
    }

    public void SetProfileName(string value)
    {
        this.profileName = value;
    }

    /// <summary>
    /// Lock-free add: read the delegate, build a combined copy, and store it only if the field
    /// still holds what was read. If another thread swapped it in between, CompareExchange returns
    /// the newer value and the loop retries with it. The other add and remove methods use the same
    /// loop.
    /// </summary>
    public void AddNavigationCompletedHandler(EventHandler value)
    {
        EventHandler current = this.navigationCompletedHandler;
        EventHandler original;
        do
        {
            original = current;
            EventHandler updated = (EventHandler)Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.navigationCompletedHandler, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Delegate.Remove yields null once the last handler is gone, which the ?.Invoke callers treat
    /// as having no subscribers.
    /// </summary>
    public void RemoveNavigationCompletedHandler(EventHandler value)
    {
        EventHandler current = this.navigationCompletedHandler;
        EventHandler original;
        do
        {
            original = current;
            EventHandler updated = (EventHandler)Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.navigationCompletedHandler, updated, original);
        }
        while (current != original);
    }

    public void AddCloseRequestedHandler(EventHandler value)
    {
        EventHandler current = this.closeRequestedHandler;
        EventHandler original;
        do
        {
            original = current;
            EventHandler updated = (EventHandler)Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.closeRequestedHandler, updated, original);
        }
        while (current != original);
    }

    public void RemoveCloseRequestedHandler(EventHandler value)
    {
        EventHandler current = this.closeRequestedHandler;
        EventHandler original;
        do
        {
            original = current;
            EventHandler updated = (EventHandler)Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.closeRequestedHandler, updated, original);
        }
        while (current != original);
    }

    public void AddLoadProgressHandler(EventHandler<double> value)
    {
        EventHandler<double> current = this.loadProgressHandler;
        EventHandler<double> original;
        do
        {
            original = current;
            EventHandler<double> updated = (EventHandler<double>)Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.loadProgressHandler, updated, original);
        }
        while (current != original);
    }

    public void RemoveLoadProgressHandler(EventHandler<double> value)
    {
        EventHandler<double> current = this.loadProgressHandler;
        EventHandler<double> original;
        do
        {
            original = current;
            EventHandler<double> updated = (EventHandler<double>)Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.loadProgressHandler, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Cancels and releases the current plugin-to-client source, if any; used before a new monitor
    /// starts, so an earlier monitor's token is cancelled first, and again from Dispose.
    /// </summary>
    private void InitializePluginCancellation()
    {
        this.pluginToClientMonitorCancellationTokenSource?.Cancel();
        this.pluginToClientMonitorCancellationTokenSource?.Dispose();
        this.pluginToClientMonitorCancellationTokenSource = null;
    }

    private void InitializePluginMonitorThread(Action<string, Exception> cbErrorMessage)
    {
        this.InitializePluginCancellation();
        this.pluginToClientMonitorCancellationTokenSource = new CancellationTokenSource();

        // The processor receives the command registry, the inbound queue and PostToUi as its way
        // to run script in the page.
        var monitor = new MessageProcessor(this.pluginToClientMonitorCancellationTokenSource.Token, ServiceCommandsRegistered, PluginToClientQueue, PostToUi, cbErrorMessage);

        // Background thread, so it does not keep the process alive if Dispose never runs.
        var thread = new System.Threading.Thread(monitor.ProcessQueue) { IsBackground = true };
        thread.Start();
    }

    private void InitializeClientCancellation()
    {
        this.clientToPluginMonitorCancellationTokenSource?.Cancel();
        this.clientToPluginMonitorCancellationTokenSource?.Dispose();
        this.clientToPluginMonitorCancellationTokenSource = null;
    }

    private void InitializeClientMonitorThread(Action<string, Exception> cbErrorMessage)
    {
        this.InitializeClientCancellation();
        this.clientToPluginMonitorCancellationTokenSource = new CancellationTokenSource();
        // The consumer reads records that service clients put into ClientToPluginQueue and is
        // given PostToUi to run script in the page.
        var monitor = new QueueConsumer(this.clientToPluginMonitorCancellationTokenSource.Token, ClientToPluginQueue, PostToUi, cbErrorMessage);

        var thread = new System.Threading.Thread(monitor.Consume) { IsBackground = true };
        thread.Start();
    }

    /// <summary>
    /// If setup is still running, Dispose returns to its caller at the await; the cleanup below
    /// runs once setup has finished or failed.
    /// </summary>
    protected override async void Dispose(bool disposing)
    {
        try
        {
            // Waiting first means the cancellation sources that setup creates already exist when
            // they are cancelled; setup failures are swallowed so cleanup still happens.
            await this.initializationTask;
        }
        catch (Exception)
        {
        }

        InitializePluginCancellation();
        InitializeClientCancellation();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Matches the SendOrPostCallback shape that PostToUi posts; the returned task is discarded, so
    /// script errors are not observed here.
    /// </summary>
    private void ExecuteScript(object script)
    {
        _ = this.ExecuteScriptAsync((string)script);
    }

    private bool IsDevEnabled()
    {
        return false;
    }

    private async Task InitializeWebviewAsync(ProgramKind webviewHost, string webviewHostVersion, bool? isDevEnabled, Action<string, Exception> cbErrorMessage)
    {
        this.CreationProperties = null;

        if (cbErrorMessage == null)
        {
            // A no-op default lets the monitors call the error callback without null checks.
            cbErrorMessage = (message, exception) => { };
        }

        // The null first argument selects the installed WebView2 runtime; the user data folder is
        // per profile under LocalApplicationData\HostFiles.
        var webViewEnvironment = await CoreWebView2Environment.CreateAsync(null, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HostFiles", this.GetProfileName()), null);
        await this.EnsureCoreWebView2Async(webViewEnvironment);

        // Only successful navigations raise the navigation-completed handlers, with this control
        // as sender and null event args; failed ones are ignored.
        this.CoreWebView2.NavigationCompleted += (sender, args) =>
        {
            if (args.IsSuccess)
            {
                this.navigationCompletedHandler?.Invoke(this, null);
            }
        };

        // Remove browser keyboard accelerator commands, as they aren't used in WebView.
        this.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;

        // Add the Host Object.
        this.CoreWebView2.AddHostObjectToScript("tsHost", new WebviewState() { WebViewHost = webviewHost.ToString(), WebViewHostVersion = webviewHostVersion });

        // Allow HostObjects with ExecuteScripts.
        this.CoreWebView2.Settings.AreHostObjectsAllowed = true;
        this.CoreWebView2.Settings.IsScriptEnabled = true;
        this.CoreWebView2.Settings.IsWebMessageEnabled = true;

        // Debug needs both IsDevEnabled and the constructor flag, and GetValueOrDefault counts a
        // null flag as false.
        bool isDebug = this.IsDevEnabled() && isDevEnabled.GetValueOrDefault();

        // Show Dev Tools.
        this.CoreWebView2.Settings.AreDevToolsEnabled = this.IsDevEnabled();
        // Dev tools and default context menus follow IsDevEnabled alone, not the constructor flag.
        this.CoreWebView2.Settings.AreDefaultContextMenusEnabled = this.IsDevEnabled();

        // Wrapped so an exception while setting these doesn't abort the rest of setup; the zoom
        // block below is handled the same way.
        try
        {
            this.CoreWebView2.Settings.IsPasswordAutosaveEnabled = true;
            this.CoreWebView2.Settings.IsGeneralAutofillEnabled = true;
        }
        catch (Exception)
        {
        }

        try
        {
            // Disable panning and zooming (useful for touch).
            this.CoreWebView2.Settings.IsZoomControlEnabled = false;
            this.CoreWebView2.Settings.IsPinchZoomEnabled = false;
            this.CoreWebView2.Settings.IsSwipeNavigationEnabled = false;
        }
        catch (Exception)
        {
        }

        // Initialize the Message Queue Monitor for Plugin-to-Client communications.
        this.InitializePluginMonitorThread(cbErrorMessage);

        // Initialize the Message Queue Monitor for Client-to-Plugin communications.
        this.InitializeClientMonitorThread(cbErrorMessage);

        // Handle Web Messages sent from the WebView.
        this.WebMessageReceived += (sender, args) =>
        {
            // Runs for each message the page posts. A message that can't be read as a string
            // raises ArgumentException and is dropped, as is a null string.
            string webMessageString;
            try
            {
                webMessageString = args.TryGetWebMessageAsString();
            }
            catch (ArgumentException)
            {
                return;
            }

            if (webMessageString == null)
            {
                return;
            }

            string[] source = args.Source.Split('/');
            string webViewName = source[source.Length - 1];

            // Messages are '@'-separated with the kind first; for example "QR@Files@7@open" splits
            // into kind QR, namespace Files, request id 7 and command open.
            string[] sourceMessage = webMessageString.Split('@');

            if (sourceMessage[0].Equals("MQ"))
            {
                // MQ needs a namespace, so a bare "MQ" is dropped.
                if (sourceMessage.Length < 2)
                {
                    return;
                }

                string serviceNamespace = sourceMessage[1];
                // If GetServiceAsync already waits on this namespace, its task completes now.
                // Otherwise a placeholder records the MQ, so a later GetServiceAsync completes at
                // once. A repeated MQ finds either the completed entry or the placeholder and
                // changes nothing.
                if (this.RequestQueues.TryGetValue(serviceNamespace, out var serviceRequest))
                {
                    if (!serviceRequest.IsStarted)
                    {
                        serviceRequest.Complete();
                    }
                }
                else
                {
                    var srNew = new PlaceholderEntry();
                    this.RequestQueues[serviceNamespace] = srNew;
                }

                return;
            }
            else if (sourceMessage[0].Equals("QR"))
            {
                // QR needs kind, namespace, request id and command; parts beyond the fourth are
                // ignored, so an '@' inside the command truncates it.
                if (sourceMessage.Length < 4)
                {
                    return;
                }

                string serviceNamespace = sourceMessage[1];
                string requestId = sourceMessage[2];
                string requestedCommand = sourceMessage[3];

                // The request goes into that namespace's PendingMessages for the service client to
                // read, and requests for unknown namespaces are dropped. With capacity 1, Add
                // waits until any earlier request has been taken.
                if (this.RequestQueues.TryGetValue(serviceNamespace, out var serviceRequest))
                {
                    // PropertyName carries the namespace, PropertyValue the request id and
                    // SourceName the command.
                    var entry = new PropertyMappingEntry { PropertyName = serviceNamespace, PropertyValue = requestId, SourceName = requestedCommand };
                    serviceRequest.PendingMessages.Add(entry);
                }

                return;
            }
            else if (sourceMessage[0].Equals("CLOSEWEBVIEW"))
            {
                // Only notifies subscribers; the control itself is not closed or disposed here.
                this.closeRequestedHandler?.Invoke(this, null);
                return;
            }

            // Every other message, including unknown kinds and messages with no '@', is handed to
            // the MessageProcessor thread.
            this.PluginToClientQueue.Add(webMessageString);
        };

        if (isDebug)
        {
            this.CoreWebView2.OpenDevToolsWindow();
        }
    }

    /// <summary>
    /// Callable from any thread: it posts ExecuteScript to the captured context, so the script runs
    /// on the UI thread some time after this returns.
    /// </summary>
    public void PostToUi(string script)
    {
        // Ensure ExecuteScript is called on the UI thread.

        var sc = this.DispatcherSynchronizationContext;
        sc.Post(this.ExecuteScript, script);
    }

    /// <summary>
    /// Drops all pending and placeholder entries. Tasks already returned by GetServiceAsync keep
    /// their state, so one still waiting stays incomplete, and the next MQ for that namespace
    /// creates a fresh placeholder.
    /// </summary>
    public void ClearPendingCalls()
    {
        RequestQueues.Clear();
    }

    /// <summary>
    /// The namespace comes from a new client instance. The task completes once the page has sent MQ
    /// for that namespace, whether that happened before or after this call. Calls made while an
    /// entry is waiting share its task and discard the instance created here.
    /// </summary>
    public Task<ClientServiceType> GetServiceAsync<ClientServiceType>()
        where ClientServiceType : ServiceClientBase, new()
    {
        var clientService = new ClientServiceType();
        var commandNamespace = clientService.ClientServiceNamespace;

        if (RequestQueues.TryGetValue(commandNamespace, out var pendingEntry))
        {
            // A placeholder means MQ came first, so it is replaced by a real entry that completes
            // immediately.
            if (pendingEntry.IsStarted)
            {
                pendingEntry = this.CreatePendingEntry<ClientServiceType>(clientService);
                RequestQueues[commandNamespace] = pendingEntry;
                pendingEntry.Complete();
            }
        }
        else
        {
            // First request for this namespace: the task stays pending until an MQ message for it
            // arrives.
            pendingEntry = this.CreatePendingEntry<ClientServiceType>(clientService);
            RequestQueues[commandNamespace] = pendingEntry;
        }

        CompletablePendingEntry<ClientServiceType> serviceRequest = (CompletablePendingEntry<ClientServiceType>)pendingEntry;

        return serviceRequest.Completion.Task;
    }

    /// <summary>
    /// Wires the client to the shared outbound queue and to its own capacity-1 inbound queue, which
    /// the QR handler fills.
    /// </summary>
    private PendingEntry CreatePendingEntry<ClientServiceType>(ClientServiceType clientService)
        where ClientServiceType : ServiceClientBase
    {
        var taskSource = new TaskCompletionSource<ClientServiceType>();
        var requestQueue = new BlockingCollection<PropertyMappingEntry>(1);

        clientService.Initialize(this.ClientToPluginQueue, requestQueue);

        return new CompletablePendingEntry<ClientServiceType>
        {
            Value = clientService,
            Completion = taskSource,
            PendingMessages = requestQueue,
        };
    }

    /// <summary>
    /// Throws if the namespace is taken, keeping the first registration; the commands are wrapped
    /// in a CallDispatcher with the null-to-empty converter.
    /// </summary>
    public void RegisterCommands<ServiceCommandsType>(ServiceCommandsType serviceCommands)
        where ServiceCommandsType : ServiceCommands
    {
        string commandNamespace = serviceCommands.CommandsNamespace;

        if (this.ServiceCommandsRegistered.ContainsKey(commandNamespace))
        {
            throw new Exception("An existing " + commandNamespace + "service already exists, only the first service is used.");
        }

        var serviceComponent = new CallDispatcher<ServiceCommands, object>(serviceCommands, new NullToEmptyConverter());
        this.ServiceCommandsRegistered[commandNamespace] = serviceComponent;
    }

    /// <summary>
    /// Returns false instead of throwing when the namespace is already registered.
    /// </summary>
    public bool TryRegisterCommands<ServiceCommandsType>(ServiceCommandsType serviceCommands)
        where ServiceCommandsType : ServiceCommands
    {
        string commandNamespace = serviceCommands.CommandsNamespace;

        if (this.ServiceCommandsRegistered.ContainsKey(commandNamespace))
        {
            return false;
        }

        this.RegisterCommands(serviceCommands);
        return true;
    }

    /// <summary>
    /// ConvertToText gives empty text for every value; ConvertNullToEmpty turns null into an empty
    /// string and passes other values through unchanged.
    /// </summary>
    internal sealed class NullToEmptyConverter : IStringConverter<object>
    {
        public string ConvertToText(object TResult)
        {
            return string.Empty;
        }

        public object ConvertNullToEmpty(object TResult)
        {
            object resultsInstance = TResult;

            if (resultsInstance == null)
            {
                resultsInstance = string.Empty;
            }

            return resultsInstance;
        }
    }

    /// <summary>
    /// IsStarted true marks a placeholder that GetServiceAsync replaces; false marks an entry whose
    /// Complete finishes a GetServiceAsync task.
    /// </summary>
    private abstract class PendingEntry
    {
        public BlockingCollection<PropertyMappingEntry> PendingMessages;

        public abstract void Complete();

        public abstract bool IsStarted { get; }
    }

    private sealed class CompletablePendingEntry<ClientServiceType> : PendingEntry
        where ClientServiceType : ServiceClientBase
    {
        public TaskCompletionSource<ClientServiceType> Completion;
        public ClientServiceType Value;

        public override bool IsStarted
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The guard lets repeated MQ messages call Complete safely, since a second SetResult would
        /// throw InvalidOperationException.
        /// </summary>
        public override void Complete()
        {
            if (!this.Completion.Task.IsCompleted)
            {
                this.Completion.SetResult(this.Value);
            }
        }
    }

    /// <summary>
    /// Carries no client, and its PendingMessages is left unset; it only records that MQ arrived
    /// before any GetServiceAsync call.
    /// </summary>
    private sealed class PlaceholderEntry : PendingEntry
    {
        public override bool IsStarted
        {
            get
            {
                return true;
            }
        }

        public override void Complete()
        {
        }
    }

    /// <summary>
    /// COM-visible with a dual interface because WebView2 exposes host objects to script through
    /// COM; the page reads these properties from tsHost.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class WebviewState
    {
        /// <summary>
        /// Starts as true, and nothing in this class sets it otherwise.
        /// </summary>
        private bool inWebView = true;
        private string webViewHost;
        private string webViewHostVersion;

        public WebviewState()
        {
        }

        public bool InWebView
        {
            get
            {
                return this.inWebView;
            }
            set
            {
                this.inWebView = value;
            }
        }

        public string WebViewHost
        {
            get
            {
                return this.webViewHost;
            }
            set
            {
                this.webViewHost = value;
            }
        }

        public string WebViewHostVersion
        {
            get
            {
                return this.webViewHostVersion;
            }
            set
            {
                this.webViewHostVersion = value;
            }
        }
    }
}

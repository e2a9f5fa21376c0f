/*
 * Signs a user in and returns a ClientContext, either silently from a credential saved under an
 * assembly's file location or through a modal WPF dialog owned by a native window. Authenticate
 * adds a handler to the static loginCompleted delegate, tries TrySilentLogin, and shows the dialog
 * only when that fails; the handler saves the credential, records the result and closes the
 * dialog. In the dialog the email is checked for an environment prefix and the login options are
 * fetched. Then either a password-and-code login or a browser login with background polling runs
 * on the thread pool through LoginViewModel.RunLogin, which posts success back through the view
 * model's AuthCompleted delegate, and the window forwards it once to loginCompleted. The static
 * DefaultCredentials Key and Account are shared state that the login paths reassign right before
 * creating a service client.
 */
using NordeBex.ClientLib.UserService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Login
{
    public sealed partial class LoginWindow : Window
    {
        /// <summary>
        /// Static so Authenticate can subscribe before any window exists; it is raised by the
        /// window's view-model forwarder and by LoginWithToken with a null sender, which the
        /// Authenticate handler treats as having no window to close.
        /// </summary>
        private static EventHandler<ClientContext> loginCompleted;
        /// <summary>
        /// Raised only by ApplyAssemblyLocation, with true, after the stored credential entry is
        /// removed.
        /// </summary>
        private static EventHandler<bool> sessionChanged;

        /// <summary>
        /// Logging hooks for the host; EnsureLoggers swaps a null value for a no-op so the code can
        /// call them without null checks.
        /// </summary>
        public static Action<string, Exception> ErrorLogged;
        public static Action<string> StatusLogged;

        /// <summary>
        /// File path used as the key of the stored credential; when it is empty the credential
        /// helpers use the calling assembly's location instead, so storing, loading and removing
        /// must resolve the same path to reach the same entry.
        /// </summary>
        private static string _assemblyLocation;
        /// <summary>
        /// Shared by every poller: OpenExternalLogin clears it when starting a poll and OnClosing
        /// sets it, so a running poll loop exits at its next failed attempt after the dialog
        /// closes.
        /// </summary>
        private static bool stopPolling = true;

        /// <summary>
        /// Map an environment name to the two base URLs; ParseEmail treats an empty result as an
        /// unknown environment and ContinueButton_Click falls back to the constructor values.
        /// </summary>
        private Func<string, string> environmentDalixBaseUrlGetter;
        private Func<string, string> environmentAppBaseUrlGetter;
        /// <summary>
        /// Counts forwarded AuthCompleted events; only the first reaches loginCompleted, so a
        /// second success on the same window cannot complete the login twice.
        /// </summary>
        private int closeAttempts;
        /// <summary>
        /// Cached browser-login redirect URL and its temporary session token, reused by
        /// ExternalLoginButton_Click while the environment matches the one being polled.
        /// </summary>
        private string _externalLoginUrl = string.Empty;
        private string _sessionToken = string.Empty;
        /// <summary>
        /// One Windows Forms timer shared by both buttons to re-enable them after 3 seconds; it is
        /// created with the window, so Tick runs on the UI thread's message loop.
        /// </summary>
        private System.Windows.Forms.Timer workingTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// _baseUrl and _appBaseURl keep the constructor values; the "2" copies hold the URLs for
        /// the environment parsed from the current email and are what the login-options and
        /// browser-login calls use.
        /// </summary>
        private string _baseUrl = string.Empty;
        private string _baseUrl2 = string.Empty;
        private string _appBaseURl = string.Empty;
        private string _appBaseUrl2 = string.Empty;

        /// <summary>
        /// appName is used as the second base URL (DefaultCredentials.Account), not as a display
        /// name; Authenticate passes its environment argument here.
        /// </summary>
        public LoginWindow(string path, Func<string, string> environmentDalixBaseUrlGetter, IntPtr windowHandle, string appName = null, Func<string, string> environmentAppBaseUrlGetter = null)
        {
            // InitializeComponent must run first so the named controls such as EmailTextBox exist
            // before they are used below.
            InitializeComponent();

            // Assign native Tekla window as owner
            var windowInteropHelper = new WindowInteropHelper(this)
            {
                Owner = windowHandle
            };

            // Keep reference to base urls
            this.environmentDalixBaseUrlGetter = environmentDalixBaseUrlGetter;
            // Both copies start equal; ParseEmail later overwrites only the "2" copies for each
            // email entered.
            _baseUrl = path;
            _baseUrl2 = path;
            this.environmentAppBaseUrlGetter = environmentAppBaseUrlGetter;

            _appBaseURl = appName;
            _appBaseUrl2 = appName;

            // The view model is only created at run time, so in the designer GetViewModel returns
            // null.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var viewModel = new LoginViewModel();
                SetViewModel(viewModel);
                // Bridges this window's view model to the static loginCompleted; closeAttempts
                // makes the forward one-shot per window.
                GetViewModel().AddAuthCompleted(delegate (object sender2, ClientContext e)
                {
                    if (closeAttempts == 0 && loginCompleted != null)
                    {
                        closeAttempts++;
                        loginCompleted(this, e);
                    }
                });
            }

            // Give focus to the username textbox
            EmailTextBox.Focus();
        }

        /// <summary>
        /// Lock-free delegate update: it reads the field, builds the new delegate and retries if
        /// another thread replaced the field in between, since CompareExchange returns the value it
        /// found and the loop ends only when that equals the snapshot. If thread A reads X and
        /// thread B stores Y first, A's swap sees Y, fails, and A rebuilds from Y.
        /// </summary>
        private static void UpdateHandler<T>(ref T field, Func<T, T> update) where T : class
        {
            T current;
            T updated;
            do
            {
                current = field;
                updated = update(current);
            }
            while (Interlocked.CompareExchange(ref field, updated, current) != current);
        }

        /// <summary>
        /// Delegate.Combine with a null current yields the handler itself, and Delegate.Remove of
        /// the last handler yields null, leaving the field null again.
        /// </summary>
        public static void AddLoginCompleted(EventHandler<ClientContext> handler)
        {
            UpdateHandler(ref loginCompleted, current => (EventHandler<ClientContext>)Delegate.Combine(current, handler));
        }

        public static void RemoveLoginCompleted(EventHandler<ClientContext> handler)
        {
            UpdateHandler(ref loginCompleted, current => (EventHandler<ClientContext>)Delegate.Remove(current, handler));
        }

        public static void AddSessionChanged(EventHandler<bool> handler)
        {
            UpdateHandler(ref sessionChanged, current => (EventHandler<bool>)Delegate.Combine(current, handler));
        }

        public static void RemoveSessionChanged(EventHandler<bool> handler)
        {
            UpdateHandler(ref sessionChanged, current => (EventHandler<bool>)Delegate.Remove(current, handler));
        }

        /// <summary>
        /// Ends any running poll loop at its next failed attempt.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            stopPolling = true;
        }

        /// <summary>
        /// The message box is shown before SendRemoteCommand runs with an empty first argument;
        /// Email is the address without any environment prefix, as stored by ParseEmail.
        /// </summary>
        private void ResendValidationLink_Click(object sender, RoutedEventArgs e)
        {
            StatusLogged(StringPool.GetString(744467907));
            MessageBox.Show(StringPool.GetString(744467939) + GetViewModel().Email);
            UserSessions.SendRemoteCommand(string.Empty, GetViewModel().Email);
        }

        /// <summary>
        /// Here the call runs before the message box, so the box appears only if ForwardRemoteCall
        /// returns without throwing.
        /// </summary>
        private void ResetPasswordLink_Click(object sender, RoutedEventArgs e)
        {
            StatusLogged(StringPool.GetString(744467840));
            UserSessions.ForwardRemoteCall(GetViewModel().Email);
            MessageBox.Show(StringPool.GetString(744467877) + GetViewModel().Email);
        }

        /// <summary>
        /// Any edit to the email returns the dialog to its first step, so the login options are
        /// fetched again for the new address before a password can be sent.
        /// </summary>
        private void EmailTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            LoginButton.Visibility = Visibility.Visible;
            EmailOtpPanel.Visibility = Visibility.Collapsed;
            ExternalLoginPanel.Visibility = Visibility.Collapsed;
            TotpPanel.Visibility = Visibility.Collapsed;
            PasswordPanel.Visibility = Visibility.Collapsed;
            GetViewModel().ClearMessages();
        }

        /// <summary>
        /// Replaces a missing logger with a no-op; Authenticate and ApplyAssemblyLocation call it
        /// before logging.
        /// </summary>
        private static void EnsureLoggers()
        {
            if (ErrorLogged == null)
            {
                ErrorLogged = delegate (string message, Exception exception) { };
            }

            if (StatusLogged == null)
            {
                StatusLogged = delegate (string message) { };
            }
        }

        /// <summary>
        /// Blocks until login ends, since the dialog is modal and the silent path completes
        /// synchronously; returns null when nothing completed, for example when the dialog is
        /// closed. path and environment become the fallback base URLs (DefaultCredentials.Key and
        /// Account), the two functions map an environment name to those URLs, and message is the
        /// owner window handle.
        /// </summary>
        public static ClientContext Authenticate(string path, Func<string, string> hostSettingsNotifier, IntPtr message, string environment, Func<string, string> passwordUpdater, Assembly licence)
        {
            ClientContext result = null;
            EnsureLoggers();

            IntPtr action;

            // IntPtr.Zero means no owner was given, so the process's main window is used.
            if (message == IntPtr.Zero)
            {
                action = Process.GetCurrentProcess().MainWindowHandle;
            }
            else
            {
                action = message;
            }

            string debugNotifier;

            // The credential is keyed by this assembly's file path, so passing the same assembly
            // to ApplyAssemblyLocation removes the same entry.
            if (licence != null)
            {
                debugNotifier = licence.Location;
            }
            else
            {
                debugNotifier = Assembly.GetCallingAssembly().Location;
            }

            _assemblyLocation = debugNotifier;
            DefaultCredentials.Account = environment;
            DefaultCredentials.Key = path;

            // Runs for both the silent and the dialog path; on the silent path the sender is null,
            // so only the result is set. It saves jbj() as the credential password and jbl() as
            // its user name, which TrySilentLogin later reads back.
            EventHandler<ClientContext> val = delegate (object sender, ClientContext context)
            {
                Window window = sender as Window;
                if (string.IsNullOrEmpty(context.jbl()))
                {
                    context.jbm(null);
                }

                StoreCredentials(context.jbj(), context.jbl());
                result = context;
                // Dispatcher.Invoke runs Close on the window's thread whichever thread raised the
                // event; closing makes ShowDialog below return.
                window?.Dispatcher.Invoke(new Action(() => window?.Close()));
            };
            AddLoginCompleted(val);

            // On success TrySilentLogin has already raised loginCompleted, so result is set when
            // it returns true.
            if (!TrySilentLogin(path, hostSettingsNotifier, environment, passwordUpdater))
            {
                StatusLogged("Starting login window");

                LoginWindow window = new LoginWindow(path, hostSettingsNotifier, action, environment, passwordUpdater);
                window.ShowDialog();
            }

            // Unsubscribing keeps the static delegate from holding this call's closure and writing
            // to its result on a later login.
            RemoveLoginCompleted(val);
            return result;
        }

        /// <summary>
        /// The parameter names do not match their roles: the first is Authenticate's path, the
        /// second and fourth map an environment name to base URLs, and the third is Authenticate's
        /// environment. The stored user name is treated as the environment name and the stored
        /// password is reused as a bearer token.
        /// </summary>
        private static bool TrySilentLogin(string password, Func<string, string> passwordResetUrl, string account, Func<string, string> value)
        {
            StatusLogged("Trying to login silently");

            NetworkCredential credential = LoadCredential();
            if (credential == null)
            {
                StatusLogged("No transaction id");
                return false;
            }

            string location2 = credential.UserName;
            string environment = passwordResetUrl(location2);
            string appDalixBaseUrl = value(location2);

            // An empty URL from a getter (unknown environment) falls back to the values given to
            // Authenticate.
            if (string.IsNullOrEmpty(environment))
            {
                environment = password;
            }

            if (string.IsNullOrEmpty(appDalixBaseUrl))
            {
                appDalixBaseUrl = account;
            }

            return LoginWithToken(credential.Password, location2, environment, appDalixBaseUrl);
        }

        /// <summary>
        /// Casts DataContext; returns null when none was set, as in design mode.
        /// </summary>
        public LoginViewModel GetViewModel()
        {
            return (LoginViewModel)DataContext;
        }

        public void SetViewModel(LoginViewModel dataContext)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// Runs on the UI thread but sends the login to the thread pool; RunLogin reports back
        /// through the view model's messages or AuthCompleted.
        /// </summary>
        private void ContinueButton_Click(object hostingId, RoutedEventArgs m)
        {
            GetViewModel().Password = PasswordBox.Password;
            // A hidden code box yields null, which makes RunLogin leave that code out; a visible
            // but empty box sends an empty code.
            string otherUrl = EmailOtpTextBox.IsVisible ? EmailOtpTextBox.Text : null;
            string flags = TotpTextBox.IsVisible ? TotpTextBox.Text : null;
            string environmentAppDalixBaseUrl = environmentDalixBaseUrlGetter(GetViewModel().Environment);
            string environmentAppBaseUrl = environmentAppBaseUrlGetter(GetViewModel().Environment);

            // Falls back to the constructor URLs, not the per-email "2" copies.
            if (string.IsNullOrEmpty(environmentAppDalixBaseUrl))
            {
                environmentAppDalixBaseUrl = _baseUrl;
            }

            if (string.IsNullOrEmpty(environmentAppBaseUrl))
            {
                environmentAppBaseUrl = _appBaseURl;
            }

            WaitCallback callBack = GetViewModel().RunLogin;

            LoginRequest ctx = new LoginRequest
            {
                password = GetViewModel().Password,
                emailOtpCode = otherUrl,
                totpCode = flags,
                environment = GetViewModel().Environment,
                isEmbedded = false,
                clientKey = environmentAppDalixBaseUrl,
                clientId = environmentAppBaseUrl
            };
            // Mode 1 selects the password-and-codes branch of RunLogin, whose errors are shown in
            // Message.
            ctx.SetLoginMode(1);

            ThreadPool.QueueUserWorkItem(callBack, ctx);
        }

        // Prevent window from covering main windows
        protected override void OnContentRendered(EventArgs eventArgs)
        {
            base.OnContentRendered(eventArgs);
            // Moves the window 70 device-independent units up after WPF has placed it; the base
            // call runs first so the shift applies to the final position.
            Top -= 70.0;
        }

        /// <summary>
        /// First step of the dialog: checks the email prefix, asks cud for the login modes of that
        /// address and shows only the panels those modes allow.
        /// </summary>
        private void LoginButton_Click(object hostingId, RoutedEventArgs m)
        {
            if (!ParseEmail(EmailTextBox.Text))
            {
                return;
            }

            // Uses the per-email URLs chosen by ParseEmail.
            DefaultCredentials.Key = _baseUrl2;
            DefaultCredentials.Account = _appBaseUrl2;

            try
            {
                // Call API to load auth options
                ResponseLoginOptions responseLoginOptions = DefaultCredentials.CreateDefaults().cud(GetViewModel().Email);
                ExternalLoginButton.Content = responseLoginOptions.Value.ExternalLoginButtonText;
                // External mode without Password mode goes straight to the browser login and
                // returns before the password panel is shown; with both modes the external panel
                // is shown next to the password field.
                if (responseLoginOptions.Value.Modes.Contains(LoginOptionsLoginModeEnum.External))
                {
                    // If only oauth
                    if (!responseLoginOptions.Value.Modes.Contains(LoginOptionsLoginModeEnum.Password))
                    {
                        // Simulate clicking the login with oauth-provider button
                        ExternalLoginButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

                        // To avoid being able to click the login with oauth-provider button twice from within the countdown
                        LoginButton.IsEnabled = false;
                        workingTimer.Interval = 3000; // 3 seconds
                        // The Tick handler re-enables LoginButton and stops the timer, so the
                        // button comes back once after 3 seconds.
                        workingTimer.Tick += delegate (object sender, EventArgs e)
                        {
                            EnableButton(hostingId, m, LoginButton);
                        };
                        workingTimer.Start();
                        return;
                    }
                    ExternalLoginPanel.Visibility = Visibility.Visible;
                }

                // Show password field
                LoginButton.Visibility = Visibility.Collapsed;
                PasswordPanel.Visibility = Visibility.Visible;

                // Show extra fields
                if (responseLoginOptions.Value.Modes.Contains(LoginOptionsLoginModeEnum.EmailOnetimePassword))
                {
                    EmailOtpPanel.Visibility = Visibility.Visible;
                }
                if (responseLoginOptions.Value.Modes.Contains(LoginOptionsLoginModeEnum.TimebasedOnetimePassword))
                {
                    TotpPanel.Visibility = Visibility.Visible;
                }

                // Ready for password
                PasswordBox.Focus();
                GetViewModel().Message = string.Empty;
            }
            catch (Layers.lc ex)
            {
                // Messages of the two Layers exception types are shown as they are; any other
                // exception gets a fixed pooled text.
                ErrorLogged(ex.Message, ex);
                GetViewModel().Message = ex.Message;
            }
            catch (Layers.lr ex2)
            {
                ErrorLogged(ex2.Message, ex2);
                GetViewModel().Message = ex2.Message;
            }
            catch (Exception ex3)
            {
                string text = StringPool.GetString(744467630);
                ErrorLogged(text, ex3);
                GetViewModel().Message = text;
            }
        }

        // Parse the optional "environment/" prefix of the email address
        private bool ParseEmail(string flags)
        {
            string[] array = flags.Split(new char[] { '/' }, 2);
            if (array.Length > 1)
            {
                flags = array[1];
                string environmentDalixBaseUrl = environmentDalixBaseUrlGetter(array[0]);
                string environmentAppBaseUrl = environmentAppBaseUrlGetter(array[0]);
                // Both URLs must resolve; an empty result from either getter rejects the prefix
                // and leaves Email unchanged.
                if (string.IsNullOrEmpty(environmentDalixBaseUrl) || string.IsNullOrEmpty(environmentAppBaseUrl))
                {
                    GetViewModel().Message = "User-specific environment can't be something else than the default environment";
                    return false;
                }
                _baseUrl2 = environmentDalixBaseUrlGetter(array[0]);
                _appBaseUrl2 = environmentAppBaseUrlGetter(array[0]);
                GetViewModel().Environment = array[0];
            }
            else
            {
                // No prefix resets the per-email URLs to the constructor values and clears
                // Environment, undoing a prefix from an earlier attempt.
                _baseUrl2 = _baseUrl;
                _appBaseUrl2 = _appBaseURl;
                GetViewModel().Environment = string.Empty;
            }
            GetViewModel().Email = flags;
            return true;
        }

        // Open system browser button click event handler
        private void ExternalLoginButton_Click(object hostingId, RoutedEventArgs m)
        {
            // Disabled at once and re-enabled by the timer after 3 seconds whether or not the call
            // succeeded.
            ExternalLoginButton.IsEnabled = false;
            GetViewModel().ClearMessages();

            string environmentLogin = null;
            Exception ex = null;
            try
            {
                // A new redirect and temporary token are requested when none is cached or the
                // environment differs from the one being polled; _sessionToken starts empty, so
                // the first click requests one.
                if (_sessionToken == string.Empty || !GetViewModel().Environment.Equals(GetViewModel().PollingEnvironment))
                {
                    DefaultCredentials.Key = _baseUrl2;
                    DefaultCredentials.Account = _appBaseUrl2;
                    ResponseExternalLoginRedirect responseExternalLoginRedirect = DefaultCredentials.CreateDefaults().cub(GetViewModel().Email, string.Empty, ExternalLoginUtilLoginResponseTypeEnum.Poll);
                    _sessionToken = responseExternalLoginRedirect.Value.TemporarySessionToken;
                    _externalLoginUrl = responseExternalLoginRedirect.Value.ExternalLoginRedirectUrl;
                }
                else
                {
                    string emailHint = "&email_hint=";
                    if (_externalLoginUrl.IndexOf(emailHint) != -1)
                    {
                        _externalLoginUrl = _externalLoginUrl.Substring(0, _externalLoginUrl.IndexOf(emailHint) + emailHint.Length) + GetViewModel().Email;
                    }
                }

                // Covers the service returning an empty token or URL.
                if (string.IsNullOrEmpty(_sessionToken) || string.IsNullOrEmpty(_externalLoginUrl))
                {
                    GetViewModel().ExternalLoginMessage = "Couldn't start external login session";
                }
                else
                {
                    // The last argument is true when the button is not on screen, which sends
                    // later errors to Message instead of ExternalLoginMessage.
                    GetViewModel().OpenExternalLogin(_externalLoginUrl, _sessionToken, _baseUrl2, _appBaseUrl2, GetViewModel().Environment, !ExternalLoginButton.IsVisible);
                }
            }
            catch (Layers.lc ex2)
            {
                environmentLogin = "The service is unavailable!";
                ex = ex2;
            }
            catch (Layers.lr ex3)
            {
                environmentLogin = "Sorry, something went wrong. Please try again at this time.";
                ex = ex3;
            }
            catch (Exception ex4)
            {
                environmentLogin = StringPool.GetString(744467630);
                ex = ex4;
            }

            // environmentLogin is non-null only when a catch ran; the text goes to the message
            // area next to whichever control is visible.
            if (environmentLogin != null)
            {
                ErrorLogged(environmentLogin, ex);
                if (ExternalLoginButton.IsVisible)
                {
                    GetViewModel().ExternalLoginMessage = environmentLogin;
                }
                else
                {
                    GetViewModel().Message = environmentLogin;
                }
            }

            // Prevent spam-clicking
            workingTimer.Interval = 3000; // 3 seconds
            // EnableButton re-enables ExternalLoginButton and stops the shared timer.
            workingTimer.Tick += delegate (object sender, EventArgs e)
            {
                EnableButton(hostingId, m, ExternalLoginButton);
            };
            workingTimer.Start();
        }

        // Login with a previously stored token
        private static bool LoginWithToken(string token, string environment, string remoteUrl, string remoteAppUrl)
        {
            // Opens a session from a stored bearer token; the second argument is carried into
            // ClientContext as the environment, and the last two become DefaultCredentials.Key and
            // Account. Any exception in the try, including one from the loginCompleted handlers,
            // returns false so Authenticate falls back to the dialog.
            try
            {
                DefaultCredentials.Key = remoteUrl;
                DefaultCredentials.Account = remoteAppUrl;
                UserIdentity identity = new UserIdentity
                {
                    Value = token,
                    ValueType = UserIdentityTypeEnum.Bearer
                };
                string accessToken = UserSessions.OpenSessionForIdentity(identity).AccessToken;
                // The null sender tells the Authenticate handler there is no window to close.
                loginCompleted(null, new ClientContext(accessToken, environment, string.Empty));
                StatusLogged(StringPool.GetString(744467265));
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogged(StringPool.GetString(744467299), ex);
                return false;
            }
        }

        // Debounce protection mechanism
        private void EnableButton(object _, EventArgs __, Button button)
        {
            // Stopping the timer makes each Start produce a single re-enable.
            button.IsEnabled = true;
            workingTimer.Stop();
        }

        /// <summary>
        /// Logs out and forgets the stored login: UpdateStoredPassword passes the saved password to
        /// cvb, then the credential entry is removed and sessionChanged reports true. A null
        /// licence keeps the location recorded by the last Authenticate.
        /// </summary>
        public static void ApplyAssemblyLocation(Assembly licence)
        {
            EnsureLoggers();

            try
            {
                UpdateStoredPassword();
                _assemblyLocation = licence == null ? _assemblyLocation : licence.Location;

                // With no recorded location, the path of the assembly that called this method is
                // used as the key.
                if (string.IsNullOrEmpty(_assemblyLocation))
                {
                    CredentialNative2.RemoveCredential(Assembly.GetCallingAssembly().Location);
                }
                else
                {
                    CredentialNative2.RemoveCredential(_assemblyLocation);
                }

                sessionChanged?.Invoke(null, true);
                StatusLogged(StringPool.GetString(744467333));
            }
            catch (Exception ex)
            {
                ErrorLogged("Error removing old dalix base url credential", ex);
            }
        }

        /// <summary>
        /// Does nothing when no credential is stored; failures are logged, not thrown, so
        /// ApplyAssemblyLocation still goes on to remove the entry.
        /// </summary>
        public static void UpdateStoredPassword()
        {
            try
            {
                NetworkCredential networkCredential = LoadCredential();
                if (networkCredential != null)
                {
                    DefaultCredentials.CreateDefaults().cvb(networkCredential.Password);
                    StatusLogged("Logged out from API");
                }
            }
            catch (Exception refreshTokenEx)
            {
                ErrorLogged("No previous active user connection", refreshTokenEx);
            }
        }

        /// <summary>
        /// host becomes the credential password and email its user name, since NetworkCredential
        /// takes the user name first; LoadCredential returns them in the same slots.
        /// </summary>
        public static void StoreCredentials(string host, string email)
        {
            try
            {
                NetworkCredential networkCredential = new NetworkCredential(email, host);
                if (string.IsNullOrEmpty(_assemblyLocation))
                {
                    CredentialNative2.TryAcquireHandle(Assembly.GetCallingAssembly().Location, networkCredential);
                }
                else
                {
                    CredentialNative2.TryAcquireHandle(_assemblyLocation, networkCredential);
                }
            }
            catch (Exception anonymousException)
            {
                ErrorLogged("Error storing dalix base url credential", anonymousException);
            }
        }

        /// <summary>
        /// Reads the Generic credential keyed by the same path rule as StoreCredentials; any
        /// failure returns null, which TrySilentLogin treats as no stored login.
        /// </summary>
        private static NetworkCredential LoadCredential()
        {
            try
            {
                return string.IsNullOrEmpty(_assemblyLocation)
                    ? CredentialNative2.ReadCredential(Assembly.GetCallingAssembly().Location, CredentialNative2.CredentialKind.Generic)
                    : CredentialNative2.ReadCredential(_assemblyLocation, CredentialNative2.CredentialKind.Generic);
            }
            catch (Exception exceptionOld)
            {
                ErrorLogged("Error loading old dalix base url credential", exceptionOld);
                return null;
            }
        }

        public delegate void LoginCallback();

        /// <summary>
        /// Carries one login attempt to RunLogin as a thread-pool state object. Mode 0 sends the
        /// value polled from the browser login, mode 1 the password and optional codes; with any
        /// other mode neither branch runs and AuthCompleted is posted with a null token. clientKey
        /// and clientId become DefaultCredentials.Key and Account, and environment is copied into
        /// the ClientContext.
        /// </summary>
        private sealed class LoginRequest
        {
            internal string password;
            internal string environment;
            internal bool isEmbedded;
            internal string emailOtpCode;
            internal string totpCode;
            internal string clientKey;
            internal string clientId;
            private int loginMode;

            public int GetLoginMode()
            {
                return loginMode;
            }

            internal void SetLoginMode(int mode)
            {
                loginMode = mode;
            }
        }

        /// <summary>
        /// Holds dialog state for WPF bindings and runs the network logins off the UI thread;
        /// setters raise PropertyChanged only when the value changes, so assigning the same text
        /// again does not notify bindings.
        /// </summary>
        public sealed class LoginViewModel : INotifyPropertyChanged
        {
            private string _environment;
            private int _pollingCount;
            private string _pollingEnvironment;
            private string _email;
            private string _password;
            private string _message;
            private string _resetPasswordMessage;
            private string _resendValidationMessage;
            private string _externalLoginMessage;
            private EventHandler<ClientContext> _authCompleted;
            /// <summary>
            /// Captures SynchronizationContext.Current at construction; RunLogin posts
            /// AuthCompleted through it, so when the view model is created on the UI thread the
            /// event runs there.
            /// </summary>
            private AsyncOperation _asyncOperation = AsyncOperationManager.CreateOperation(null);

            public LoginViewModel()
            {
            }

            public string Email
            {
                get
                {
                    return _email;
                }
                set
                {
                    if (!(_email == value))
                    {
                        _email = value;
                        OnPropertyChanged("Email");
                    }
                }
            }

            public string Password
            {
                get
                {
                    return _password;
                }
                set
                {
                    if (!(_password == value))
                    {
                        _password = value;
                        OnPropertyChanged("Password");
                    }
                }
            }

            public string Environment
            {
                get
                {
                    return _environment;
                }
                set
                {
                    if (!(_environment == value))
                    {
                        _environment = value;
                        OnPropertyChanged("Environment");
                    }
                }
            }

            public string PollingEnvironment
            {
                get
                {
                    return _pollingEnvironment;
                }
                set
                {
                    if (!(_pollingEnvironment == value))
                    {
                        _pollingEnvironment = value;
                        OnPropertyChanged("PollingEnvironment");
                    }
                }
            }

            /// <summary>
            /// Despite the name this counts running poll loops: OpenExternalLogin increments it and
            /// PollForAuth decrements it on exit.
            /// </summary>
            public int IsPollingForAuth
            {
                get
                {
                    return _pollingCount;
                }
                set
                {
                    if (_pollingCount != value)
                    {
                        _pollingCount = value;
                        OnPropertyChanged("IsPollingForAuth");
                    }
                }
            }

            public string Message
            {
                get
                {
                    return _message;
                }
                set
                {
                    if (!(_message == value))
                    {
                        _message = value;
                        OnPropertyChanged("Message");
                    }
                }
            }

            public string ResetPasswordMessage
            {
                get
                {
                    return _resetPasswordMessage;
                }
                set
                {
                    if (!(_resetPasswordMessage == value))
                    {
                        _resetPasswordMessage = value;
                        OnPropertyChanged("ResetPasswordMessage");
                    }
                }
            }

            public string ResendValidationMessage
            {
                get
                {
                    return _resendValidationMessage;
                }
                set
                {
                    if (!(_resendValidationMessage == value))
                    {
                        _resendValidationMessage = value;
                        OnPropertyChanged("ResendValidationMessage");
                    }
                }
            }

            public string ExternalLoginMessage
            {
                get
                {
                    return _externalLoginMessage;
                }
                set
                {
                    if (!(_externalLoginMessage == value))
                    {
                        _externalLoginMessage = value;
                        OnPropertyChanged("ExternalLoginMessage");
                    }
                }
            }

            /// <summary>
            /// Called before showing a new result so texts from an earlier attempt do not stay
            /// visible.
            /// </summary>
            public void ClearMessages()
            {
                ResendValidationMessage = string.Empty;
                ResetPasswordMessage = string.Empty;
                Message = string.Empty;
                ExternalLoginMessage = string.Empty;
            }

            private void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same lock-free update as the static handlers, applied to this instance's field.
            /// </summary>
            public void AddAuthCompleted(EventHandler<ClientContext> handler)
            {
                UpdateHandler(ref _authCompleted, current => (EventHandler<ClientContext>)Delegate.Combine(current, handler));
            }

            public void RemoveAuthCompleted(EventHandler<ClientContext> handler)
            {
                UpdateHandler(ref _authCompleted, current => (EventHandler<ClientContext>)Delegate.Remove(current, handler));
            }

            /// <summary>
            /// Opens the redirect URL through the shell's default handler, then starts a poller
            /// unless one already covers this environment; if the URL cannot be opened it reports
            /// the error and returns without polling.
            /// </summary>
            public void OpenExternalLogin(string flags, string sessionToken, string baseUrl, string clientId, string environment, bool isEmbedded)
            {
                StatusLogged(StringPool.GetString(744468369));

                try
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = flags,
                        UseShellExecute = true
                    });
                }
                catch (Exception ex)
                {
                    string text = StringPool.GetString(744468402);
                    ErrorLogged(text, ex);
                    // isEmbedded true puts the text in Message, otherwise in the external-login
                    // area.
                    if (isEmbedded)
                    {
                        Message = text;
                    }
                    else
                    {
                        ExternalLoginMessage = text;
                    }
                    return;
                }

                // Example: a first click in environment "" finds count 0, starts a poller (count
                // 1) and sets PollingEnvironment to "". A click after switching to "prod" finds
                // count 1 and a different environment, starts a second poller (count 2) and sets
                // "prod", which makes the first loop stop at its next failure. A further click
                // finds count 2 and starts nothing.
                if (IsPollingForAuth == 0 || (IsPollingForAuth <= 1 && !environment.Equals(PollingEnvironment)))
                {
                    PollingEnvironment = environment;
                    // Clearing the shared flag re-arms polling after an earlier dialog close set
                    // it.
                    stopPolling = false;
                    IsPollingForAuth++;
                    ThreadPool.QueueUserWorkItem(delegate (object state)
                    {
                        PollForAuth(baseUrl, clientId, sessionToken, environment, isEmbedded);
                    });
                }
            }

            /// <summary>
            /// Tries ctl up to 10 times with the temporary session token; the first success turns
            /// the returned Auth into a mode 0 LoginRequest and runs RunLogin on this pool thread.
            /// RunLogin catches its own errors, so the loop ends after it either way, and the loop
            /// itself adds no pause between attempts.
            /// </summary>
            private void PollForAuth(string baseUrl, string clientId, string sessionToken, string environment, bool isEmbedded)
            {
                int remainingAttempts = 10;
                bool isAuthenticated = false;

                // Sets the shared static Key and Account, then builds the factory once and reuses
                // it for every attempt.
                DefaultCredentials.Key = baseUrl;
                DefaultCredentials.Account = clientId;
                LayerFactory factory = DefaultCredentials.CreateDefaults();

                while (!isAuthenticated && remainingAttempts > 0)
                {
                    remainingAttempts--;
                    // The number logged is attempts left, so the first attempt logs #9 and the
                    // last #0.
                    StatusLogged(string.Format("Polling attempt #{0}", remainingAttempts));

                    try
                    {
                        ResponseAuth response = factory.ctl(sessionToken);
                        isAuthenticated = true;

                        LoginRequest request = new LoginRequest
                        {
                            clientKey = baseUrl,
                            password = response.Auth,
                            environment = environment,
                            isEmbedded = isEmbedded,
                            clientId = clientId
                        };
                        request.SetLoginMode(0);
                        RunLogin(request);
                    }
                    catch (Exception authEx)
                    {
                        // A dialog close or a newer poller for another environment ends the loop
                        // quietly, without a timeout message.
                        if (stopPolling)
                            break;

                        if (!environment.Equals(PollingEnvironment))
                            break;

                        // Only the failure of the tenth attempt reaches the timeout message below.
                        if (remainingAttempts > 0)
                            continue;

                        ClearMessages();
                        string resetEx = "Timed out while waiting for confirmation from the browser.";
                        ErrorLogged(resetEx, authEx);

                        if (isEmbedded)
                            Message = resetEx;
                        else
                            ExternalLoginMessage = resetEx;
                    }
                }

                // Reached on every exit from the loop, so a finished, stopped or timed-out poller
                // frees its slot for OpenExternalLogin.
                IsPollingForAuth--;
            }

            /// <summary>
            /// Entry point for both login kinds, called by ThreadPool.QueueUserWorkItem with a
            /// LoginRequest as state or directly by PollForAuth; any other state is rejected with
            /// ArgumentException before a network call.
            /// </summary>
            public void RunLogin(object state)
            {
                LoginRequest context = state as LoginRequest;
                if (context == null)
                {
                    throw new ArgumentException(string.Format("Expected argument of type {0}, got {1}", typeof(LoginRequest), state?.GetType()));
                }

                int mode = context.GetLoginMode();
                // The local names do not match the fields: clientKey and clientId are the two base
                // URLs set on DefaultCredentials, and context.environment is the environment name
                // put in the ClientContext.
                string environment = context.clientKey;
                string password = context.password;
                string appDalixBaseUrl2 = context.environment;
                bool isExternalLogin = context.isEmbedded;
                string appBaseUrl = context.clientId;
                string accessToken = null;

                try
                {
                    if (mode == 0)
                    {
                        StatusLogged("Authorization code login");

                        DefaultCredentials.Key = environment;
                        DefaultCredentials.Account = appBaseUrl;

                        // The polling result carried in password is passed to cuo, and its Auth
                        // becomes the access token.
                        ResponseLoginAuthentication authResponse = DefaultCredentials.CreateDefaults().cuo(password);
                        accessToken = authResponse.Auth;
                    }
                    else if (mode == 1)
                    {
                        StatusLogged("Login with password and email code / 2fa");

                        // The text from the PasswordBox is the first input; code inputs follow
                        // only when their field was visible.
                        List<UserAuthenticationInput> authCodes = new List<UserAuthenticationInput>
                        {
                            new UserAuthenticationInput
                            {
                                CodeType = UserAuthenticationInputTypeEnum.HashedPassword,
                                Code = password
                            }
                        };

                        if (context.emailOtpCode != null)
                        {
                            StatusLogged("Email 2fa code");
                            authCodes.Add(new UserAuthenticationInput
                            {
                                CodeType = UserAuthenticationInputTypeEnum.EmailOnetimePassword,
                                Code = context.emailOtpCode
                            });
                        }

                        if (context.totpCode != null)
                        {
                            StatusLogged("Totp 2fa code");
                            authCodes.Add(new UserAuthenticationInput
                            {
                                CodeType = UserAuthenticationInputTypeEnum.TimebasedOneTimePassword,
                                Code = context.totpCode
                            });
                        }

                        DefaultCredentials.Key = environment;
                        DefaultCredentials.Account = appBaseUrl;
                        // Email is the address without the environment prefix, as set by
                        // ParseEmail.
                        accessToken = UserSessions.OpenSessionWithInputs(Email, authCodes).AccessToken;
                    }

                    // Posting hands AuthCompleted to the context captured by _asyncOperation; the
                    // ClientContext gets the token, the environment name and the email.
                    _asyncOperation.Post(delegate
                    {
                        _authCompleted(this, new ClientContext(accessToken, appDalixBaseUrl2, Email));
                    }, null);
                }
                catch (UserSessions.LoginRefusedException refusedEx)
                {
                    // C# takes the first matching catch clause, so these UserSessions exceptions
                    // are handled before the general ServerExceptionBase and Exception clauses.
                    ClearMessages();
                    Message = StringPool.GetString(744467630);
                    ErrorLogged(Message, refusedEx);
                }
                catch (UserSessions.SessionExpiredException expiredEx)
                {
                    ClearMessages();
                    // The expired case also shows a resend-validation prompt, and the lock case a
                    // reset-password prompt, next to the main message.
                    Message = StringPool.GetString(744467674);
                    ResendValidationMessage = StringPool.GetString(744467649);
                    ErrorLogged(Message, expiredEx);
                }
                catch (UserSessions.TemporaryLockException lockEx)
                {
                    ClearMessages();
                    Message = StringPool.GetString(744467680);
                    ResetPasswordMessage = StringPool.GetString(744467764);
                    ErrorLogged(Message, lockEx);
                }
                catch (Layers.ServerExceptionBase errorValidEx)
                {
                    ClearMessages();
                    string resetEx = errorValidEx.Message;
                    // Only error code "E10005" keeps the server's own message; any other code
                    // shows the generic password and email hint.
                    if (errorValidEx.ehv != "E10005")
                    {
                        resetEx = "Check your password and email address, or try again";
                    }

                    ErrorLogged(resetEx, errorValidEx);

                    // Password logins (mode 1) and polls started with isEmbedded true report in
                    // Message; a poll started from the visible external button reports in
                    // ExternalLoginMessage.
                    if (mode == 1 || isExternalLogin)
                    {
                        Message = resetEx;
                    }
                    else
                    {
                        ExternalLoginMessage = resetEx;
                    }
                }
                catch (Exception communicationEx)
                {
                    // Any other failure gets the same generic text, routed by the same rule.
                    string resetEx = "Check your password and email address, or try again";
                    ErrorLogged(resetEx, communicationEx);
                    ClearMessages();

                    if (mode == 1 || isExternalLogin)
                    {
                        Message = resetEx;
                    }
                    else
                    {
                        ExternalLoginMessage = resetEx;
                    }
                }
            }
        }
    }
}

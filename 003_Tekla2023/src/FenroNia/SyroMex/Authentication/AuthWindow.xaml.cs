/*
 * Shows a modal WPF sign-in window and also provides static entry points that reuse a stored
 * token, save a new one and start a session. RequestAccessToken subscribes to the static
 * loginComplete event and first tries the saved credential through TryLoginFromDisk and
 * AttemptLogin. It opens the window only when that fails, and its handler saves the token and
 * closes the window. Inside the window, LoginButtonClick asks the service which login modes apply,
 * the password button queues LoginViewModel.CompleteLogin on the thread pool, and the external
 * button opens a browser and starts PollForAuthentication. The view model posts its authenticated
 * event back to the thread that created it, where ModelCompleting forwards it once to
 * loginComplete. Before most service calls the code writes the chosen host and SSID to gg.cje and
 * gg.cjf.
 */
namespace App.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using NordeBex.ClientLib.UserService;

    /// <summary>
    /// Interaction logic for the login window.
    /// </summary>
    public sealed partial class LoginWindow : Window
    {
        #region Fields

        /// <summary>
        /// Static, so it is shared by every window and every poller. It starts true,
        /// StartExternalLogin clears it before queueing a poll, and OnClosing sets it again so a
        /// running PollForAuthentication stops at its next failed attempt.
        /// </summary>
        private static bool PollerStopped = true;
        /// <summary>
        /// Static login event. ModelCompleting raises it for a window login and AttemptLogin raises
        /// it for a stored token; RequestAccessToken subscribes to it only for the length of one
        /// call.
        /// </summary>
        private static EventHandler<AuthenticatedEventArgs> loginComplete;
        /// <summary>
        /// Raised only by InitializeSession, always with the value true, after zv.gmb has run.
        /// </summary>
        private static EventHandler<bool> logoutComplete;
        /// <summary>
        /// These two host-supplied callbacks are invoked throughout without null checks;
        /// EnsureCallbacks replaces a null value with a no-op.
        /// </summary>
        public static Action<string, Exception> ErrorLog;
        public static Action<string> StatusLog;
        /// <summary>
        /// Path handed to the zv methods when saving, reading and applying credentials; when it is
        /// empty those methods use the calling assembly's location instead. Set by
        /// RequestAccessToken and InitializeSession.
        /// </summary>
        private static string assemblyLocation;
        /// <summary>
        /// Maps an environment name (the text before '/' in the email box, or the saved user name)
        /// to a host. Most callers treat a null or empty result as "use defaultHost";
        /// CheckEmailContainsEnvironment treats it as an unknown environment.
        /// </summary>
        private readonly Func<string, string> environmentHost;
        private readonly Func<string, string> environmentSSID;
        /// <summary>
        /// Counts how many times this window has forwarded a login to loginComplete;
        /// ModelCompleting forwards only while it is 0, so at most once per window.
        /// </summary>
        private int noneProperty = 0;
        private readonly string defaultHost;
        private readonly string defaultSSID;
        /// <summary>
        /// Kept between clicks of the external login button, so a second click can reuse the
        /// redirect and token instead of requesting new ones while the environment is unchanged.
        /// </summary>
        private string redirectUrl = string.Empty;
        private string temporarySessionToken = string.Empty;
        /// <summary>
        /// One WinForms timer shared by both buttons; its Tick runs on the UI thread, and
        /// ReenableButton stops it at the first tick.
        /// </summary>
        private System.Windows.Forms.Timer pollTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Host and SSID chosen by CheckEmailContainsEnvironment from the environment prefix of the
        /// typed email, or the defaults when there is no prefix.
        /// </summary>
        private string currentHost = string.Empty;
        private string currentSSID = string.Empty;

        #endregion

        public delegate void SessionEndedCallback();

        /// <summary>
        /// Builds the window for one sign-in. windowHandle becomes the Win32 owner, so the dialog
        /// stays above that window. Outside the designer it creates a fresh LoginViewModel as
        /// DataContext and subscribes ModelCompleting to its authenticated event; in the designer
        /// there is no view model and GetViewModel returns null.
        /// </summary>
        public LoginWindow(
            string host,
            Func<string, string> environmentHost,
            IntPtr windowHandle,
            string ssid = null,
            Func<string, string> environmentSSID = null)
        {
            InitializeComponent();
            var wih = new System.Windows.Interop.WindowInteropHelper(this);
            wih.Owner = windowHandle;
            this.environmentHost = environmentHost;
            this.defaultHost = host;
            this.currentHost = host;
            this.environmentSSID = environmentSSID;
            this.defaultSSID = ssid;
            this.currentSSID = ssid;
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // The view model is created here on the UI thread, so its AsyncOperation captures
                // the UI synchronization context and later posts the authenticated event back to
                // this thread.
                var model = new LoginViewModel();
                SetViewModel(model);
                GetViewModel().AddAuthenticatedHandler(
                    new EventHandler<AuthenticatedEventArgs>(this.ModelCompleting));
            }

            emailTextBox.Focus();
        }

        /// <summary>
        /// Adds a handler without a lock. It reads the current delegate, builds the combined one,
        /// and publishes it with CompareExchange only if no other thread changed the field in
        /// between; otherwise it retries with the fresh value. Removing a handler that was never
        /// added leaves the list unchanged.
        /// </summary>
        public static void AddAuthenticatedHandler(EventHandler<AuthenticatedEventArgs> value)
        {
            EventHandler<AuthenticatedEventArgs> handler;
            EventHandler<AuthenticatedEventArgs> comparand;
            do
            {
                handler = loginComplete;
                comparand = (EventHandler<AuthenticatedEventArgs>)Delegate.Combine(handler, value);
            }
            while (Interlocked.CompareExchange(ref loginComplete, comparand, handler) != handler);
        }

        public static void RemoveAuthenticatedHandler(EventHandler<AuthenticatedEventArgs> value)
        {
            EventHandler<AuthenticatedEventArgs> handler;
            EventHandler<AuthenticatedEventArgs> comparand;
            do
            {
                handler = loginComplete;
                comparand = (EventHandler<AuthenticatedEventArgs>)Delegate.Remove(handler, value);
            }
            while (Interlocked.CompareExchange(ref loginComplete, comparand, handler) != handler);
        }

        /// <summary>
        /// Uses the same retry loop as AddAuthenticatedHandler, applied to the static
        /// logoutComplete event.
        /// </summary>
        public static void AddLoginStateHandler(EventHandler<bool> value)
        {
            EventHandler<bool> handler;
            EventHandler<bool> comparand;
            do
            {
                handler = logoutComplete;
                comparand = (EventHandler<bool>)Delegate.Combine(handler, value);
            }
            while (Interlocked.CompareExchange(ref logoutComplete, comparand, handler) != handler);
        }

        public static void RemoveLoginStateHandler(EventHandler<bool> value)
        {
            EventHandler<bool> handler;
            EventHandler<bool> comparand;
            do
            {
                handler = logoutComplete;
                comparand = (EventHandler<bool>)Delegate.Remove(handler, value);
            }
            while (Interlocked.CompareExchange(ref logoutComplete, comparand, handler) != handler);
        }

        /// <summary>
        /// Only sets the poller flag. Because PollerStopped is static, closing any window also ends
        /// polls started by other windows at their next failed attempt.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            PollerStopped = true;
        }

        /// <summary>
        /// The message box is modal, so afd.hqk sends its request for the view model's email only
        /// after the user dismisses the box.
        /// </summary>
        private void ResendValidationHyperlinkClick(object sender, RoutedEventArgs e)
        {
            StatusLog(ResourceStrings.GetString(1300078358));

            MessageBox.Show(ResourceStrings.GetString(1300078454) + GetViewModel().Email);

            afd.hqk(string.Empty, GetViewModel().Email);
        }

        /// <summary>
        /// Unlike the resend handler, afd.hqj is called here before the message box is shown.
        /// </summary>
        private void ExternalLoginHyperlink_Click(object sender, RoutedEventArgs e)
        {
            StatusLog(ResourceStrings.GetString(1300076759));

            afd.hqj(GetViewModel().Email);

            MessageBox.Show(ResourceStrings.GetString(1300078384) + GetViewModel().Email);
        }

        /// <summary>
        /// Any edit to the email returns the form to its first step. Only the login button stays
        /// visible and every mode panel and message is cleared, so the login options must be
        /// fetched again for the new text.
        /// </summary>
        private void EmailTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            loginButton.Visibility = Visibility.Visible;
            emailOtpPanel.Visibility = Visibility.Collapsed;
            externalLoginPanel.Visibility = Visibility.Collapsed;
            totpPanel.Visibility = Visibility.Collapsed;
            passwordPanel.Visibility = Visibility.Collapsed;
            GetViewModel().ClearMessages();
        }

        /// <summary>
        /// Runs at the start of RequestAccessToken and InitializeSession; in this file these are
        /// the only callers that make sure the callbacks are set.
        /// </summary>
        private static void EnsureCallbacks()
        {
            if (ErrorLog == null)
            {
                ErrorLog = (_, __) => { };
            }

            if (StatusLog == null)
            {
                StatusLog = (_) => { };
            }
        }

        /// <summary>
        /// Returns an access token, or null when the stored token fails and the user closes the
        /// window without completing a login. The handler below captures response. TryLoginFromDisk
        /// raises loginComplete synchronously on success; otherwise the modal window blocks until a
        /// login or a close. The handler is removed before returning so a later call does not see
        /// it.
        /// </summary>
        public static AuthenticatedEventArgs RequestAccessToken(
            string hostDNS,
            Func<string, string> environmentHost,
            IntPtr mainWindowHandle,
            string ssid,
            Func<string, string> environmentSSID,
            Assembly assemblyToLoadAuthToken)
        {
            AuthenticatedEventArgs response = null;
            EnsureCallbacks();

            IntPtr windowHandle;

            // A zero handle means the caller gave no window. The process's main window is used as
            // owner instead, and that handle is itself zero when the process has no main window.
            if (mainWindowHandle != IntPtr.Zero)
            {
                windowHandle = mainWindowHandle;
            }
            else
            {
                windowHandle = Process.GetCurrentProcess().MainWindowHandle;
            }

            // An explicit assembly wins; otherwise the assembly that called RequestAccessToken is
            // used. The path is stored statically for SaveCredentials, GetCredentials and
            // InitializeSession.
            string location = assemblyToLoadAuthToken?.Location
                              ?? Assembly.GetCallingAssembly().Location;

            LoginWindow.assemblyLocation = location;
            response = null;
            gg.cjf = ssid;
            gg.cje = hostDNS;

            // The sender is the window for an interactive login and null when AttemptLogin raises
            // the event, in which case nothing is closed. Dispatcher.Invoke runs the close on the
            // window's own thread, whichever thread raised the event.
            EventHandler<AuthenticatedEventArgs> handler = (s, eArgs) =>
            {
                var window = s as Window;
                if (string.IsNullOrEmpty(eArgs.GetEmail()))
                {
                    eArgs.SetEmail(null);
                }

                // In the window flow the second value is the login environment, because
                // CompleteLogin builds the args from request.Environment2. The saved user name is
                // therefore that environment name, which TryLoginFromDisk later passes to
                // environmentHost and environmentSSID.
                SaveCredentials(eArgs.GetAccessToken(), eArgs.GetEmail());
                response = eArgs;
                window?.Dispatcher.Invoke(new Action(() => window?.Close()));
            };
            AddAuthenticatedHandler(handler);

            // ShowDialog blocks here until the window closes, whether the handler closed it after
            // a login or the user did.
            if (!TryLoginFromDisk(hostDNS, environmentHost, ssid, environmentSSID))
            {
                StatusLog(ResourceStrings.GetString(1300078402));

                var window = new LoginWindow(hostDNS, environmentHost, windowHandle, ssid, environmentSSID);
                window.ShowDialog();
            }

            RemoveAuthenticatedHandler(handler);

            return response;
        }

        /// <summary>
        /// Reads the saved credential and replays it. The saved user name selects host and SSID
        /// through the two callbacks, and the defaults apply when a callback returns null or empty.
        /// For example, a name for which environmentHost returns empty yields defaultHost. Returns
        /// false when nothing is stored or AttemptLogin fails.
        /// </summary>
        private static bool TryLoginFromDisk(
            string defaultHost,
            Func<string, string> environmentHost,
            string defaultSSID,
            Func<string, string> environmentSSID)
        {
            StatusLog(ResourceStrings.GetString(1300078481));

            // Get Credentials
            var currentCredentials = GetCredentials();
            if (currentCredentials == null)
            {
                StatusLog(ResourceStrings.GetString(1300078583));
                return false;
            }

            string username = currentCredentials.UserName;
            string currentHost = environmentHost(username);
            string currentSSID = environmentSSID(username);
            if (string.IsNullOrEmpty(currentHost))
            {
                currentHost = defaultHost;
            }

            if (string.IsNullOrEmpty(currentSSID))
            {
                currentSSID = defaultSSID;
            }

            // The Password slot holds what SaveCredentials put there, which is an access token,
            // not a typed password.
            return AttemptLogin(currentCredentials.Password, username, currentHost, currentSSID);
        }

        /// <summary>
        /// Returns null when no view model was set, as in the designer.
        /// </summary>
        public LoginViewModel GetViewModel()
        {
            return (LoginViewModel)this.DataContext;
        }

        public void SetViewModel(LoginViewModel model)
        {
            this.DataContext = model;
        }

        /// <summary>
        /// Process password login
        /// </summary>
        private void PasswordLoginButtonClick(object col, RoutedEventArgs ev)
        {
            // Takes the email code and the time-based code only when their text boxes are visible.
            // A hidden box gives null, which CompleteLogin reads as "do not send this code". Host
            // and SSID are resolved from the environment set by CheckEmailContainsEnvironment,
            // falling back to the defaults.
            GetViewModel().Password = this.passwordBox.Password;
            string email = null;
            if (this.emailOtpTextBox.IsVisible)
            {
                email = this.emailOtpTextBox.Text;
            }

            string totp = null;
            if (this.totpTextBox.IsVisible)
            {
                totp = this.totpTextBox.Text;
            }

            var host = this.environmentHost(this.GetViewModel().Environment);
            var SSID = this.environmentSSID(this.GetViewModel().Environment);

            if (string.IsNullOrEmpty(host))
            {
                host = defaultHost;
            }

            if (string.IsNullOrEmpty(SSID))
            {
                SSID = defaultSSID;
            }

            var callback = new WaitCallback(GetViewModel().CompleteLogin);
            var request = new AuthRequest();
            // Mode 1 makes CompleteLogin send the password and any codes; mode 0 is used by
            // PollForAuthentication. Here Credential carries the raw text from passwordBox.
            request.SetAuthMode(1);
            request.Credential = this.GetViewModel().Password;
            request.EmailOtpCode = email;
            request.TotpCode = totp;
            request.Environment2 = this.GetViewModel().Environment;
            request.ShowOnMainMessage = false;
            request.ServiceUrl = host;
            request.PollingUrl = SSID;

            // CompleteLogin runs on a pool thread so the service call does not block the UI
            // thread. Its authenticated event is posted back through the view model's
            // AsyncOperation.
            ThreadPool.QueueUserWorkItem(callback, request);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Runs after the first render, when the window has its starting position, and moves it
            // up by 70 units.
            Top = Top - 70;
        }

        /// <summary>
        /// First step of a login. It checks any environment prefix, writes the resolved host and
        /// SSID to gg.cje and gg.cjf, and asks client.ifj which modes the email allows. An
        /// external-only account skips the password form: the external button's click is raised in
        /// code and the login button stays disabled until the first 3000 ms timer tick. Otherwise
        /// the password panel appears, plus the external, email code and time-based code panels for
        /// each mode the reply lists.
        /// </summary>
        private void LoginButtonClick(object sender, RoutedEventArgs e)
        {
            if (!CheckEmailContainsEnvironment(emailTextBox.Text))
            {
                return;
            }

            gg.cje = currentHost;
            gg.cjf = currentSSID;
            var client = gg.cjg();

            try
            {
                ResponseLoginOptions options = client.ifj(GetViewModel().Email);

                externalLoginButton.Content = options.Value.ExternalLoginButtonText;

                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.External))
                {
                    if (!options.Value.Modes.Contains(LoginOptionsLoginModeEnum.Password))
                    {
                        // Raising ClickEvent runs ExternalLoginButtonClick immediately. This path
                        // does not make the external panel visible, so when the panel is collapsed
                        // that handler sees the button as hidden and reports through Message.
                        this.externalLoginButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                        this.loginButton.IsEnabled = false;

                        pollTimer.Interval = 3000;
                        pollTimer.Tick += (x, y) => ReenableButton(sender, e, loginButton);
                        pollTimer.Start();
                        return;
                    }

                    this.externalLoginPanel.Visibility = Visibility.Visible;
                }

                this.loginButton.Visibility = Visibility.Collapsed;
                this.passwordPanel.Visibility = Visibility.Visible;

                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.EmailOnetimePassword))
                {
                    this.emailOtpPanel.Visibility = Visibility.Visible;
                }

                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.TimebasedOnetimePassword))
                {
                    this.totpPanel.Visibility = Visibility.Visible;
                }

                this.passwordBox.Focus();

                GetViewModel().Message = string.Empty;
            }
            catch (als.amn serviceException)
            {
                // Service and network failures show the exception's own text; any other exception
                // shows a fixed resource message. All three are passed to ErrorLog.
                ErrorLog(serviceException.Message, serviceException);
                GetViewModel().Message = serviceException.Message;
            }
            catch (als.amq networkException)
            {
                ErrorLog(networkException.Message, networkException);
                GetViewModel().Message = networkException.Message;
            }
            catch (Exception ex)
            {
                string message = ResourceStrings.GetString(1300076997);
                ErrorLog(message, ex);
                GetViewModel().Message = message;
            }
        }

        /// <summary>
        /// Splits the typed text at the first '/' only. "qa/someone" gives environment "qa" and
        /// email "someone", and "a/b/c" gives environment "a" and email "b/c". With a prefix, both
        /// callbacks must return a non-empty value or the method sets an error message and returns
        /// false. Without a prefix the defaults apply and Environment becomes empty. On success
        /// Email gets the part after any prefix.
        /// </summary>
        private bool CheckEmailContainsEnvironment(string completeEmail)
        {
            string emailToValidate;
            var splitEmail = completeEmail.Split(new[] { '/' }, 2);
            if (splitEmail.Length > 1)
            {
                emailToValidate = splitEmail[1];
                var host = this.environmentHost(splitEmail[0]);
                var SSID = this.environmentSSID(splitEmail[0]);
                if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(SSID))
                {
                    GetViewModel().Message = ResourceStrings.GetString(1300078129);
                    return false;
                }

                currentHost = environmentHost(splitEmail[0]);
                currentSSID = environmentSSID(splitEmail[0]);
                GetViewModel().Environment = splitEmail[0];
            }
            else
            {
                emailToValidate = completeEmail;
                currentHost = defaultHost;
                currentSSID = defaultSSID;
                GetViewModel().Environment = string.Empty;
            }

            GetViewModel().Email = emailToValidate;

            return true;
        }

        /// <summary>
        /// Process passwordless or across-environments login
        /// </summary>
        private void ExternalLoginButtonClick(object obj, RoutedEventArgs ev)
        {
            // Disables the button at once; the 3000 ms timer at the end re-enables it whether or
            // not the call succeeded.
            externalLoginButton.IsEnabled = false;
            GetViewModel().ClearMessages();
            string externalLoginMessage = null;
            Exception ex = null;
            try
            {
                // A new redirect and temporary token are requested when none is cached or the
                // environment differs from the one being polled. Otherwise the cached redirect is
                // reused. If it contains the resource marker, the text is kept up to 11 characters
                // past the marker's start and the current email is appended.
                if (redirectUrl == string.Empty || !GetViewModel().Environment.Equals(GetViewModel().PollingEnvironment))
                {
                    gg.cje = currentHost;
                    gg.cjf = currentSSID;
                    ResponseExternalLoginRedirect response =
                        gg.cjg().ifh(GetViewModel().Email, string.Empty, ExternalLoginUtilLoginResponseTypeEnum.Poll);

                    temporarySessionToken = response.Value.TemporarySessionToken;
                    redirectUrl = response.Value.ExternalLoginRedirectUrl;
                }
                else if (redirectUrl.IndexOf(ResourceStrings.GetString(1300078111)) != -1)
                {
                    // Need to replace the e-mail
                    this.redirectUrl = this.redirectUrl.Substring(0, this.redirectUrl.IndexOf(ResourceStrings.GetString(1300078111)) + 11)
                        + this.GetViewModel().Email;
                }

                // If the service returned no token or no redirect, nothing is opened and only a
                // message is shown.
                if (string.IsNullOrEmpty(temporarySessionToken) || string.IsNullOrEmpty(redirectUrl))
                {
                    GetViewModel().ExternalLoginMessage = ResourceStrings.GetString(1300078093);
                }
                else
                {
                    // The last argument is true when the external button is not visible, as when
                    // LoginButtonClick raised the click in code. StartExternalLogin and the poller
                    // then report errors through Message instead of ExternalLoginMessage.
                    GetViewModel().StartExternalLogin(redirectUrl, temporarySessionToken, currentHost, currentSSID, GetViewModel().Environment, !externalLoginButton.IsVisible);
                }
            }
            catch (als.amn dre)
            {
                externalLoginMessage = ResourceStrings.GetString(1300078181);
                ex = dre;
            }
            catch (als.amq drne)
            {
                externalLoginMessage = ResourceStrings.GetString(1300078258);
                ex = drne;
            }
            catch (Exception ex2)
            {
                externalLoginMessage = ResourceStrings.GetString(1300076997);
                ex = ex2;
            }

            // Errors go to the external login area when its button is on screen and to the main
            // message otherwise, matching the showOnMain choice above.
            if (externalLoginMessage != null)
            {
                ErrorLog(externalLoginMessage, ex);
                if (externalLoginButton.IsVisible)
                {
                    GetViewModel().ExternalLoginMessage = externalLoginMessage;
                }
                else
                {
                    GetViewModel().Message = externalLoginMessage;
                }
            }

            // Runs after both success and failure; the timer's first tick re-enables the external
            // button.
            pollTimer.Interval = 3000;
            pollTimer.Tick += (x, y) => ReenableButton(obj, ev, externalLoginButton);
            pollTimer.Start();
        }

        /// <summary>
        /// Trades a saved token for a new one. The stored value goes to afd.hqq as a Bearer
        /// identity, and the returned AccessToken is raised through loginComplete, whose
        /// RequestAccessToken subscriber saves it again under the same name. Any exception,
        /// including one thrown by a subscriber, is logged and becomes false, so the caller falls
        /// back to the window.
        /// </summary>
        private static bool AttemptLogin(string password, string email, string host, string SSID)
        {
            try
            {
                gg.cje = host;
                gg.cjf = SSID;

                var bIdentity = new UserIdentity { Value = password, ValueType = UserIdentityTypeEnum.Bearer };
                string bearerToken = afd.hqq(bIdentity).AccessToken;
                loginComplete(null, new AuthenticatedEventArgs(bearerToken, email));
                StatusLog(ResourceStrings.GetString(1300078228));
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog(ResourceStrings.GetString(1300078326), ex);
                return false;
            }
        }

        /// <summary>
        /// Stops the shared timer, so a single tick re-enables the button and no further ticks
        /// occur until the next Start.
        /// </summary>
        private void ReenableButton(object sender, EventArgs e, Button button)
        {
            button.IsEnabled = true;
            this.pollTimer.Stop();
        }

        /// <summary>
        /// Prepares the session from the stored credential. SyncStoredCredentials first sends the
        /// saved token through igg, then the assembly path is updated and passed to zv.gmb, and
        /// logoutComplete subscribers receive true. A null assembly keeps the path set by an
        /// earlier RequestAccessToken; if none was ever set, the calling assembly's location is
        /// used. A failure in zv.gmb is logged and skips the logoutComplete raise.
        /// </summary>
        public static void InitializeSession(Assembly assemblyToLoadAuthToken)
        {
            EnsureCallbacks();
            try
            {
                SyncStoredCredentials();

                string location = assemblyToLoadAuthToken == null
                    ? assemblyLocation
                    : assemblyToLoadAuthToken.Location;
                assemblyLocation = location;

                if (string.IsNullOrEmpty(assemblyLocation))
                {
                    zv.gmb(Assembly.GetCallingAssembly().Location);
                }
                else
                {
                    zv.gmb(assemblyLocation);
                }

                logoutComplete?.Invoke(null, true);
                StatusLog(ResourceStrings.GetString(1300078288));
            }
            catch (Exception e)
            {
                ErrorLog(ResourceStrings.GetString(1300077874), e);
            }
        }

        /// <summary>
        /// Does nothing when GetCredentials returns null, which also covers a failed read.
        /// Otherwise it passes the saved token to gg.cjg().igg, and errors from that call are
        /// logged and swallowed.
        /// </summary>
        public static void SyncStoredCredentials()
        {
            try
            {
                var credential = GetCredentials();
                if (credential != null)
                {
                    gg.cjg().igg(credential.Password);

                    StatusLog(ResourceStrings.GetString(1300077848));
                }
            }
            catch (Exception e)
            {
                ErrorLog(ResourceStrings.GetString(1300077931), e);
            }
        }

        /// <summary>
        /// Wraps the pair as a NetworkCredential with the token in the password slot and hands it
        /// to zv.glz under the stored path, or the calling assembly's path when none is set. Errors
        /// are logged, not thrown, so a failed save does not undo the login that triggered it.
        /// </summary>
        public static void SaveCredentials(string accessToken, string userName)
        {
            try
            {
                var newCredential = new NetworkCredential(userName, accessToken);
                if (string.IsNullOrEmpty(assemblyLocation))
                {
                    var fromAssembly = Assembly.GetCallingAssembly().Location;
                    zv.glz(fromAssembly, newCredential);
                }
                else
                {
                    zv.glz(assemblyLocation, newCredential);
                }
            }
            catch (Exception e)
            {
                ErrorLog(ResourceStrings.GetString(1300077888), e);
            }
        }

        private static NetworkCredential GetCredentials()
        {
            NetworkCredential credential;

            try
            {
                // Get Credentials
                if (string.IsNullOrEmpty(assemblyLocation))
                {
                    // Uses the same path choice as SaveCredentials, with the zv.zw.Generic kind.
                    // Any exception is logged and gives null, so callers treat a failed read the
                    // same as no credential.
                    credential = zv.gma(
                        Assembly.GetCallingAssembly().Location,
                        zv.zw.Generic);
                }
                else
                {
                    credential = zv.gma(
                        assemblyLocation,
                        zv.zw.Generic);
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ResourceStrings.GetString(1300077993), ex);
                credential = null;
            }

            return credential;
        }

        /// <summary>
        /// Forwards the view model's event to the static loginComplete, with this window as sender
        /// so the RequestAccessToken handler can close it. The counter limits this to once per
        /// window, so a second completed login is ignored, for example a poll finishing after a
        /// password login.
        /// </summary>
        private void ModelCompleting(object sender, AuthenticatedEventArgs e)
        {
            if (noneProperty == 0 && loginComplete != null)
            {
                noneProperty++;
                loginComplete(this, e);
            }
        }

        /// <summary>
        /// Parameter bundle for CompleteLogin, which is queued through WaitCallback and so receives
        /// it as object. In mode 1 Credential is the typed password with optional codes; in mode 0
        /// it is the value returned by the poll. ServiceUrl carries the host and PollingUrl the
        /// SSID.
        /// </summary>
        private sealed class AuthRequest
        {
            internal string Credential;
            internal string Environment2;
            internal bool ShowOnMainMessage;
            internal string EmailOtpCode;
            internal string TotpCode;
            internal string ServiceUrl;
            internal string PollingUrl;
            private int authMode;

            public int GetAuthMode()
            {
                return this.authMode;
            }

            internal void SetAuthMode(int mode)
            {
                authMode = mode;
            }
        }

        /// <summary>
        /// Bound as the window's DataContext. It holds the typed inputs and four message strings,
        /// each raising PropertyChanged only when its value changes, with property names read from
        /// ResourceStrings. It also runs the background work in StartExternalLogin,
        /// PollForAuthentication and CompleteLogin, which ends by posting authenticated through
        /// asyncOperation.
        /// </summary>
        public sealed class LoginViewModel : INotifyPropertyChanged
        {
            private string environment;
            /// <summary>
            /// Number of PollForAuthentication loops currently running for this view model;
            /// StartExternalLogin increments it and each loop decrements it on exit.
            /// </summary>
            private int isPollingForAuth;
            /// <summary>
            /// Environment of the most recently started poll. A running poll quits on failure once
            /// this no longer matches its own environment, and ExternalLoginButtonClick compares it
            /// to decide whether the cached redirect still applies.
            /// </summary>
            private string pollingEnvironment;
            private string email;
            private string password;
            private string message;
            private string resetPasswordMessage;
            private string resendValidationMessage;
            private string externalLoginMessage;
            private EventHandler<AuthenticatedEventArgs> authenticated;
            /// <summary>
            /// Created with the SynchronizationContext current when the view model is constructed,
            /// so Post later runs the authenticated event on that thread.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every property below follows this pattern: an equal value returns early, so bindings
            /// see no change event.
            /// </summary>
            public string Email
            {
                get
                {
                    return this.email;
                }

                set
                {
                    if (email == value)
                    {
                        return;
                    }

                    email = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077079));
                }
            }

            public string Password
            {
                get
                {
                    return this.password;
                }

                set
                {
                    if (password == value)
                    {
                        return;
                    }

                    password = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077059));
                }
            }

            public string Environment
            {
                get
                {
                    return this.environment;
                }

                set
                {
                    if (environment == value)
                    {
                        return;
                    }

                    environment = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077170));
                }
            }

            public string PollingEnvironment
            {
                get
                {
                    return this.pollingEnvironment;
                }

                set
                {
                    if (pollingEnvironment == value)
                    {
                        return;
                    }

                    pollingEnvironment = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077152));
                }
            }

            public int IsPollingForAuth
            {
                get
                {
                    return this.isPollingForAuth;
                }

                set
                {
                    if (isPollingForAuth == value)
                    {
                        return;
                    }

                    isPollingForAuth = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077129));
                }
            }

            public string Message
            {
                get
                {
                    return this.message;
                }

                set
                {
                    if (message == value)
                    {
                        return;
                    }

                    message = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300091788));
                }
            }

            public string ResetPasswordMessage
            {
                get
                {
                    return this.resetPasswordMessage;
                }

                set
                {
                    if (resetPasswordMessage == value)
                    {
                        return;
                    }

                    resetPasswordMessage = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077232));
                }
            }

            public string ResendValidationMessage
            {
                get
                {
                    return this.resendValidationMessage;
                }

                set
                {
                    if (resendValidationMessage == value)
                    {
                        return;
                    }

                    resendValidationMessage = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077215));
                }
            }

            public string ExternalLoginMessage
            {
                get
                {
                    return this.externalLoginMessage;
                }

                set
                {
                    if (externalLoginMessage == value)
                    {
                        return;
                    }

                    externalLoginMessage = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300077305));
                }
            }

            /// <summary>
            /// Sets all four messages to the empty string, raising a change for each whose value
            /// was not already empty.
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

            public void AddAuthenticatedHandler(EventHandler<AuthenticatedEventArgs> value)
            {
                EventHandler<AuthenticatedEventArgs> handler;
                EventHandler<AuthenticatedEventArgs> comparand;
                do
                {
                    handler = authenticated;
                    comparand = (EventHandler<AuthenticatedEventArgs>)Delegate.Combine(handler, value);
                }
                while (Interlocked.CompareExchange(ref authenticated, comparand, handler) != handler);
            }

            public void RemoveAuthenticatedHandler(EventHandler<AuthenticatedEventArgs> value)
            {
                EventHandler<AuthenticatedEventArgs> handler;
                EventHandler<AuthenticatedEventArgs> comparand;
                do
                {
                    handler = authenticated;
                    comparand = (EventHandler<AuthenticatedEventArgs>)Delegate.Remove(handler, value);
                }
                while (Interlocked.CompareExchange(ref authenticated, comparand, handler) != handler);
            }

            /// <summary>
            /// Opens the external login page and starts polling for the result. Only absolute http
            /// or https URLs reach Process.Start. Anything else, and any error while starting it,
            /// is logged and shown in Message or ExternalLoginMessage depending on showOnMain, and
            /// no poll starts.
            /// </summary>
            public void StartExternalLogin(string url, string sessionToken, string host, string ssid, string environment, bool showOnMain)
            {
                StatusLog(ResourceStrings.GetString(1300077284));
                try
                {
                    Uri uri;
                    if (!Uri.TryCreate(url, UriKind.Absolute, out uri)
                        || (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp))
                    {
                        throw new ArgumentException(nameof(url));
                    }

                    Process.Start(url);
                }
                catch (Exception ex)
                {
                    string errorMessage = ResourceStrings.GetString(1300077249);
                    ErrorLog(errorMessage, ex);
                    if (showOnMain)
                    {
                        Message = errorMessage;
                    }
                    else
                    {
                        ExternalLoginMessage = errorMessage;
                    }

                    return;
                }

                // && binds tighter than ||, so a poll starts when none runs, or when at most one
                // runs and the environment differs. With a count of 1 and environment "b" while
                // PollingEnvironment is "a", a second loop starts, the count becomes 2, and the
                // older loop quits at its next failure; at a count of 2 no further loop starts.
                if (IsPollingForAuth == 0 || IsPollingForAuth <= 1 && !environment.Equals(PollingEnvironment))
                {
                    PollingEnvironment = environment;
                    PollerStopped = false;
                    IsPollingForAuth++;
                    ThreadPool.QueueUserWorkItem(state => PollForAuthentication(host, ssid, sessionToken, environment, showOnMain));
                }
            }

            /// <summary>
            /// Asks the service up to ten times, through client.iep, whether the external login has
            /// finished. The first successful call ends the loop and hands response.Auth to
            /// CompleteLogin as a mode 0 request. A failure retries at once, with no wait in this
            /// loop, unless the window was closed or a newer poll took over PollingEnvironment.
            /// attemptsLeft drops before each call, so status reports 9 down to 0, and only the
            /// failure at 0 shows an error.
            /// </summary>
            private void PollForAuthentication(string host, string ssid, string sessionToken, string environment, bool showOnMain)
            {
                int attemptsLeft = 10;
                bool done = false;
                gg.cje = host;
                gg.cjf = ssid;
                var client = gg.cjg();
                while (!done && attemptsLeft > 0)
                {
                    attemptsLeft--;
                    StatusLog(string.Format(ResourceStrings.GetString(1300077440), attemptsLeft));
                    try
                    {
                        ResponseAuth response = null;
                        response = client.iep(sessionToken);
                        // done is set before CompleteLogin runs. CompleteLogin catches its own
                        // errors for an AuthRequest, so a failed token exchange does not lead to
                        // another poll.
                        done = true;
                        var request = new AuthRequest();
                        request.SetAuthMode(0);
                        request.ServiceUrl = host;
                        request.Credential = response.Auth;
                        request.Environment2 = environment;
                        request.ShowOnMainMessage = showOnMain;
                        request.PollingUrl = ssid;
                        CompleteLogin(request);
                    }
                    catch (Exception ex)
                    {
                        if (PollerStopped)
                        {
                            break;
                        }

                        if (!environment.Equals(PollingEnvironment))
                        {
                            break;
                        }

                        if (attemptsLeft > 0)
                        {
                            continue;
                        }

                        // Reached only when the tenth attempt fails and neither stop condition
                        // applies.
                        ClearMessages();
                        string errorMessage = ResourceStrings.GetString(1300077517);
                        ErrorLog(errorMessage, ex);
                        if (showOnMain)
                        {
                            Message = errorMessage;
                        }
                        else
                        {
                            ExternalLoginMessage = errorMessage;
                        }
                    }
                }

                // Runs after the loop ends by success, break or exhausted attempts, which lets
                // StartExternalLogin start new loops again.
                IsPollingForAuth = IsPollingForAuth - 1;
            }

            /// <summary>
            /// Runs on a pool thread for both login kinds and turns the request into an access
            /// token. Mode 0 exchanges the polled value through ifu. Mode 1 sends the password,
            /// tagged HashedPassword, plus any codes to afd.hqq. Any other mode makes no call and
            /// still posts the event with a null token. On success, authenticated receives the
            /// token and the request's environment; on failure, messages are set instead.
            /// </summary>
            public void CompleteLogin(object state)
            {
                var request = state as AuthRequest;
                // A wrong state type is thrown outside the try, so none of the catch blocks below
                // handle it.
                if (request == null)
                {
                    throw new ArgumentException(string.Format(ResourceStrings.GetString(1300076832), typeof(AuthRequest), state?.GetType()));
                }

                int mode = request.GetAuthMode();
                string serviceUrl = request.ServiceUrl;
                string credential = request.Credential;
                string loginEnvironment = request.Environment2;
                bool showOnMain = request.ShowOnMainMessage;
                string pollingUrl = request.PollingUrl;
                try
                {
                    string accessToken = null;
                    if (mode == 0)
                    {
                        StatusLog(ResourceStrings.GetString(1300076912));
                        gg.cje = serviceUrl;
                        gg.cjf = pollingUrl;
                        ResponseLoginAuthentication response = gg.cjg().ifu(credential);
                        accessToken = response.Auth;
                    }
                    else if (mode == 1)
                    {
                        StatusLog(ResourceStrings.GetString(1300076990));
                        var inputs = new List<UserAuthenticationInput>
                        {
                            new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.HashedPassword, Code = credential }
                        };
                        // A null code means its box was hidden; an empty string from a visible but
                        // blank box is still sent.
                        if (request.EmailOtpCode != null)
                        {
                            StatusLog(ResourceStrings.GetString(1300076932));
                            inputs.Add(new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.EmailOnetimePassword, Code = request.EmailOtpCode });
                        }

                        if (request.TotpCode != null)
                        {
                            StatusLog(ResourceStrings.GetString(1300077030));
                            inputs.Add(new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.TimebasedOneTimePassword, Code = request.TotpCode });
                        }

                        gg.cje = serviceUrl;
                        gg.cjf = pollingUrl;
                        // Email is the view model's email, which CheckEmailContainsEnvironment
                        // stripped of any environment prefix.
                        accessToken = afd.hqq(Email, inputs).AccessToken;
                    }

                    // Post runs the handler on the context captured when the view model was
                    // created, so ModelCompleting and the RequestAccessToken handler run there.
                    // The second argument is the environment, which becomes the saved user name.
                    asyncOperation.Post(s => authenticated(this, new AuthenticatedEventArgs(accessToken, loginEnvironment)), null);
                }
                catch (afd.afj ex)
                {
                    // Each of the three afd exception types clears old messages and sets Message
                    // to a fixed text, in every mode. afd.afg also fills ResendValidationMessage,
                    // and afd.afh fills ResetPasswordMessage.
                    ClearMessages();
                    Message = ResourceStrings.GetString(1300076997);
                    ErrorLog(Message, ex);
                }
                catch (afd.afg ex)
                {
                    ClearMessages();
                    Message = ResourceStrings.GetString(1300076585);
                    ResendValidationMessage = ResourceStrings.GetString(1300076564);
                    ErrorLog(Message, ex);
                }
                catch (afd.afh ex)
                {
                    ClearMessages();
                    Message = ResourceStrings.GetString(1300076663);
                    ResetPasswordMessage = ResourceStrings.GetString(1300076611);
                    ErrorLog(Message, ex);
                }
                catch (als.ama ex)
                {
                    ClearMessages();
                    string errorMessage = ex.Message;
                    // The exception's own text is kept only when ex.jeb equals one resource value;
                    // any other value shows the generic failure text.
                    if (ex.jeb != ResourceStrings.GetString(1300076724))
                    {
                        errorMessage = ResourceStrings.GetString(1300076707);
                    }

                    ErrorLog(errorMessage, ex);
                    // The non-short-circuit | on two bools gives the same result as ||. Password
                    // logins and polls marked showOnMain report in Message; polls started from the
                    // visible external button report in ExternalLoginMessage.
                    if (mode == 1 | showOnMain)
                    {
                        Message = errorMessage;
                    }
                    else
                    {
                        ExternalLoginMessage = errorMessage;
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = ResourceStrings.GetString(1300076707);
                    ErrorLog(errorMessage, ex);
                    ClearMessages();
                    if (mode == 1 | showOnMain)
                    {
                        Message = errorMessage;
                    }
                    else
                    {
                        ExternalLoginMessage = errorMessage;
                    }
                }
            }
        }

        /// <summary>
        /// Carries the access token and a second string named email. CompleteLogin fills that
        /// string with the login environment and AttemptLogin with the saved user name, and
        /// RequestAccessToken's handler replaces an empty one with null.
        /// </summary>
        public sealed class AuthenticatedEventArgs : EventArgs
        {
            private string accessToken;
            private string email;

            public AuthenticatedEventArgs(string accessToken, string email)
            {
                SetAccessToken(accessToken);
                SetEmail(email);
            }

            public string GetAccessToken()
            {
                return this.accessToken;
            }

            public void SetAccessToken(string value)
            {
                accessToken = value;
            }

            public string GetEmail()
            {
                return this.email;
            }

            public void SetEmail(string value)
            {
                email = value;
            }
        }
    }
}

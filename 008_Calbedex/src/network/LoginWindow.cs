/*
 * Shows a modal WPF login dialog for a host window and returns an access token with the user's
 * email, first trying a stored credential without any UI. ShowLoginDialog picks the assembly
 * location that keys the credential store and adds a temporary handler to the static
 * LoginCompleted event; that handler stores the credential and closes the window. The window opens
 * only when TryLogin fails. In the window, a Next step asks the server which login modes the email
 * allows, and then a password or browser-based external login runs on the thread pool through
 * LoginViewModel. The view model posts each result back through a captured AsyncOperation to
 * ResultHandlerFront, which forwards only the first one to the static event. ServiceContext base
 * URLs are static and are assigned just before each client is created, so the order of those
 * assignments matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using NordeBex.ClientLib.UserService;

namespace App.ExportWizard
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public sealed partial class LoginWindow : Window
    {
        /// <summary>
        /// Result args describing a user's authentication token and email address
        /// upon a successful login.
        /// </summary>
        public sealed class LoginResultEventArgs : EventArgs
        {
            /// <summary>
            /// Both fields are plain storage with public setters, and nothing here validates them,
            /// so either may be null.
            /// </summary>
            private string mAuth;
            private string mEmail;

            #region State

            /// <summary>
            /// Create a new result args.
            /// </summary>
            /// <param name="auth"></param>
            /// <param name="email"></param>
            public LoginResultEventArgs(string auth, string email)
            {
                // The constructor assigns only through the setters, so the args stay mutable after
                // creation; ShowLoginDialog's handler uses that to replace an empty email with
                // null before storing it.
                SetAccessToken(auth);
                SetEmail(email);
            }

            #endregion

            #region Interface

            /// <summary>
            /// Get this user's authentication token.
            /// </summary>
            public string GetAccessToken()
            {
                return mAuth;
            }
            public void SetAccessToken(string value)
            {
                mAuth = value;
            }

            /// <summary>
            /// Get this user's email.
            /// </summary>
            public string GetEmail()
            {
                return mEmail;
            }
            public void SetEmail(string value)
            {
                mEmail = value;
            }

            #endregion
        }

        public delegate void ActionCallback();

        /// <summary>
        /// A handler for gaining the valid authentication token for a logged-in user.
        /// </summary>
        private static event EventHandler<LoginResultEventArgs> LoginCompleted;

        /// <summary>
        /// Raised when the stored user login has been reset.
        /// </summary>
        private static event EventHandler<bool> PollingState;

        /// <summary>
        /// A handler for when there is an error to log.
        /// </summary>
        public static Action<string, Exception> ErrorLog;

        /// <summary>
        /// A handler for when there is an informational value to log.
        /// </summary>
        public static Action<string> InfoLog;

        /// <summary>
        /// Holds the location of the original assembly that called 'ShowLoginDialog()' rather than this assembly.
        /// This allows the login information for an assembly to be isolated from other assemblies.
        /// </summary>
        private static string _sLogDir;

        // Set when the dialog closes so that external login polling stops.
        private static bool _fAsyncNotBusy = true;

        // Get this phrase converter.
        private Func<string, string> EnvBaseUrlConvert;
        // Get this base url for the user client.
        private Func<string, string> UserClientBaseUrlConvert;

        // The default environment given by the host.
        private string _baseUrlDefaultLocal = string.Empty;

        // The environment currently selected for login.
        private string _baseUrlDefault = string.Empty;

        // The default user client environment given by the host.
        private string _userClientBaseUrlDefaultLocal = string.Empty;

        // The user client environment currently selected for login.
        private string _userClientBaseUrlDefault = string.Empty;

        // The redirect address of the external login.
        private string _externalLoginRedirect = string.Empty;

        // The temporary session token of the external login.
        private string _externalSessionToken = string.Empty;

        // The number of login results passed on by this dialog.
        private int _resultCount;

        /// <summary>
        /// A WinForms timer whose Tick runs on the thread that started it, here the UI thread, so
        /// its handlers can touch buttons directly. Both places that start it set a 3000 ms
        /// interval and add a handler that re-enables one button and stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// The host's defaults are kept twice. The ...Local copies never change after construction
        /// and serve as fallbacks, while the selected pair starts equal to them and is overwritten
        /// by ValidateEmail when the email carries an environment prefix. Both user client
        /// arguments are optional and may be null.
        /// </summary>
        public LoginWindow(string baseUrl, Func<string, string> envBaseUrlConvert, IntPtr hWnd, string userClientBaseUrl = null, Func<string, string> userClientBaseUrlConvert = null)
        {
            InitializeComponent();

            // Setting the owner here keeps the owning window disabled while this modal dialog is shown.
            new WindowInteropHelper(this).Owner = hWnd;
            EnvBaseUrlConvert = envBaseUrlConvert;
            _baseUrlDefaultLocal = baseUrl;
            _baseUrlDefault = baseUrl;
            UserClientBaseUrlConvert = userClientBaseUrlConvert;
            _userClientBaseUrlDefaultLocal = userClientBaseUrl;
            _userClientBaseUrlDefault = userClientBaseUrl;

            // In the designer no view model is created and DataContext stays unset. At runtime the
            // view model's private LoginCompleted event is routed into ResultHandlerFront, which
            // is the only path from this window's logins to the static event.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var viewModel = new LoginViewModel();
                SetViewModel(viewModel);
                GetViewModel().SubscribeLoginCompleted(ResultHandlerFront);
            }
            EmailBox.Focus();
        }

        /// <summary>
        /// The events are static, so a handler added here receives results from every LoginWindow
        /// instance and also from stored-credential logins, where the sender is null.
        /// </summary>
        public static void AddLoginCompletedHandler(EventHandler<LoginResultEventArgs> handler)
        {
            LoginCompleted += handler;
        }

        public static void RemoveLoginCompletedHandler(EventHandler<LoginResultEventArgs> handler)
        {
            LoginCompleted -= handler;
        }

        /// <summary>
        /// PollingState is raised with true, and a null sender, only by SetAssemblyAndRaiseState
        /// after the stored login has been deleted.
        /// </summary>
        public static void AddPollingStateHandler(EventHandler<bool> handler)
        {
            PollingState += handler;
        }

        public static void RemovePollingStateHandler(EventHandler<bool> handler)
        {
            PollingState -= handler;
        }

        /// <summary>
        /// Closing sets the shared static flag back to true. PollExternalLogin checks this flag
        /// after each failed attempt and leaves its loop when it is true, so background polling
        /// ends soon after the window goes away.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The login window is unlocked.
            _fAsyncNotBusy = true;
        }

        /// <summary>
        /// Replaces null log delegates with no-op lambdas so later ErrorLog.Invoke and
        /// InfoLog.Invoke calls cannot throw NullReferenceException. ShowLoginDialog and
        /// SetAssemblyAndRaiseState call it before doing anything else.
        /// </summary>
        private static void EnsureLogManager()
        {
            if (ErrorLog == null)
            {
                ErrorLog = (string x, Exception y) => { };
            }
            if (InfoLog == null)
            {
                InfoLog = (string x) => { };
            }
        }

        /// <summary>
        /// Show this Login Dialog in a modal context as part of the given host process.
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="envBaseUrlConverter"></param>
        /// <param name="hWnd"></param>
        /// <param name="userClientBaseUrl"></param>
        /// <param name="userClientBaseUrlConverter"></param>
        /// <param name="callerAssembly"></param>
        /// <returns></returns>
        public static LoginResultEventArgs ShowLoginDialog(string baseUrl, Func<string, string> envBaseUrlConverter, IntPtr hWnd, string userClientBaseUrl, Func<string, string> userClientBaseUrlConverter, Assembly callerAssembly)
        {
            // Captured and assigned by the handler below. If the user closes the dialog without
            // logging in, the handler never fires and null is returned.
            LoginResultEventArgs result = null;
            EnsureLogManager();

            // See if we need to resolve the local process handle.
            IntPtr owner;
            // A zero handle means the host supplied no window, so the current process's main
            // window becomes the owner instead.
            if (hWnd != IntPtr.Zero)
            {
                owner = hWnd;
            }
            else
            {
                owner = Process.GetCurrentProcess().MainWindowHandle;
            }

            // If the caller assembly is null, use the calling assembly to isolate
            // login information as if this were the calling assembly.
            if (callerAssembly == null)
            {
                // GetCallingAssembly gives the assembly whose code called ShowLoginDialog. Its
                // file path becomes the key that StoreCredential, GetCredentials and
                // SetAssemblyAndRaiseState use in CredentialStore. The field is static, so the
                // most recent call decides the key for all later static calls.
                _sLogDir = Assembly.GetCallingAssembly().Location;
            }
            else
            {
                _sLogDir = callerAssembly.Location;
            }

            // These are only starting values; LoginWithPassword replaces them with the URLs it
            // resolves from the stored user name.
            ServiceContext.UserClientBaseUrl = userClientBaseUrl;
            ServiceContext.BaseUrl = baseUrl;
            // Store the credentials and close the dialog when a login result arrives.
            EventHandler<LoginResultEventArgs> handler = (object sender, LoginResultEventArgs args) =>
            {
                // The sender is the LoginWindow when the result comes through ResultHandlerFront,
                // and null when it comes from LoginWithPassword. In the stored-credential case,
                // therefore, no window is closed. Dispatcher.Invoke runs Close on the window's own
                // thread.
                var hosted_window = sender as Window;
                if (string.IsNullOrEmpty(args.GetEmail())) args.SetEmail(null);
                // The access token is saved as the credential password, so the next TryLogin sends
                // this token back as a bearer identity.
                StoreCredential(args.GetAccessToken(), args.GetEmail());
                result = args;
                hosted_window?.Dispatcher.Invoke(new Action(() => hosted_window?.Close()));
            };
            // The handler must be added before TryLogin because LoginWithPassword raises
            // LoginCompleted synchronously. It is removed after ShowDialog returns, so a later
            // call's results cannot write into this call's local result.
            AddLoginCompletedHandler(handler);
            // ShowDialog blocks until the window closes, either through the handler after a login
            // or because the user closed it.
            if (!TryLogin(baseUrl, envBaseUrlConverter, userClientBaseUrl, userClientBaseUrlConverter))
            {
                InfoLog.Invoke("showing dialog");
                new LoginWindow(baseUrl, envBaseUrlConverter, owner, userClientBaseUrl, userClientBaseUrlConverter).ShowDialog();
            }
            RemoveLoginCompletedHandler(handler);
            return result;
        }

        /// <summary>
        /// Try to Login automatically.
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="envBaseUrlConverter"></param>
        /// <param name="userClientBaseUrl"></param>
        /// <param name="userClientBaseUrlConverter"></param>
        /// <returns></returns>
        private static bool TryLogin(string baseUrl, Func<string, string> envBaseUrlConverter, string userClientBaseUrl, Func<string, string> userClientBaseUrlConverter)
        {
            InfoLog.Invoke("trying to obtain authentication token from stored credentials");
            // Prefer to use stored credentials.
            var cred = GetCredentials();
            // No stored credential, or a failed read, returns false, which makes ShowLoginDialog
            // open the dialog.
            if (cred == null)
            {
                InfoLog.Invoke("no stored credentials for login");
                return false;
            }
            // The stored user name goes through both converters to find the environment it belongs
            // to. For example, if the environment converter returns null or "" for it, the host's
            // baseUrl is used unchanged.
            var combinedEmail = cred.UserName;
            // The environment used to login must be known, check for the suggested environment.
            var resolvedBaseUrl = envBaseUrlConverter.Invoke(combinedEmail);
            // Check for the user client http base url.
            var resolvedUserClientBaseUrl = userClientBaseUrlConverter.Invoke(combinedEmail);
            if (string.IsNullOrEmpty(resolvedBaseUrl)) resolvedBaseUrl = baseUrl;
            if (string.IsNullOrEmpty(resolvedUserClientBaseUrl)) resolvedUserClientBaseUrl = userClientBaseUrl;
            return LoginWithPassword(cred.Password, combinedEmail, resolvedBaseUrl, resolvedUserClientBaseUrl);
        }

        /// <summary>
        /// Points the static ServiceContext at the resolved URLs and trades the stored token for a
        /// new access token. On success, LoginCompleted is raised with a null sender, and in
        /// ShowLoginDialog that handler stores the new token over the old one. Any exception,
        /// whether from the network, a rejected token or a handler, is logged and returns false, so
        /// the dialog is shown instead.
        /// </summary>
        private static bool LoginWithPassword(string password, string combinedEmail, string baseUrl, string userClientBaseUrl)
        {
            try
            {
                ServiceContext.BaseUrl = baseUrl;
                ServiceContext.UserClientBaseUrl = userClientBaseUrl;

                // The stored password is a bearer token that is exchanged for a new access token.
                var identity = new UserIdentity { Value = password, ValueType = UserIdentityTypeEnum.Bearer };
                var accessToken = AuthService.Login(identity).AccessToken;
                // Raised synchronously on the caller's thread, so the ShowLoginDialog handler has
                // stored the credential and set result before this method returns true.
                LoginCompleted.Invoke(null, new LoginResultEventArgs(accessToken, combinedEmail));
                InfoLog.Invoke("successfully passing login result into awaiter from stored credentials");
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Invoke("failure passing login result into awaiter from stored credentials", ex);
                return false;
            }
        }

        /// <summary>
        /// The dialog's data context.
        /// </summary>
        public LoginViewModel GetViewModel()
        {
            // A direct cast, so this returns null when DataContext is unset, as it is in design
            // mode, and throws if some other object was assigned.
            return (LoginViewModel)this.DataContext;
        }
        /// <summary>
        /// Set the dialog's data context.
        /// </summary>
        /// <param name="value"></param>
        public void SetViewModel(LoginViewModel value)
        {
            this.DataContext = value;
        }

        /// <summary>
        /// Builds an operation 1 work item from the current panel values and runs the password
        /// login on the thread pool, so the UI thread is not blocked by the server call.
        /// </summary>
        private void SubmitButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Ensure the password is transferred into the view-model
            // because the password box is not bindable for security reasons.
            GetViewModel().Password = PasswordInput.Password;

            // Ensure that toggled login panel controls are included.
            var email2faCode = EmailOtpBox.IsVisible ? EmailOtpBox.Text : null;
            // Hidden panels give null codes, and ExecuteLoginOperation adds an input only for
            // non-null codes. A visible but empty box sends an empty string.
            var totp2faCode = TotpBox.IsVisible ? TotpBox.Text : null;

            // Recheck the base urls for the selected environment.
            var baseUrl = EnvBaseUrlConvert.Invoke(GetViewModel().Environment);
            // The user client converter may be null because it is an optional constructor
            // argument, hence the null-conditional call. An empty result from either converter
            // falls back to the host defaults below.
            var userClientBaseUrl = UserClientBaseUrlConvert?.Invoke(GetViewModel().Environment);
            if (string.IsNullOrEmpty(baseUrl)) baseUrl = _baseUrlDefaultLocal;
            if (string.IsNullOrEmpty(userClientBaseUrl)) userClientBaseUrl = _userClientBaseUrlDefaultLocal;

            // Operation 1 selects the password branch of ExecuteLoginOperation. There, authToken,
            // which here carries the typed password, is sent as a HashedPassword input, and
            // endpoint and realm become the base URL and user client base URL.
            var arguments = new LoginWorkItem();
            arguments.SetOperation(1);
            arguments.authToken = GetViewModel().Password;
            arguments.emailOtpCode = email2faCode;
            arguments.totpCode = totp2faCode;
            arguments.environment = GetViewModel().Environment;
            arguments.isExternal = false;
            arguments.endpoint = baseUrl;
            arguments.realm = userClientBaseUrl;

            // ExecuteLoginOperation runs on a pool thread. It reports success through the view
            // model's AsyncOperation, which was created on the UI thread, so the window sees the
            // result there.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().ExecuteLoginOperation), arguments);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Offset the resultant window's y position upwards.
            this.Top -= 70;
        }

        // user clicked next button
        private void LoginButton_OnClick(object sender, RoutedEventArgs e)
        {
            // ValidateEmail parses the optional environment prefix and sets the selected URLs, so
            // it must run before those URLs are copied into ServiceContext. An invalid prefix
            // stops here with a message.
            if (!ValidateEmail(EmailBox.Text)) return;
            ServiceContext.BaseUrl = _baseUrlDefault;
            ServiceContext.UserClientBaseUrl = _userClientBaseUrlDefault;
            UserServiceClient client = ServiceContext.CreateClient();
            try
            {
                // This server call runs synchronously on the UI thread, so the dialog stays
                // unresponsive until the login options return or the call throws.
                ResponseLoginOptions options = client.GetLoginOptions(GetViewModel().Email);
                ExternalLoginButton.Content = options.Value.ExternalLoginButtonText;
                // An external-only account starts the external login at once. An account with both
                // external and password modes gets the external panel and also the password panel.
                // A password-only account gets just the password panel. Each OTP panel appears
                // only when its mode is listed.
                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.External))
                {
                    if (!options.Value.Modes.Contains(LoginOptionsLoginModeEnum.Password))
                    {
                        // Only external login is possible, start it right away.
                        ExternalLoginButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                        // Next stays disabled until the timer's first tick, 3000 ms later,
                        // re-enables it through ExternalLoginButton_OnClick_Resolver.
                        LoginButton.IsEnabled = false;
                        _Timer.Interval = 3000;
                        _Timer.Tick += delegate { ExternalLoginButton_OnClick_Resolver(sender, e, LoginButton); };
                        _Timer.Start();
                        return;
                    }
                    ExternalPanel.Visibility = Visibility.Visible;
                }
                LoginButton.Visibility = Visibility.Collapsed;
                PasswordPanel.Visibility = Visibility.Visible;
                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.EmailOnetimePassword)) EmailOtpPanel.Visibility = Visibility.Visible;
                if (options.Value.Modes.Contains(LoginOptionsLoginModeEnum.TimebasedOnetimePassword)) TotpPanel.Visibility = Visibility.Visible;
                PasswordInput.Focus();
                GetViewModel().Message = string.Empty;
            }
            catch (ServiceFaults.ServiceFaultException ex)
            {
                // Service and server faults show the server's own message text in the dialog.
                ErrorLog.Invoke(ex.Message, ex);
                GetViewModel().Message = ex.Message;
            }
            catch (ServiceFaults.ServerException ex)
            {
                ErrorLog.Invoke(ex.Message, ex);
                GetViewModel().Message = ex.Message;
            }
            catch (Exception ex)
            {
                // Any other exception shows this generic text instead of the exception message.
                string message = "An unknown development error has occurred, please try again and report the issue to support if the error continues.";
                ErrorLog.Invoke(message, ex);
                GetViewModel().Message = message;
            }
        }

        bool ValidateEmail(string text)
        {
            var plus = text.Split(new[] { '/' }, 2);
            if (plus.Length > 1)
            {
                text = plus[1];
                var tmpBase = EnvBaseUrlConvert.Invoke(plus[0]);
                var tmpUser = UserClientBaseUrlConvert.Invoke(plus[0]);
                if (string.IsNullOrEmpty(tmpBase) || string.IsNullOrEmpty(tmpUser))
                {
                    GetViewModel().Message = "The environment indicated by the a plus symbol was not a known environment.";
                    return false;
                }

                // The converters are called a second time here with the same prefix, so their
                // results should not change between calls.
                _baseUrlDefault = EnvBaseUrlConvert.Invoke(plus[0]);
                _userClientBaseUrlDefault = UserClientBaseUrlConvert.Invoke(plus[0]);
                GetViewModel().Environment = plus[0];
            }
            else
            {
                // Default our base urls.
                _baseUrlDefault = _baseUrlDefaultLocal;
                _userClientBaseUrlDefault = _userClientBaseUrlDefaultLocal;

                GetViewModel().Environment = string.Empty;
            }

            // Email is unique among environments, the email shall be used.
            GetViewModel().Email = text;
            // On success, Email holds the text without the prefix, and that is the value every
            // later server call uses.
            return true;
        }

        /// <summary>
        /// Any edit to the email hides every step panel and clears all messages, so the Next step
        /// must run again for the new address.
        /// </summary>
        private void EmailField_OnTextChanged(object sender, EventArgs e)
        {
            // Restore the login controls to their original state.
            LoginButton.Visibility = Visibility.Visible;
            EmailOtpPanel.Visibility = Visibility.Collapsed;
            ExternalPanel.Visibility = Visibility.Collapsed;
            TotpPanel.Visibility = Visibility.Collapsed;
            PasswordPanel.Visibility = Visibility.Collapsed;
            GetViewModel().ClearMessages();
        }

        private void ResendValidationLink_OnClick(object sender, RoutedEventArgs e)
        {
            InfoLog.Invoke(StringTable.Get(522390416));
            // Uses the Email set by the last successful ValidateEmail, not the text currently in
            // the box.
            AuthService.SendValidationEmail(GetViewModel().Email);
            MessageBox.Show(StringTable.Get(522390387) + GetViewModel().Email);
        }

        private void ResetPasswordLink_OnClick(object sender, RoutedEventArgs e)
        {
            InfoLog.Invoke(StringTable.Get(522390353));
            MessageBox.Show(StringTable.Get(522390321) + GetViewModel().Email);
            // The reset request is sent with an empty string as its first argument and the current
            // view-model email.
            AuthService.ResetPassword(string.Empty, GetViewModel().Email);
        }

        // Start the external login in the browser and poll for its result.
        private void ExternalLoginButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Disable the login button while this is executing.
            ExternalLoginButton.IsEnabled = false;

            // Reset any errors during login.
            GetViewModel().ClearMessages();

            // Collected here so that logging and display happen once, after whichever catch ran.
            string message = null;
            Exception thr = null;
            try
            {
                // Request to start a login session on the server.
                if (_externalSessionToken == string.Empty || !GetViewModel().Environment.Equals(GetViewModel().PollingEnvironment))
                {
                    // A new server session starts when none exists yet, or when the selected
                    // environment differs from the one being polled. Otherwise the cached session
                    // token and redirect are reused. The URLs must be set before CreateClient,
                    // because the client is built from ServiceContext.
                    ServiceContext.BaseUrl = _baseUrlDefault;
                    ServiceContext.UserClientBaseUrl = _userClientBaseUrlDefault;
                    ResponseExternalLoginRedirect response = ServiceContext.CreateClient().StartExternalLogin(GetViewModel().Email, string.Empty, ExternalLoginUtilLoginResponseTypeEnum.Poll);
                    _externalSessionToken = response.Value.TemporarySessionToken;
                    _externalLoginRedirect = response.Value.ExternalLoginRedirectUrl;
                }
                else if (_externalLoginRedirect.IndexOf(StringTable.Get(522390088)) != -1)
                {
                    // When the cached redirect contains the marker string, everything after a
                    // fixed offset past the marker is replaced with the current email, so a reused
                    // address carries the latest email.
                    _externalLoginRedirect = _externalLoginRedirect.Substring(0, _externalLoginRedirect.IndexOf(StringTable.Get(522390088)) + 11) + GetViewModel().Email;
                }
                // With a missing token or redirect, the browser is not opened and no polling
                // starts. Otherwise OpenExternalLogin receives !ExternalLoginButton.IsVisible as
                // its last argument, which is true in the external-only path where the panel stays
                // hidden. That flag later picks which message property shows errors.
                if (string.IsNullOrEmpty(_externalSessionToken) || string.IsNullOrEmpty(_externalLoginRedirect))
                {
                    GetViewModel().ExternalLoginMessage = "External login is temporarily unavailable because the server is not providing the login information it needs to proceed.";
                }
                else
                {
                    // Invoke the request.
                    GetViewModel().OpenExternalLogin(_externalLoginRedirect, _externalSessionToken, _baseUrlDefault, _userClientBaseUrlDefault, GetViewModel().Environment, !ExternalLoginButton.IsVisible);
                }
            }
            catch (ServiceFaults.ServiceFaultException ex)
            {
                message = StringTable.Get(522390030);
                thr = ex;
            }
            catch (ServiceFaults.ServerException ex)
            {
                message = StringTable.Get(522391029);
                thr = ex;
            }
            catch (Exception ex)
            {
                message = "An unknown development error has occurred, please try again and report the issue to support if the error continues.";
                thr = ex;
            }
            // When the external button is visible, errors go to its panel message. In the
            // external-only path, where it is hidden, they go to the main message.
            if (message != null)
            {
                ErrorLog.Invoke(message, thr);
                if (ExternalLoginButton.IsVisible)
                    GetViewModel().ExternalLoginMessage = message;
                else
                    GetViewModel().Message = message;
            }
            // Runs whatever the outcome, so the external button comes back enabled 3000 ms after
            // every click, including clicks that failed.
            _Timer.Interval = 3000;
            _Timer.Tick += delegate { ExternalLoginButton_OnClick_Resolver(sender, e, ExternalLoginButton); };
            _Timer.Start();
        }

        /// <summary>
        /// Re-enables whichever button the Tick handler captured, then stops the timer so the tick
        /// does not repeat.
        /// </summary>
        private void ExternalLoginButton_OnClick_Resolver(object sender, EventArgs e, Button Wbtn)
        {
            Button WbtnLocal = Wbtn;
            WbtnLocal.IsEnabled = true;
            _Timer.Stop();
        }

        /// <summary>
        /// Reset the stored user login for the given assembly.
        /// </summary>
        /// <param name="callerAssembly"></param>
        public static void SetAssemblyAndRaiseState(Assembly callerAssembly)
        {
            // The order matters. UpdateServicePassword reads the credential under the current key
            // before it is deleted, then the key may change, then the credential is deleted and
            // PollingState is raised. Any exception skips the remaining steps; for example, a
            // failed delete means PollingState is not raised.
            EnsureLogManager();
            try
            {
                UpdateServicePassword();
                // A null assembly keeps the previously recorded key instead of clearing it.
                _sLogDir = callerAssembly == null ? _sLogDir : callerAssembly.Location;
                // Resets stored credentials for the logging-in host instance.
                if (!string.IsNullOrEmpty(_sLogDir)) CredentialStore.DeleteCredential(_sLogDir); else CredentialStore.DeleteCredential(Assembly.GetCallingAssembly().Location);
                PollingState?.Invoke(null, true);
                InfoLog.Invoke("locally reset stored user login");
            }
            catch (Exception ex)
            {
                ErrorLog.Invoke("failed resetting the stored user login locally", ex);
            }
        }

        /// <summary>
        /// Sends the stored password, which is the saved access token, to the server through a
        /// client built from whatever ServiceContext URLs were set last. Nothing happens when no
        /// credential is stored, and errors are logged but not thrown to the caller.
        /// </summary>
        public static void UpdateServicePassword()
        {
            try
            {
                var credential = GetCredentials();
                if (credential != null)
                {
                    ServiceContext.CreateClient().UpdatePassword(credential.Password);
                    InfoLog.Invoke(StringTable.Get(522390859));
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Invoke(StringTable.Get(522390844), ex);
            }
        }

        /// <summary>
        /// Save the credentials, where the password is the authentication token.
        /// </summary>
        /// <param name="password"></param>
        /// <param name="email"></param>
        public static void StoreCredential(string password, string email)
        {
            // Saves the email as the user name and the token as the password, keyed by the
            // recorded assembly path. Failures are only logged, so a login still returns its
            // result even when it could not be remembered.
            try
            {
                var cred = new NetworkCredential(email, password);

                if (string.IsNullOrEmpty(_sLogDir))
                {
                    // Without a recorded key, this falls back to the location of the assembly that
                    // called this method.
                    CredentialStore.SaveCredential(Assembly.GetCallingAssembly().Location, cred);
                }
                else
                {
                    CredentialStore.SaveCredential(_sLogDir, cred);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Invoke("failed saving user credentials locally", ex);
            }
        }

        /// <summary>
        /// Get stored credentials.
        /// </summary>
        /// <returns></returns>
        private static NetworkCredential GetCredentials()
        {
            // Reads a Generic credential under the same key that StoreCredential uses. Exceptions
            // are logged and turned into null, which TryLogin treats the same as having nothing
            // stored.
            NetworkCredential credential = null;
            try
            {
                // Get credentials.
                if (string.IsNullOrEmpty(_sLogDir))
                {
                    credential = CredentialStore.GetCredential(Assembly.GetCallingAssembly().Location, CredentialStore.CredentialType.Generic);
                }
                else
                {
                    credential = CredentialStore.GetCredential(_sLogDir, CredentialStore.CredentialType.Generic);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Invoke("error getting locally stored user login", ex);
                credential = null;
            }
            return credential;
        }

        // The result handler.
        private void ResultHandlerFront(object sender, LoginResultEventArgs e)
        {
            // Forwards only the first result from this window. Later ones, such as a poll
            // finishing after a password login already succeeded, are dropped. A result that
            // arrives while the static event has no subscribers is not counted, so a later result
            // could still pass once a handler is added.
            if (_resultCount == 0 && LoginCompleted != null)
            {
                _resultCount++;
                LoginCompleted.Invoke(this, e);
            }
        }

        /// <summary>
        /// Carries the inputs for one ExecuteLoginOperation call across the thread-pool boundary.
        /// Operation 0 exchanges an external-login token, and operation 1 performs a password login
        /// with optional OTP codes.
        /// </summary>
        private sealed class LoginWorkItem
        {
            internal string authToken;
            internal string environment;
            internal bool isExternal;
            internal string emailOtpCode;
            internal string totpCode;
            internal string endpoint;
            internal string realm;
            private int operation;

            public int GetOperation()
            {
                return operation;
            }

            internal void SetOperation(int value)
            {
                operation = value;
            }
        }

        /// <summary>
        /// Bindable dialog state plus the login workers. The window creates it on the UI thread, so
        /// the AsyncOperation captured at construction posts back to that thread.
        /// </summary>
        public sealed class LoginViewModel : INotifyPropertyChanged
        {
            private string environment;
            /// <summary>
            /// Counts the PollExternalLogin workers currently running. OpenExternalLogin increments
            /// it, and each worker decrements it when its loop ends.
            /// </summary>
            private int isPollingForAuth;
            private string pollingEnvironment;
            private string email;
            private string password;
            private string message;
            private string resetPasswordMessage;
            private string resendValidationMessage;
            private string externalLoginMessage;
            /// <summary>
            /// AsyncOperationManager captures the SynchronizationContext current at construction.
            /// ExecuteLoginOperation posts its success through this operation, so LoginCompleted is
            /// raised on the thread that created the view model.
            /// </summary>
            private AsyncOperation _asyncOperation = AsyncOperationManager.CreateOperation(null);

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Private, so only SubscribeLoginCompleted and UnsubscribeLoginCompleted can change
            /// it, and only ExecuteLoginOperation raises it.
            /// </summary>
            private event EventHandler<LoginResultEventArgs> LoginCompleted;

            public string Email
            {
                get { return email; }
                set
                {
                    // Each setter returns early on an equal value, so PropertyChanged fires only
                    // for real changes.
                    if (email == value) return;
                    email = value;
                    OnPropertyChanged(StringTable.Get(522393168));
                }
            }

            public string Password
            {
                get { return password; }
                set
                {
                    if (password == value) return;
                    password = value;
                    OnPropertyChanged(StringTable.Get(522393124));
                }
            }

            public string Environment
            {
                get { return environment; }
                set
                {
                    if (environment == value) return;
                    environment = value;
                    OnPropertyChanged(StringTable.Get(522393141));
                }
            }

            public string PollingEnvironment
            {
                get { return pollingEnvironment; }
                set
                {
                    if (pollingEnvironment == value) return;
                    pollingEnvironment = value;
                    OnPropertyChanged(StringTable.Get(522393091));
                }
            }

            public int IsPollingForAuth
            {
                get { return isPollingForAuth; }
                set
                {
                    if (isPollingForAuth == value) return;
                    isPollingForAuth = value;
                    OnPropertyChanged(StringTable.Get(522393114));
                }
            }

            public string Message
            {
                get { return message; }
                set
                {
                    if (message == value) return;
                    message = value;
                    OnPropertyChanged(StringTable.Get(522407660));
                }
            }

            public string ResetPasswordMessage
            {
                get { return resetPasswordMessage; }
                set
                {
                    if (resetPasswordMessage == value) return;
                    resetPasswordMessage = value;
                    OnPropertyChanged(StringTable.Get(522390003));
                }
            }

            public string ResendValidationMessage
            {
                get { return resendValidationMessage; }
                set
                {
                    if (resendValidationMessage == value) return;
                    resendValidationMessage = value;
                    OnPropertyChanged(StringTable.Get(522389960));
                }
            }

            public string ExternalLoginMessage
            {
                get { return externalLoginMessage; }
                set
                {
                    if (externalLoginMessage == value) return;
                    externalLoginMessage = value;
                    OnPropertyChanged(StringTable.Get(522389930));
                }
            }

            /// <summary>
            /// Sets all four message properties to empty, and each one raises a notification only
            /// if it held something else.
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

            public void SubscribeLoginCompleted(EventHandler<LoginResultEventArgs> handler)
            {
                LoginCompleted += handler;
            }

            public void UnsubscribeLoginCompleted(EventHandler<LoginResultEventArgs> handler)
            {
                LoginCompleted -= handler;
            }

            /// <summary>
            /// Opens the redirect in the default browser only if it parses as an absolute http or
            /// https address. A failed check or a failed Process.Start shows an error and starts no
            /// polling. The isExternal flag chooses between Message and ExternalLoginMessage for
            /// that error.
            /// </summary>
            public void OpenExternalLogin(string redirectUrl, string sessionToken, string endpoint, string realm, string environment, bool isExternal)
            {
                LoginWindow.InfoLog.Invoke(StringTable.Get(522389903));
                try
                {
                    // Only web addresses are opened in the browser.
                    Uri redirectUri;
                    if (!Uri.TryCreate(redirectUrl, UriKind.Absolute, out redirectUri) || (redirectUri.Scheme != Uri.UriSchemeHttps && redirectUri.Scheme != Uri.UriSchemeHttp))
                    {
                        throw new ArgumentException("The external login address is not a web address.", "redirectUrl");
                    }
                    Process.Start(redirectUrl);
                }
                catch (Exception ex)
                {
                    string errorMessage = StringTable.Get(522389858);
                    LoginWindow.ErrorLog.Invoke(errorMessage, ex);
                    if (isExternal) Message = errorMessage; else ExternalLoginMessage = errorMessage;
                    return;
                }
                // Because && binds tighter, this reads as count == 0 || (count <= 1 && environment
                // differs). With no poller running, one starts. With one running, a second starts
                // only for a different environment. With two or more, none starts. For example, if
                // "dev" is being polled and the user switches to "prod", a second poller begins,
                // and the "dev" one exits on its next failure because PollingEnvironment is now
                // "prod".
                if (IsPollingForAuth == 0 || IsPollingForAuth <= 1 && !environment.Equals(PollingEnvironment))
                {
                    PollingEnvironment = environment;
                    // Cleared before the worker is queued so that it does not exit on its first
                    // failed attempt. Closing the window sets the flag back to true.
                    _fAsyncNotBusy = false;
                    IsPollingForAuth++;
                    ThreadPool.QueueUserWorkItem(state => PollExternalLogin(endpoint, realm, sessionToken, environment, isExternal));
                }
            }

            /// <summary>
            /// Makes up to 10 attempts. Each attempt that throws counts as not ready yet, and the
            /// loop itself does not wait between attempts. On the first successful call, it builds
            /// an operation 0 work item from the returned token and runs ExecuteLoginOperation on
            /// this same pool thread.
            /// </summary>
            private void PollExternalLogin(string endpoint, string realm, string sessionToken, string pollEnvironment, bool isExternal)
            {
                int attempts = 10;
                bool done = false;
                ServiceContext.BaseUrl = endpoint;
                ServiceContext.UserClientBaseUrl = realm;
                UserServiceClient client = ServiceContext.CreateClient();
                while (!done && attempts > 0)
                {
                    attempts--;
                    // Logs the attempts remaining after this one, for example 9 on the first pass
                    // and 0 on the last.
                    LoginWindow.InfoLog.Invoke(string.Format(StringTable.Get(522393251), attempts));
                    try
                    {
                        ResponseAuth response = client.GetExternalLoginResult(sessionToken);
                        done = true;
                        var workItem = new LoginWorkItem();
                        workItem.SetOperation(0);
                        workItem.endpoint = endpoint;
                        workItem.authToken = response.Auth;
                        workItem.environment = pollEnvironment;
                        workItem.isExternal = isExternal;
                        workItem.realm = realm;
                        ExecuteLoginOperation(workItem);
                    }
                    catch (Exception ex)
                    {
                        // Stop polling when the dialog closed or another environment is polled.
                        if (_fAsyncNotBusy)
                        {
                            // The window closed, so stop without showing an error.
                            break;
                        }
                        if (!pollEnvironment.Equals(PollingEnvironment))
                        {
                            // A newer poll for another environment took over, so this one quietly
                            // ends.
                            break;
                        }
                        // Failures before the last attempt are silent. For example, after ten
                        // failures attempts has gone from 9 down to 0, and only then does the
                        // message below appear and the loop end.
                        if (attempts > 0)
                        {
                            continue;
                        }
                        ClearMessages();
                        string errorMessage = StringTable.Get(522393190);
                        LoginWindow.ErrorLog.Invoke(errorMessage, ex);
                        if (isExternal) Message = errorMessage; else ExternalLoginMessage = errorMessage;
                    }
                }
                // Decremented after both success and failure, so OpenExternalLogin can start a new
                // poller later.
                IsPollingForAuth = IsPollingForAuth - 1;
            }

            /// <summary>
            /// Takes an object so that it matches WaitCallback for ThreadPool.QueueUserWorkItem.
            /// Any other state type throws ArgumentException. The work item's fields are copied
            /// into locals first, and success posts the new access token to the captured UI
            /// context.
            /// </summary>
            public void ExecuteLoginOperation(object state)
            {
                var workItem = state as LoginWorkItem;
                if (workItem == null)
                {
                    throw new ArgumentException(string.Format(StringTable.Get(522389827), typeof(LoginWorkItem), state?.GetType()));
                }
                int operation = workItem.GetOperation();
                string endpoint = workItem.endpoint;
                string authToken = workItem.authToken;
                string resultEnvironment = workItem.environment;
                bool isExternal = workItem.isExternal;
                string realm = workItem.realm;
                string accessToken = null;
                try
                {
                    if (operation == 0)
                    {
                        LoginWindow.InfoLog.Invoke(StringTable.Get(522389811));
                        ServiceContext.BaseUrl = endpoint;
                        ServiceContext.UserClientBaseUrl = realm;
                        // Operation 0 trades the token returned by the external-login poll for an
                        // access token.
                        ResponseLoginAuthentication response = ServiceContext.CreateClient().AuthenticateWithToken(authToken);
                        accessToken = response.Auth;
                    }
                    else if (operation == 1)
                    {
                        LoginWindow.InfoLog.Invoke(StringTable.Get(522389737));
                        // The password is always the first input. OTP inputs follow only for
                        // non-null codes, and Login uses the view-model Email as the account.
                        var inputs = new List<UserAuthenticationInput>
                        {
                            new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.HashedPassword, Code = authToken }
                        };
                        if (workItem.emailOtpCode != null)
                        {
                            LoginWindow.InfoLog.Invoke(StringTable.Get(522389679));
                            inputs.Add(new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.EmailOnetimePassword, Code = workItem.emailOtpCode });
                        }
                        if (workItem.totpCode != null)
                        {
                            LoginWindow.InfoLog.Invoke(StringTable.Get(522389633));
                            inputs.Add(new UserAuthenticationInput { CodeType = UserAuthenticationInputTypeEnum.TimebasedOneTimePassword, Code = workItem.totpCode });
                        }
                        ServiceContext.BaseUrl = endpoint;
                        ServiceContext.UserClientBaseUrl = realm;
                        accessToken = AuthService.Login(Email, inputs).AccessToken;
                    }
                    // The Post is queued to the captured context, so the window's handlers,
                    // including ResultHandlerFront and the close in ShowLoginDialog, run on the UI
                    // thread.
                    _asyncOperation.Post(x => LoginCompleted.Invoke(this, new LoginResultEventArgs(accessToken, resultEnvironment)), null);
                }
                catch (AuthService.AccountErrorException ex)
                {
                    // Each failure clears the earlier messages first and then sets only the ones
                    // for this case. The validation and reset cases also fill the matching extra
                    // message property.
                    ClearMessages();
                    Message = "An unknown development error has occurred, please try again and report the issue to support if the error continues.";
                    LoginWindow.ErrorLog.Invoke(Message, ex);
                }
                catch (AuthService.ValidationRequiredException ex)
                {
                    ClearMessages();
                    Message = StringTable.Get(522389626);
                    ResendValidationMessage = StringTable.Get(522389599);
                    LoginWindow.ErrorLog.Invoke(Message, ex);
                }
                catch (AuthService.PasswordResetRequiredException ex)
                {
                    ClearMessages();
                    Message = StringTable.Get(522389552);
                    ResetPasswordMessage = StringTable.Get(522390500);
                    LoginWindow.ErrorLog.Invoke(Message, ex);
                }
                catch (ServiceFaults.LoginFailedException ex)
                {
                    ClearMessages();
                    string errorMessage = ex.Message;
                    // The server's own text is kept only when its error code equals one specific
                    // code from the string table. Every other code shows the generic failure text.
                    if (ex.ErrorCode != StringTable.Get(522390527)) errorMessage = StringTable.Get(522390468);
                    LoginWindow.ErrorLog.Invoke(errorMessage, ex);
                    // Password logins, and external logins started with the external button
                    // hidden, report in Message. Others use ExternalLoginMessage, which matches
                    // where ExternalLoginButton_OnClick puts its own errors.
                    if (operation == 1 || isExternal) Message = errorMessage; else ExternalLoginMessage = errorMessage;
                }
                catch (Exception ex)
                {
                    // Any other exception shows the same generic failure text as the
                    // LoginFailedException case and is logged with its details.
                    string errorMessage = StringTable.Get(522390468);
                    LoginWindow.ErrorLog.Invoke(errorMessage, ex);
                    ClearMessages();
                    if (operation == 1 || isExternal) Message = errorMessage; else ExternalLoginMessage = errorMessage;
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using System.ComponentModel;
using System.Net;
using NordeBex.ClientLib.UserService;

namespace App {
  public sealed partial class LoginWindow : System.Windows.Window {
    private static bool pollFlag = true;
    private Func<string, string> projectidFunction;
    private Func<string, string> urlIdVarFunction;
    private string projectidReadOnly = string.Empty;
    private string projectidVar = string.Empty;
    private string urlIdReadOnly = string.Empty;
    private string urlIdVar = string.Empty;
    private string externalRedirectUrl = string.Empty;
    private string DummyPollingParameter = string.Empty;
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

    public LoginWindow(string projectid, Func<string, string> GetEnvironmentUrl, IntPtr owner, string urlid = null, Func<string, string> GetEnvironmentUrlId = null) : base() {
      InitializeComponent();
      WindowInteropHelper wih = new WindowInteropHelper(this);
      wih.Owner = owner;
      this.projectidFunction = GetEnvironmentUrl;
      this.projectidReadOnly = projectid;
      this.projectidVar = projectid;
      this.urlIdVarFunction = GetEnvironmentUrlId;
      this.urlIdReadOnly = urlid;
      this.urlIdVar = urlid;

      if (!DesignerProperties.GetIsInDesignMode(this)) {
        var instance = new LoginViewModel();
        SetViewModel(instance);
        GetViewModel().AddLoginCompletedHandler(new EventHandler<MessageEventArgs>(IFrame_Loaded));
      }

      this.emailTextBox.Focus();
    }

    private int signIn = 0;
    private void IFrame_Loaded(object sender, MessageEventArgs e) {
      if (this.signIn == 0) {
        if (LoginCompleted != null) {
          this.signIn += 1;
          LoginCompleted(this, e);
        }
      }
    }
    private static event EventHandler<MessageEventArgs> LoginCompleted;
    private static event EventHandler<bool> AuthStateChanged;
    public static Action<string, Exception> ErrorLogger;
    public static Action<string> StatusLogger;
    private static string _location;

    public static void AddLoginCompletedHandler(EventHandler<MessageEventArgs> handler) {
      LoginCompleted += handler;
    }
    public static void RemoveLoginCompletedHandler(EventHandler<MessageEventArgs> handler) {
      LoginCompleted -= handler;
    }
    public static void AddAuthStateChangedHandler(EventHandler<bool> handler) {
      AuthStateChanged += handler;
    }
    public static void RemoveAuthStateChangedHandler(EventHandler<bool> handler) {
      AuthStateChanged -= handler;
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
      pollFlag = true;
    }

    public delegate void VoidCallback();
    private void createnewaccount(object sender, RoutedEventArgs e) {
      StatusLogger("Creating new account");
      AuthFacade.SendRemoteRequest(GetViewModel().Email);
      MessageBox.Show("A validation email has been sent to " + GetViewModel().Email);
    }
    private void reset(object sender, RoutedEventArgs e) {
      StatusLogger("Resetting password");
      MessageBox.Show("A reset password email has been sent to " + GetViewModel().Email);
      AuthFacade.SendKeyedRequest(string.Empty, GetViewModel().Email);
    }

    public static MessageEventArgs ShowLogin(string projectid, Func<string, string> GetEnvironmentUrl, IntPtr owner, string urlid, Func<string, string> GetEnvironmentUrlId, System.Reflection.Assembly location) {
      if (ErrorLogger == null) {
        ErrorLogger = (message, ex) => { };
      }
      if (StatusLogger == null) {
        StatusLogger = (message) => { };
      }
      IntPtr _owner = (owner == IntPtr.Zero) ? System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle : owner;
      if (location != null) {
        _location = location.Location;
      } else {
        _location = System.Reflection.Assembly.GetCallingAssembly().Location;
      }
      MessageEventArgs result = null;
      AuxFactory.DefaultKey = urlid;
      AuxFactory.DefaultTitle = projectid;
      EventHandler<MessageEventArgs> signature = new EventHandler<MessageEventArgs>((object dam, MessageEventArgs earg) => {
        Window hwin = dam as Window;
        if (string.IsNullOrEmpty(earg.GetMessage())) {
          earg.SetMessage(null);
        }

        SaveNetworkCredential(earg.GetName(), earg.GetMessage());
        result = earg;
        hwin?.Dispatcher.Invoke(new Action(delegate () { hwin?.Close(); }));
      });
      AddLoginCompletedHandler(signature);
      if (!IdLogin(projectid, GetEnvironmentUrl, urlid, GetEnvironmentUrlId)) {
        StatusLogger("Need to log in");
        LoginWindow signInButton = new LoginWindow(projectid, GetEnvironmentUrl, _owner, urlid, GetEnvironmentUrlId);
        signInButton.ShowDialog();
      }
      RemoveLoginCompletedHandler(signature);

      return result;
    }
    private static bool IdLogin(string projectid, Func<string, string> GetEnvironmentUrl, string urlid, Func<string, string> GetEnvironmentUrlId) {
      StatusLogger("Checking cred. mgr.");
      System.Net.NetworkCredential creds = GetCred();
      if (creds == null) {
        StatusLogger("Creds are null");
        return false;
      }
      string email = creds.UserName;
      string url = GetEnvironmentUrl(email);
      string idUrl = GetEnvironmentUrlId(email);
      if (string.IsNullOrEmpty(url)) {
        url = projectid;
      }
      if (string.IsNullOrEmpty(idUrl)) {
        idUrl = urlid;
      }

      return IdLogin(creds.Password, email, url, idUrl);
    }
    public LoginViewModel GetViewModel() {
      return (LoginViewModel)this.DataContext;
    }
    public void SetViewModel(LoginViewModel vm) {
      this.DataContext = vm;
    }
    private void button_Click(object sender, RoutedEventArgs e) {
      GetViewModel().Password = this.passwordBox.Password;
      string totp;
      string otp;
      otp = this.emailOtpTextBox.IsVisible ? this.emailOtpTextBox.Text : null;
      totp = this.totpTextBox.IsVisible ? this.totpTextBox.Text : null;
      string _projectidVar = projectidFunction(GetViewModel().Environment);
      string _urlIdVar = urlIdVarFunction(GetViewModel().Environment);

      if (string.IsNullOrEmpty(_projectidVar)) {
        _projectidVar = projectidReadOnly;
      }
      if (string.IsNullOrEmpty(_urlIdVar)) {
        _urlIdVar = urlIdReadOnly;
      }

      LoginRequest request = new LoginRequest {
        password = GetViewModel().Password,
        emailOtp = otp,
        totpCode = totp,
        environment = GetViewModel().Environment,
        rememberLogin = false,
        tenant = _projectidVar,
        fallbackTenant = _urlIdVar
      };
      request.SetStep(1);
      System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetViewModel().RunLoginRequest), request);
    }

    protected override void OnContentRendered(EventArgs e) {
      base.OnContentRendered(e);
      this.Top -= 70;
    }

    private void Email_submit(object sender, RoutedEventArgs e) {
      var instanceVm = this.GetViewModel();
      if (!InstanceEnvironment(emailTextBox.Text)) {
        // Can't find environment - rejects submission.  Issue already reported for instanceVm
        return;
      }

      AuxFactory.DefaultTitle = projectidVar;
      AuxFactory.DefaultKey = urlIdVar;

      try {
        NordeBex.ClientLib.UserService.ResponseLoginOptions options = AuxFactory.CreateAux().GetLoginOptions(instanceVm.Email);
        this.externalLoginButton.Content = options.Value.ExternalLoginButtonText;

        if (
            options.Value.Modes.Contains(NordeBex.ClientLib.UserService.LoginOptionsLoginModeEnum.External)
            && !options.Value.Modes.Contains(NordeBex.ClientLib.UserService.LoginOptionsLoginModeEnum.Password)
        ) {
          this.externalLoginButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
          this.loginButton.IsEnabled = false;
          timer.Interval = 3000;
          timer.Tick += (s, args) => EmailButtonEnabled(sender, e, this.loginButton);
          timer.Start();
        } else {
          if (options.Value.Modes.Contains(NordeBex.ClientLib.UserService.LoginOptionsLoginModeEnum.External)) {
            this.externalLoginPanel.Visibility = Visibility.Visible;
          }

          this.loginButton.Visibility = Visibility.Collapsed;
          this.passwordPanel.Visibility = Visibility.Visible;

          if (options.Value.Modes.Contains(NordeBex.ClientLib.UserService.LoginOptionsLoginModeEnum.EmailOnetimePassword)) {
            this.emailOtpPanel.Visibility = Visibility.Visible;
          }

          if (options.Value.Modes.Contains(NordeBex.ClientLib.UserService.LoginOptionsLoginModeEnum.TimebasedOnetimePassword)) {
            this.totpPanel.Visibility = Visibility.Visible;
          }

          this.passwordBox.Focus();
          this.GetViewModel().Message = string.Empty;
        }
      } catch (RemoteXmlClient.ClientException exc) {
        ErrorLogger(exc.Message, exc);
        this.GetViewModel().Message = exc.Message;
      } catch (RemoteXmlClient.OperationCanceled exc) {
        ErrorLogger(exc.Message, exc);
        this.GetViewModel().Message = exc.Message;
      } catch (Exception exc) {
        string emessage = "An error occurred contacting the web service.";
        ErrorLogger(emessage, exc);
        this.GetViewModel().Message = emessage;
      }
    }
    private bool InstanceEnvironment(string email) {
      string[] parts = email.Split(new char[] { '/' }, 2);
      if (parts.Length > 1) {
        email = parts[1];
        string _projectidVar = projectidFunction(parts[0]);
        string _urlIdVar = urlIdVarFunction(parts[0]);

        if (string.IsNullOrEmpty(_projectidVar) || string.IsNullOrEmpty(_urlIdVar)) {
          this.GetViewModel().Message = "Environment is not found";
          return false;
        } else {
          projectidVar = projectidFunction(parts[0]);
          urlIdVar = urlIdVarFunction(parts[0]);
          this.GetViewModel().Environment = parts[0];
        }
      } else {
        projectidVar = projectidReadOnly;
        urlIdVar = urlIdReadOnly;
        this.GetViewModel().Environment = string.Empty;
      }

      this.GetViewModel().Email = email;
      return true;
    }
    private void emailInput_TextChanged(object sender, TextChangedEventArgs e) {
      this.loginButton.Visibility = Visibility.Visible;
      this.externalLoginPanel.Visibility = Visibility.Collapsed;
      this.passwordPanel.Visibility = Visibility.Collapsed;
      this.emailOtpPanel.Visibility = Visibility.Collapsed;
      this.totpPanel.Visibility = Visibility.Collapsed;
      this.GetViewModel().ClearMessages();
    }

    private void login_Click(object sender, RoutedEventArgs e) {
      this.externalLoginButton.IsEnabled = false;
      this.GetViewModel().ClearMessages();
      string message = null;
      Exception exc = null;
      try {

        if (DummyPollingParameter == string.Empty || !this.GetViewModel().Environment.Equals(this.GetViewModel().PollingEnvironment)) {
          AuxFactory.DefaultTitle = projectidVar;
          AuxFactory.DefaultKey = urlIdVar;

          NordeBex.ClientLib.UserService.ResponseExternalLoginRedirect redirect = AuxFactory.CreateAux().GetExternalLoginRedirect(this.GetViewModel().Email, string.Empty, NordeBex.ClientLib.UserService.ExternalLoginUtilLoginResponseTypeEnum.Poll);
          DummyPollingParameter = redirect.Value.TemporarySessionToken;
          externalRedirectUrl = redirect.Value.ExternalLoginRedirectUrl;
        }
        else if(externalRedirectUrl.IndexOf("username")!=-1) {
          externalRedirectUrl=externalRedirectUrl.Substring(0,externalRedirectUrl.IndexOf("username")+11)+this.GetViewModel().Email;
        }

        if (string.IsNullOrEmpty(DummyPollingParameter) || string.IsNullOrEmpty(externalRedirectUrl)) {
          this.GetViewModel().ExternalLoginMessage = "No Authentication Polling Information Available.  Unable to Login";
        } else {
          this.GetViewModel().OpenExternalLogin(externalRedirectUrl, DummyPollingParameter, projectidVar, urlIdVar, this.GetViewModel().Environment, !externalLoginButton.IsVisible);
        }
      }
      catch (RemoteXmlClient.ClientException exce) {
        message = "There was an unexpected response from server.";
        exc = exce;
      }
      catch (RemoteXmlClient.OperationCanceled exce) {
        message = "An error occurred contacting the web service.";
        exc = exce;
      }
      catch(Exception exce) {
        message = "An error occurred contacting the web service.";
        exc = exce;
      }
      if (message != null) {
        ErrorLogger(message, exc);
        if(externalLoginButton.IsVisible) {
          this.GetViewModel().ExternalLoginMessage = message;
        } else {
          this.GetViewModel().Message = message;
        }
      }
      timer.Interval = 3000;
      timer.Tick += (s, args) => EmailButtonEnabled(sender, e, this.externalLoginButton);
      timer.Start();
    }

    private static bool IdLogin(string password, string email, string projectIdVariable, string urlIdVariable) {
      try {
        AuxFactory.DefaultTitle = projectIdVariable;
        AuxFactory.DefaultKey = urlIdVariable;
        UserIdentity identity = new UserIdentity();
        identity.ValueType = UserIdentityTypeEnum.Bearer;
        identity.Value = password;

        string accessToken = AuthFacade.LoginWithIdentity(identity).AccessToken;


        LoginCompleted(null, new MessageEventArgs(accessToken, email, string.Empty));
        StatusLogger("Activating login event");
        return true;
      } catch (Exception exc) {
        ErrorLogger("An error occurred contacting the web service.", exc);
        return false;
      }
    }

    private void EmailButtonEnabled(object sender, EventArgs e, Button pnlbtn) {
      Button emailButtonTemp = pnlbtn;
      emailButtonTemp.IsEnabled = true;
      this.timer.Stop();
    }

    public static void PersistLoginLocation(System.Reflection.Assembly location) {
      if (ErrorLogger == null) {
        ErrorLogger = (message, ex) => { };
      }
      if (StatusLogger == null) {
        StatusLogger = (message) => { };
      }
      try {
        SyncPasswordToServer();
        _location = (location == null) ? _location : location.Location;
        if (string.IsNullOrEmpty(_location)) {
          NativeCredentials.TryDeleteCredential(System.Reflection.Assembly.GetCallingAssembly().Location);
        } else {
          NativeCredentials.TryDeleteCredential(_location);
        }
        AuthStateChanged?.Invoke(null, true);
        StatusLogger("Calling pass cred");
      } catch (Exception e) {
        ErrorLogger("Unable to get credential.", e);
        return;
      }
    }

    public static void SyncPasswordToServer() {
      NetworkCredential creds = null;
      try {
        creds = GetCred();
        if (creds != null) {
          AuxFactory.CreateAux().SyncPassword(creds.Password);
          StatusLogger("Pass cred complete");
        }
      } catch (Exception e) {
        ErrorLogger("Unable to pass credential.", e);
        return;
      }
    }

    public static void SaveNetworkCredential(string cred, string username) {
      NetworkCredential creds = null;
      try {
        creds = new NetworkCredential(username, cred);
        if (string.IsNullOrEmpty(_location)) {
          NativeCredentials.TryStoreCredential(System.Reflection.Assembly.GetCallingAssembly().Location, creds);
        } else {
          NativeCredentials.TryStoreCredential(_location, creds);
        }
      } catch (Exception e) {
        ErrorLogger("Unable to set credential.", e);
        return;
      }
    }
    private static NetworkCredential GetCred() {
      NetworkCredential creds = null;
      try {
        if (string.IsNullOrEmpty(_location)) {
          creds = NativeCredentials.ReadCredential(System.Reflection.Assembly.GetCallingAssembly().Location, NativeCredentials.CredentialType.Generic);
        } else {
          creds = NativeCredentials.ReadCredential(_location, NativeCredentials.CredentialType.Generic);
        }
      } catch (Exception e) {
        ErrorLogger("Unable to get credential.", e);
        creds = null;
      }
      return creds;
    }

    public sealed class LoginViewModel : INotifyPropertyChanged {
      private string _email;
      private string _password;
      private string _environment;
      private string _pollingEnvironment;
      private int _isPollingForAuth = 0;
      private string _materialMessage;
      private string _resetPasswordMessage;
      private string _resendValidationMessage;
      private string _externalLoginMessage;
      private readonly AsyncOperation _operation = AsyncOperationManager.CreateOperation(null);
      private PropertyChangedEventHandler _PropertyChanged;
      public string Email {
        get { return _email; }
        set {
          if (_email == value)
            return;
          _email = value;
          OnPropertyChanged("Email");
        }
      }
      public string Password {
        get { return _password; }
        set {
          if (_password == value)
            return;
          _password = value;
          OnPropertyChanged("Password");
        }
      }
      public string Environment {
        get { return _environment; }
        set {
          if (_environment == value)
            return;
          _environment = value;
          OnPropertyChanged("Environment");
        }
      }
      public string PollingEnvironment {
        get { return _pollingEnvironment; }
        set {
          if (_pollingEnvironment == value)
            return;
          _pollingEnvironment = value;
          OnPropertyChanged("PollingEnvironment");
        }
      }
      public int IsPollingForAuth {
        get { return _isPollingForAuth; }
        set {
          if (_isPollingForAuth == value)
            return;
          _isPollingForAuth = value;
          OnPropertyChanged("IsPollingForAuth");
        }
      }
      public string Message {
        get { return _materialMessage; }
        set {
          if (_materialMessage == value)
            return;
          _materialMessage = value;
          OnPropertyChanged("Message");
        }
      }
      public string ResetPasswordMessage {
        get { return _resetPasswordMessage; }
        set {
          if (_resetPasswordMessage == value)
            return;
          _resetPasswordMessage = value;
          OnPropertyChanged("ResetPasswordMessage");
        }
      }
      public string ResendValidationMessage {
        get { return _resendValidationMessage; }
        set {
          if (_resendValidationMessage == value)
            return;
          _resendValidationMessage = value;
          OnPropertyChanged("ResendValidationMessage");
        }
      }

      public string ExternalLoginMessage {
        get { return _externalLoginMessage; }
        set {
          if (_externalLoginMessage == value)
            return;
          _externalLoginMessage = value;
          OnPropertyChanged("ExternalLoginMessage");
        }
      }
      public void ClearMessages() {
        this.ResendValidationMessage = string.Empty;
        this.ResetPasswordMessage = string.Empty;
        this.Message = string.Empty;
        this.ExternalLoginMessage = string.Empty;
      }
      private void OnPropertyChanged(string propertyName) {
        if (_PropertyChanged != null)
          _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
      public event PropertyChangedEventHandler PropertyChanged { add { _PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(_PropertyChanged, value); } remove { _PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(_PropertyChanged, value); } }
      private event EventHandler<MessageEventArgs> Completed;
      public void AddLoginCompletedHandler(EventHandler<MessageEventArgs> signature) {
        Completed += signature;
      }
      public void RemoveLoginCompletedHandler(EventHandler<MessageEventArgs> signature) {
        Completed -= signature;
      }
      public void OpenExternalLogin(string link, string tempSessionId, String projectIdVariable, String urlIdVariable, string environment, bool isPolling) {
        Process browser = new Process();
        LoginWindow.StatusLogger("Preparing for obtaining redirect");
        try {
            browser.StartInfo = new ProcessStartInfo { FileName = link, UseShellExecute = true };
            browser.Start();
        } catch (Exception e) {
          string message = "Login failed.";
          LoginWindow.ErrorLogger(message, e);
          if (isPolling) {
            this.Message = message;
          }
          else {
            this.ExternalLoginMessage = message;
          }

          return;
        }

        if (this.IsPollingForAuth==0 || (this.IsPollingForAuth <= 1 && !environment.Equals(this.PollingEnvironment))) {
          this.PollingEnvironment = environment;
          pollFlag = false;
          this.IsPollingForAuth++;
          System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(state =>
            PollUntilAuthenticated(tempSessionId, projectIdVariable, urlIdVariable, environment, isPolling)));
        }
      }
      public void RunLoginRequest(object token) {
        LoginRequest data = token as LoginRequest;
        if (data == null) {
          throw new ArgumentException(string.Format("Expected argument to be of type \"{0}\", was \"{1}\".", typeof(LoginRequest), token?.GetType()));
        }
        int sequence = data.GetStep();
        string environment = data.environment;
        string password = data.password;
        bool isCurrentlyPolling = data.rememberLogin;


        string accessToken;
        string pollUrl = data.tenant;
        string pollId = data.fallbackTenant;
        try {
          accessToken = null;
          if (sequence == 0) {
            LoginWindow.StatusLogger("Using hashed password");
            AuxFactory.DefaultTitle = pollUrl;
            AuxFactory.DefaultKey = pollId;
            ResponseLoginAuthentication auth = AuxFactory.CreateAux().LoginAuthentication(password);
            accessToken = auth.Auth;
          }
          else if (sequence == 1) {
            LoginWindow.StatusLogger("Post secondary");
            List<UserAuthenticationInput> inputs = new List<UserAuthenticationInput>() {
                    new UserAuthenticationInput {
                        CodeType = UserAuthenticationInputTypeEnum.HashedPassword,
                        Code = password
                    },
                };
            if (data.emailOtp != null) {
              LoginWindow.StatusLogger("Adding secondary email");
              inputs.Add(new UserAuthenticationInput {
                CodeType = UserAuthenticationInputTypeEnum.EmailOnetimePassword,
                Code = data.emailOtp
              });
            }
            if (data.totpCode != null) {
              LoginWindow.StatusLogger("Adding secondary TOTP");

              inputs.Add(new UserAuthenticationInput {
                CodeType = UserAuthenticationInputTypeEnum.TimebasedOneTimePassword,
                Code = data.totpCode
              });
            }
            AuxFactory.DefaultTitle = pollUrl;
            AuxFactory.DefaultKey = pollId;
            accessToken = AuthFacade.LoginWithInputs(Email, inputs).AccessToken;
          }
          _operation.Post(delegate (object state) {
            Completed(this, new MessageEventArgs(accessToken, environment, Email));
          }, null);
        } catch (AuthFacade.CredentialException exc) {
          this.ClearMessages();
          this.Message = "An error occurred contacting the web service.";
          LoginWindow.ErrorLogger(this.Message, exc);
        } catch (AuthFacade.LockoutException exc) {
          this.ClearMessages();
          this.Message = "Invalid email or password.";
          ResendValidationMessage = "To Resend Validation or Reset the Password, Submit the Email Address the Above and Wait";
          LoginWindow.ErrorLogger(this.Message, exc);
        } catch (AuthFacade.SessionException exc) {
          this.ClearMessages();
          this.Message = "Password has expired.";
          ResetPasswordMessage = "To Reset Password, Submit the Email Address and Wait";
          LoginWindow.ErrorLogger(this.Message, exc);
        } catch (RemoteXmlClient.ValidationException2 exc) {
          this.ClearMessages();
          string message = exc.Message;

          if (exc.ErrorType != "PasswordAuthenticationNotSupported") {
            message = "Authentication Failed.";
          }

          LoginWindow.ErrorLogger(message, exc);
          if (sequence == 1 || isCurrentlyPolling) {
            this.Message = message;
          } else {
            this.ExternalLoginMessage = message;
          }

        } catch (Exception exc) {
          string message = "Authentication Failed.";
          LoginWindow.ErrorLogger(message, exc);
          this.ClearMessages();
          if (sequence == 1 || isCurrentlyPolling) {
            this.Message = message;
          } else {
            this.ExternalLoginMessage = message;
          }
        }
      }

      private void PollUntilAuthenticated(string tempSessionId, string projectIdVariable, string urlIdVariable, string environment, bool isCurrentlyPolling) {
        int count = 10;
        bool isValidCredentials = false;
        AuxFactory.DefaultTitle = projectIdVariable;
        AuxFactory.DefaultKey = urlIdVariable;
        AuxItem instance = AuxFactory.CreateAux();
        while (!isValidCredentials && count > 0) {
          count--;
          LoginWindow.StatusLogger(string.Format("Polling {0}", count));
          try {
            ResponseAuth auth = null;
            auth = instance.PollExternalLogin(tempSessionId);
            isValidCredentials = true;
            LoginRequest request = new LoginRequest {
              tenant = projectIdVariable,
              password = auth.Auth,
              environment = environment,
              rememberLogin = isCurrentlyPolling,
              fallbackTenant = urlIdVariable
            };
            request.SetStep(0);
            this.RunLoginRequest(request);
          }
          catch (Exception e) {
            if (pollFlag) {
              break;
            }
            if (!environment.Equals(this.PollingEnvironment)) {
              break;
            }
            else {
              if (count > 0) {
                continue;
              }
              ClearMessages();

              string message = "Failed to Log in.";
              LoginWindow.ErrorLogger(message, e);
              if (isCurrentlyPolling) {
                this.Message = message;
              }
              else {
                this.ExternalLoginMessage = message;
              }
            }
          }
        }
        int temp = this.IsPollingForAuth;
        this.IsPollingForAuth = temp-1;
      }
    }

    private sealed class LoginRequest {
      internal string password;
      internal string environment;
      internal bool rememberLogin;
      internal string emailOtp;
      internal string totpCode;
      internal string tenant;
      internal string fallbackTenant;
      private int step;
      public int GetStep() {
        return step;
      }
      internal void SetStep(int value) {
        step = value;
      }
    }
  }
}

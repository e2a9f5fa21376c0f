using System;
using System.Net;
using System.Reflection;
using Login;

/// <summary>
/// Connects the login window to the application logger and to local subscribers. The constructor
/// sets the window's static log callbacks and forwards its login-completed and session events to
/// this instance's events. Login, ApplyAssemblyLocation and GetCredentials all pass the executing
/// assembly to the login and credential code. Each new instance reassigns the static log callbacks.
/// </summary>
public sealed class LogBridge : IAuthenticationService
{
	private event EventHandler<ClientContext> LoginStateChanged;

	private event EventHandler<bool> BoolStateChanged;

	public LogBridge()
	{
		LoginWindow.ErrorLogged = new Action<string, Exception>(LogError);
		LoginWindow.StatusLogged = new Action<string>(LogStatus);
		LoginWindow.AddLoginCompleted(new EventHandler<ClientContext>(OnLoginCompleted));
		LoginWindow.AddSessionChanged(new EventHandler<bool>(OnSessionChanged));
	}

	private static void LogStatus(string message)
	{
		Logger.LogDebug(message, null);
	}

	private static void LogException(string message, Exception exception)
	{
		// The three session exceptions (refused login, temporary lock, expired session) are logged
		// at info level, and anything else is logged as fatal.
		if (exception is UserSessions.LoginRefusedException || exception is UserSessions.TemporaryLockException || exception is UserSessions.SessionExpiredException)
		{
			Logger.LogInfo(message, exception);
			return;
		}
		Logger.LogFatal(message, exception);
	}

	private static void LogError(string message, Exception exception)
	{
		// Logs the innermost exception first, each under its outer exception's message. If A wraps
		// B, it logs (A.Message, B) and then (message, A).
		if (exception.InnerException != null)
		{
			LogError(exception.Message, exception.InnerException);
		}
		LogException(message, exception);
	}

	public void AddLoginStateHandler(EventHandler<ClientContext> handler)
	{
		this.LoginStateChanged += handler;
	}

	public void RemoveLoginStateHandler(EventHandler<ClientContext> handler)
	{
		this.LoginStateChanged -= handler;
	}

	public void AddBoolStateHandler(EventHandler<bool> handler)
	{
		this.BoolStateChanged += handler;
	}

	public void RemoveBoolStateHandler(EventHandler<bool> handler)
	{
		this.BoolStateChanged -= handler;
	}

	private void OnLoginCompleted(object sender, ClientContext context)
	{
		this.LoginStateChanged?.Invoke(sender, context);
	}

	private void OnSessionChanged(object sender, bool state)
	{
		this.BoolStateChanged?.Invoke(sender, state);
	}

	public ClientContext Login(string name, Func<string, string> firstCallback, nint handle, string tag, Func<string, string> secondCallback)
	{
		return LoginWindow.Authenticate(name, firstCallback, handle, tag, secondCallback, Assembly.GetExecutingAssembly());
	}

	public void ApplyAssemblyLocation()
	{
		LoginWindow.ApplyAssemblyLocation(Assembly.GetExecutingAssembly());
	}

	public NetworkCredential GetCredentials()
	{
		// Looks up a generic credential whose target is the executing assembly's file path.
		return CredentialNative2.ReadCredential(Assembly.GetExecutingAssembly().Location, CredentialNative2.CredentialKind.Generic);
	}
}

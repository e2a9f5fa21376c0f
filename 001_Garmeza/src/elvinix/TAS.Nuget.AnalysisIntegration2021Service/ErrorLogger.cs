#nullable disable
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using App;

public sealed class ErrorLogger : ILoginDialog
{
    private EventHandler<MessageEventArgs> loginHandler;
    private EventHandler<bool> resultHandler;

    public ErrorLogger()
    {
        LoginWindow.ErrorLogger = (Action<string, Exception>) ((message, ex) => HandleError(message, ex));
        LoginWindow.StatusLogger = msg => LogError(msg);
        LoginWindow.AddLoginCompletedHandler((EventHandler<MessageEventArgs>) ((ob, er) => ETABSErrorMessage(ob, er)));
        LoginWindow.AddAuthStateChangedHandler((EventHandler<bool>) ((sender, state) =>
        {
            EventHandler<bool> eventHandler = this.resultHandler;
            if (eventHandler == null)
                return;
            eventHandler(sender, state);
        }));
    }

    private static void LogError(string msg) => Logger.LogTrace(msg, null);

    private static void LogException(string message, Exception Ex)
    {
        if (Ex is AuthFacade.CredentialException || Ex is AuthFacade.SessionException || Ex is AuthFacade.LockoutException)
            Logger.LogDebug(message, Ex);
        else
            Logger.LogError(message, Ex);
    }

    private static void HandleError(string message, Exception ex)
    {
        if (ex.InnerException != null)
            HandleError(ex.Message, ex.InnerException);
        LogException(message, ex);
    }

    public void AddLoginHandler(EventHandler<MessageEventArgs> value)
    {
        EventHandler<MessageEventArgs> original;
        EventHandler<MessageEventArgs> comparand = loginHandler;
        do
        {
            original = comparand;
            EventHandler<MessageEventArgs> updated = (EventHandler<MessageEventArgs>) Delegate.Combine(original, value);
            comparand = Interlocked.CompareExchange<EventHandler<MessageEventArgs>>(ref loginHandler, updated, original);
        }
        while (comparand != original);
    }

    public void RemoveLoginHandler(EventHandler<MessageEventArgs> value)
    {
        EventHandler<MessageEventArgs> original;
        EventHandler<MessageEventArgs> comparand = loginHandler;
        do
        {
            original = comparand;
            EventHandler<MessageEventArgs> updated = (EventHandler<MessageEventArgs>) Delegate.Remove(original, value);
            comparand = Interlocked.CompareExchange<EventHandler<MessageEventArgs>>(ref loginHandler, updated, original);
        }
        while (comparand != original);
    }

    public void AddResultHandler(EventHandler<bool> value)
    {
        EventHandler<bool> original;
        EventHandler<bool> comparand = resultHandler;
        do
        {
            original = comparand;
            EventHandler<bool> updated = (EventHandler<bool>) Delegate.Combine(original, value);
            comparand = Interlocked.CompareExchange<EventHandler<bool>>(ref resultHandler, updated, original);
        }
        while (comparand != original);
    }

    public void RemoveResultHandler(EventHandler<bool> value)
    {
        EventHandler<bool> original;
        EventHandler<bool> comparand = resultHandler;
        do
        {
            original = comparand;
            EventHandler<bool> updated = (EventHandler<bool>) Delegate.Remove(original, value);
            comparand = Interlocked.CompareExchange<EventHandler<bool>>(ref resultHandler, updated, original);
        }
        while (comparand != original);
    }

    private void ETABSErrorMessage(object ob, MessageEventArgs er)
    {
        EventHandler<MessageEventArgs> eventHandler = this.loginHandler;
        if (eventHandler == null)
            return;
        eventHandler(ob, er);
    }

    public MessageEventArgs ShowLogin(
        string title,
        Func<string, string> data,
        IntPtr window,
        string editorKey,
        Func<string, string> refFromKey)
    {
        return LoginWindow.ShowLogin(title, data, window, editorKey, refFromKey, Assembly.GetExecutingAssembly());
    }

    public void CloseLogin()
    {
        LoginWindow.PersistLoginLocation(Assembly.GetExecutingAssembly());
    }

    public NetworkCredential GetCredentials()
    {
        return NativeCredentials.ReadCredential(Assembly.GetExecutingAssembly().Location, NativeCredentials.CredentialType.Generic);
    }
}

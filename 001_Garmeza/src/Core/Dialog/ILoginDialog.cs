/*
 * Login dialog contract: add or remove login and result handlers, show the dialog for an address
 * with text translators, a title and an owner window handle, then close it or read the entered
 * credentials.
 */
using System;
using System.Net;

internal interface ILoginDialog {
    void AddLoginHandler(EventHandler<MessageEventArgs> handler);

    void RemoveLoginHandler(EventHandler<MessageEventArgs> handler);

    void AddResultHandler(EventHandler<bool> handler);

    void RemoveResultHandler(EventHandler<bool> handler);

    MessageEventArgs ShowLogin(string address, Func<string, string> translate, IntPtr owner, string title, Func<string, string> resolve);

    void CloseLogin();

    NetworkCredential GetCredentials();
}

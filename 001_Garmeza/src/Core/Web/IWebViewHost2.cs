/*
 * Disposable web view window: closed-event handlers, navigation to an address for a program kind
 * with connection options, typed client service calls and command registration, show and close,
 * readiness, and its own and parent window handles.
 */
using System;

public interface IWebViewHost2 : IDisposable {
    void AddClosedHandler(EventHandler handler);

    void RemoveClosedHandler(EventHandler handler);

    string GetHostName();

    void Navigate(ProgramKind kind, string address, ConnectionOptions options);

    void UseService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new();

    void Show();

    void RegisterCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : ServiceCommands;

    void SetUri(Uri uri);

    void Close2();

    bool IsReady();

    IntPtr GetWindowHandle();

    void SetParentHandle(IntPtr handle);
}

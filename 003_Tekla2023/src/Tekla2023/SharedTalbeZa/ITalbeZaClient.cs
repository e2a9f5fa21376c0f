/*
 * Manages the client's lifetime and a registry of windows. It registers windows, attaches command
 * sets and client services to them, starts and stops, and navigates.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Shared.Services;

public interface ICalbedexClient : IDisposable
{
    void Register(IPluginWindow window);
    void Start();
    void AddCommands<CommandType>(IPluginWindow window, List<CommandType> commands, Uri uri)
        where CommandType : CommandsBase;
    void Unregister(IPluginWindow window);
    IPluginWindow OpenContext2(string commandsNamespace);
    IPluginWindow GetCurrentContext();
    IPluginWindow GetDefaultContext();
    void Stop();

    /// <summary>
    /// The new() constraint means the service type needs a public parameterless constructor. The
    /// action receives an instance of that type.
    /// </summary>
    void RegisterService<ClientServiceType>(IPluginWindow window, Action<ClientServiceType> action)
        where ClientServiceType : BaseClientService, new();

    bool IsRegistered(IPluginWindow window);
    void Navigate(string address);
    IntPtr GetWindowHandle();
}

/*
 * Host application contract: change notifications through add and remove handlers, host name,
 * version and path, the project context, named items, and selection by id or name.
 */
using System;
using System.Collections.Generic;

public interface IPluginHost {
    void AddChangedHandler(EventHandler<EventArgs> handler);

    void RemoveChangedHandler(EventHandler<EventArgs> handler);

    string GetHostName();

    IProjectRepository GetHostContext();

    string GetHostVersion();

    string GetHostPath();

    List<KeyValuePair<string, IPluginItem>> GetHostItems(out bool flag);

    void SelectById(long id);

    void SelectByName(string name);
}

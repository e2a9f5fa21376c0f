/*
 * Plugin context listing project entries, selections, per-id counts and whether any items exist.
 */
using System.Collections.Generic;

public interface IPluginContext {
    List<IProjectEntry> GetEntries();

    int GetCount(LongId id);

    bool HasItems();

    List<IProjectSelection> GetServices();
}

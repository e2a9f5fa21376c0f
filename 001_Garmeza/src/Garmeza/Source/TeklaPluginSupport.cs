using System.Collections.Generic;

/// <summary>
/// A collection for keeping track of registered keys and project records.
/// </summary>
public sealed class FileRegistry
{
    private readonly Dictionary<string, string> _targetUrlPerGuids = new Dictionary<string, string>();
    private readonly Dictionary<string, ProjectRecord> _basePluginPerGuids = new Dictionary<string, ProjectRecord>();

    /// <summary>
    /// Registers a key to a value.
    /// <remarks>Only logs if <paramref name="modelGuid"/> or <paramref name="targetUrl"/> is `null` or empty.</remarks>
    /// </summary>
    public void Register(string modelGuid, string targetUrl)
    {
        var guid = modelGuid;
        var url = targetUrl;
        if (string.IsNullOrEmpty(guid) || string.IsNullOrEmpty(url))
        {
            Logger.LogDebug(string.Concat(ResourceStrings.LookupString(-337346200), modelGuid, ResourceStrings.LookupString(-337346166), targetUrl, ResourceStrings.LookupString(-337373106)), null);
            return;
        }

        _targetUrlPerGuids[guid] = url;
    }

    /// <summary>
    /// Unregisters a key.
    /// <remarks>Only logs if <paramref name="targetGuid"/> is `null` or empty.</remarks>
    /// </summary>
    public void Unregister(string targetGuid)
    {
        var id = targetGuid;
        if (string.IsNullOrEmpty(id))
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337346063) + targetGuid + ResourceStrings.LookupString(-337373106), null);
            return;
        }

        _targetUrlPerGuids.Remove(id);
    }

    /// <summary>
    /// Indicates whether another key than <paramref name="key"/> is registered to <paramref name="path"/>.
    /// </summary>
    public bool ContainsPath(string key, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337346530) + key + ResourceStrings.LookupString(-337346166) + path + ResourceStrings.LookupString(-337373106), null);
            return false;
        }

        foreach (var pair in _targetUrlPerGuids)
        {
            if (!(pair.Value == path))
                continue;

            if (pair.Key != key)
                return true;
        }

        Logger.LogTrace(ResourceStrings.LookupString(-337346379) + key + ResourceStrings.LookupString(-337346166) + path + ResourceStrings.LookupString(-337373106), null);
        return false;
    }

    public void Index(IEnumerable<ProjectRecord> records)
    {
        if (records == null)
            return;

        foreach (var record in records)
        {
            if (record == null || !record.GetVersion().HasValue)
                continue;

            _basePluginPerGuids[record.GetVersion().ToString()] = record;
        }
    }

    public ProjectRecord Find(string key)
    {
        if (string.IsNullOrEmpty(key))
            return null;

        if (!_targetUrlPerGuids.TryGetValue(key, out var url))
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337345731) + key + ResourceStrings.LookupString(-337373106), null);
            return null;
        }

        if (!_basePluginPerGuids.TryGetValue(url, out var record))
            return null;

        return record;
    }

    /// <summary>
    /// Checks whether any of the given keys is registered.
    /// </summary>
    /// <param name="names">The list of keys.</param>
    /// <returns>The decision.</returns>
    public bool ContainsAny(List<string> names)
    {
        if (names == null)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337345706), null);
            return false;
        }

        foreach (var item in names)
        {
            var key = item;
            if (string.IsNullOrEmpty(key))
                continue;

            if (_targetUrlPerGuids.ContainsKey(key))
                return true;
        }

        return false;
    }
}

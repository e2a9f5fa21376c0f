/*
 * Pairs a named list of export sessions with an optional settings provider, so both can be turned
 * into package files or reset together.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class ElementGroup
{
    private readonly string name;
    private readonly SettingsProvider source;
    private readonly List<ExportSession> items;

    public ElementGroup(string name, SettingsProvider source, List<ExportSession> items)
    {
        this.name = name;
        this.source = source;
        this.items = items;
    }

    public string GetName()
    {
        return name;
    }

    public SettingsProvider GetSource()
    {
        return source;
    }

    public List<ExportSession> GetItems()
    {
        return items;
    }

    public List<PackageFile> ConvertItems()
    {
        // Each session's options come first in list order, and the source's options are appended
        // last when present; a null list starts from an empty one.
        List<PackageFile> result = GetItems()?.Select(item => item.GetOptions()).ToList() ?? new List<PackageFile>();
        if (GetSource()?.GetOptions() != null)
        {
            result.Add(GetSource().GetOptions());
        }

        return result;
    }

    public void ResetAll()
    {
        GetSource()?.ApplyConfiguration();
        GetItems().ForEach(item => item.RefreshHeader());
    }
}

/*
 * Holds the data for an export as plain get/set pairs: names, paths, a title and three key/value
 * lists. The setters store the references they are given, so later changes made by the caller to a
 * list show through here. Every field is null until it is set.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

public sealed class ExportRequest
{
    private List<string> _names;

    private List<string> _paths;

    private string _title;

    /// <summary>
    /// Headers, parameters and metadata share one key/value type, and no keys are checked here.
    /// </summary>
    private List<KeyValueStringString> _headers;

    private List<KeyValueStringString> _parameters;

    private List<KeyValueStringString> _metadata;

    public List<string> GetNames()
    {
        return _names;
    }

    public void SetNames(List<string> names)
    {
        _names = names;
    }

    public List<string> GetPaths()
    {
        return _paths;
    }

    public void SetPaths(List<string> paths)
    {
        _paths = paths;
    }

    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string title)
    {
        _title = title;
    }

    public List<KeyValueStringString> GetHeaders()
    {
        return _headers;
    }

    public void SetHeaders(List<KeyValueStringString> headers)
    {
        _headers = headers;
    }

    public List<KeyValueStringString> GetParameters()
    {
        return _parameters;
    }

    public void SetParameters(List<KeyValueStringString> parameters)
    {
        _parameters = parameters;
    }

    public List<KeyValueStringString> GetMetadata()
    {
        return _metadata;
    }

    public void SetMetadata(List<KeyValueStringString> metadata)
    {
        _metadata = metadata;
    }
}

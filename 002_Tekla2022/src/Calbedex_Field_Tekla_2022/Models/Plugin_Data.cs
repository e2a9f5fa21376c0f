/*
 * Holds a plugin's title and description as public fields, and keeps its name private behind a
 * getter and setter.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class PluginSettings3 : Plugin_AbstractData
{
    private string _name;
    
    public string Title;
    public string Description;

    
    public string GetName()
    {
        return _name;
    }

    public void SetName(string name)
    {
        _name = name;
    }
}

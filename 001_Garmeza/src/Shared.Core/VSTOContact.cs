/*
 * Holds two string-to-string dictionaries behind get and set methods. The setters store the
 * reference they are given, and both fields are null until set.
 */
using System.Collections.Generic;

public sealed class ResourceMaps
{
    public Dictionary<string, string> GetPrimaryMap()
    {
        return this.primaryMap;
    }

    public void SetPrimaryMap(Dictionary<string, string> map)
    {
        this.primaryMap = map;
    }

    public Dictionary<string, string> GetSecondaryMap()
    {
        return this.secondaryMap;
    }

    public void SetSecondaryMap(Dictionary<string, string> map)
    {
        this.secondaryMap = map;
    }

    private Dictionary<string, string> primaryMap;

    private Dictionary<string, string> secondaryMap;
}

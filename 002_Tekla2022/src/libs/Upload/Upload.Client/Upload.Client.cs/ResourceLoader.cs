/*
 * Opens an embedded resource of the executing assembly, matching either the full manifest name or
 * any name ending in a dot plus the given name, ignoring case.
 */
using System;
using System.Linq;

internal static class ResourceLoader
{
    public static System.IO.Stream OpenResource(string name)
    {
        const string dot = ".";
        var assm = System.Reflection.Assembly.GetExecutingAssembly();
        var namespaces = assm.GetManifestResourceNames()
            .Where((arg) => arg.EndsWith(dot + name, StringComparison.OrdinalIgnoreCase)
                || arg.Equals(name, StringComparison.OrdinalIgnoreCase))
            .ToList();

        bool exist = namespaces.Any();
        if (!exist) 
            throw new System.IO.IOException($"Can not find embedded resource '{name}'.");

        // A short name such as Config.json can match resources in several namespaces, so several
        // matches are an error rather than a pick.
        bool ambig = namespaces.Count > 1;
        if (ambig) 
            throw new System.IO.IOException($"Found two or more embedded resources referring '{name}'.");

        var ns = namespaces.FirstOrDefault();            
        return assm.GetManifestResourceStream(ns);
    }
}

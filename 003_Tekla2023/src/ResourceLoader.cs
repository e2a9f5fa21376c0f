/*
 * Opens an embedded resource of the executing assembly. The requested name is compared
 * case-insensitively with each manifest name, either exactly or as a suffix after a table prefix
 * string. No match and more than one match each raise an IOException, with different messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

internal static class ResourceLoader
{
    public static Stream OpenManifestResource(string resourceName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        List<string> matches = assembly.GetManifestResourceNames()
            .Where(name => name.EndsWith(StringTable.GetString(-260693922) + resourceName, StringComparison.OrdinalIgnoreCase)
                           || name.Equals(resourceName, StringComparison.OrdinalIgnoreCase))
            .ToList();
        if (!matches.Any())
        {
            throw new IOException(StringTable.GetString(-260651348) + resourceName + StringTable.GetString(-260701536));
        }

        // Two resources ending in the same name would make the choice ambiguous, so they are
        // refused rather than one being picked.
        if (matches.Count != 1)
        {
            throw new IOException(StringTable.GetString(-260651403) + resourceName + StringTable.GetString(-260701536));
        }

        string matchedName = matches.FirstOrDefault();
        return assembly.GetManifestResourceStream(matchedName);
    }
}

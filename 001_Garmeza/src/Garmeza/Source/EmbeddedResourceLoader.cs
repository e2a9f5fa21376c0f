using System;
using System.IO;
using System.Linq;
using System.Reflection;

internal static class EmbeddedResourceLoader
{
    public static Stream OpenEmbeddedResource(string resourceSuffix)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        var matches = assembly.GetManifestResourceNames()
            .Where(name => name.EndsWith(ResourceStrings.LookupString(-337364304) + resourceSuffix, StringComparison.OrdinalIgnoreCase)
                || name.Equals(resourceSuffix, StringComparison.OrdinalIgnoreCase))
            .ToList();

        if (!matches.Any())
            throw new IOException(ResourceStrings.LookupString(-337322942) + resourceSuffix + ResourceStrings.LookupString(-337373106));

        if (matches.Count != 1)
            throw new IOException(ResourceStrings.LookupString(-337322853) + resourceSuffix + ResourceStrings.LookupString(-337373106));

        return assembly.GetManifestResourceStream(matches.FirstOrDefault());
    }
}

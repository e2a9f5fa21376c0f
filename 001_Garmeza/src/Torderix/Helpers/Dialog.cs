/*
 * Finds a file next to the assembly that defines a given type, with the file extension changed. It
 * pairs that file with a view name built from a prefix and the type's full name, and CreateKey
 * hands both to PropertyXmlFile.Load. LocateDocumentation returns null for a null type or a
 * missing file, so callers must check for null before calling CreateKey.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class DocumentationLocator
{
    private readonly string resourceFileName;

    private readonly string viewSourceName;

    private DocumentationLocator(string resFilename, string viewSrcName)
    {
        resourceFileName = resFilename;
        viewSourceName = viewSrcName;
    }

    private string GetResourceFileName()
    {
        return resourceFileName;
    }

    private string GetViewSourceName()
    {
        return viewSourceName;
    }

    public static DocumentationLocator LocateDocumentation(Type type)
    {
        if (type == null)
            return null;
        string value = Path.ChangeExtension(type.Assembly.ManifestModule.FullyQualifiedName, ResourceStrings.LookupString(-337295879));
        if (!File.Exists(value))
            return null;
        string text = ResourceStrings.LookupString(-337296111) + type.FullName;
        return new DocumentationLocator(value, text);
    }

    public PropertyXmlFile CreateKey()
    {
        string resource = GetResourceFileName();
        string viewName = GetViewSourceName();
        return PropertyXmlFile.Load(resource, viewName);
    }
}

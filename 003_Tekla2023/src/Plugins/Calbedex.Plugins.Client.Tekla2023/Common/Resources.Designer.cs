using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal sealed partial class ResourceStrings
{
    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager(StringTable.Get(-260591121), typeof(ResourceStrings).Assembly);
        }

        return resourceManager;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo value)
    {
        resourceCulture = value;
    }
}

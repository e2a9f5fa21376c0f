/*
 * Holds checks for whether a site application is supported and whether a module is in a list.
 * Application support requires exactly one entry that is Field, Box or Build.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class StatusFilter : EntityValidator2<Message>
{
    private static bool IsSupportedApplication(List<SiteApplication> applications)
    {
        List<SiteApplication> supported = new List<SiteApplication>
        {
            SiteApplication.Field,
            SiteApplication.Box,
            SiteApplication.Build
        };
        // SingleOrDefault throws InvalidOperationException for two or more entries, so [Box]
        // passes while [Box, Field] throws. An empty list yields the enum's default, which passes
        // only if it is a supported, non-None member.
        SiteApplication application = applications.SingleOrDefault();
        return application != SiteApplication.None && supported.Contains(application);
    }

    private static bool ContainsModule(PluginModule module, List<PluginModule> modules)
    {
        return modules.Contains(module);
    }
}

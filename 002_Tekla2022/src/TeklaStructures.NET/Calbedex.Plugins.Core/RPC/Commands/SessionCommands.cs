/*
 * Answers session and project queries from the web page under the session commands namespace. Each
 * method delegates to ServiceLocator2, LocalizationService or MatomoConfig and returns the result
 * unchanged.
 */
namespace Calbedex.Plugins.Core.RPC.Commands
{
    using System;

    using Calbedex.Plugins.Core.Client.Shared.Models;
    using Calbedex.Plugins.Core.Client.Shared.Settings;
    using Calbedex.Plugins.Core.Client.Shared.Version;
    using Calbedex.Plugins.Core.Client.TeklaStructures.Upload;
    using Calbedex.Plugins.Core.Config;
    using Calbedex.Plugins.Core.Upload;
    using Calbedex.Plugins.Core.Upload.RPC.JsCommands.CalledFrom.Calbedex.Session;
    using Shared.Models;
    using Upload.Dialog.HandleCache;

    [Calbedex.Plugins.Core.Comments.Commands]
    internal class SessionCommands : ServiceCommands
    {
        public override string CommandsNamespace => "session";

        public string GetProjectName()
        {
            return ServiceLocator2.GetProjectName();
        }
        
        public bool IsProjectBlocked()
        {
            return ServiceLocator2.IsProjectBlocked();
        }

        public KeyValueStringString GetLanguage()
        {
            return LocalizationService.GetCurrentLanguage(Localizer.CurrentSource);
        }

        public string GetUserEmail()
        {
            return ServiceLocator2.GetUserEmail();
        }

        public string GetUserFullName()
        {
            return ServiceLocator2.GetUserFullName();
        }

        public bool IsLoggedIn()
        {
            return ServiceLocator2.IsLoggedIn();
        }

        public bool IsModulePermittedForProject(string module)
        {
            // The TryParse result is ignored; an unrecognized module string leaves modules at the
            // enum's default value, and that value is still checked.
            Enum.TryParse(module, out PluginModule modules);
            // errorIfNotPermitted is false, so the answer comes back as a bool.
            return ServiceLocator2.GetIsModulePermittedForProject(modules, errorIfNotPermitted: false);
        }

        public MatomoConfig GetMatomoConfig()
        {
            // Returns null when Matomo is disabled, so the page receives no config object.
            if (!MatomoConfig.IsMatomoEnabled())
            {
                return null;
            }
            return MatomoConfig.GetMatomoConfig();
        }
    }
}

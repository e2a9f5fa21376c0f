/*
 * Stateless command group that answers client questions about the session. It covers project name
 * and blocked state, user email, name and login state, module permission, the language for the
 * current localization catalog, and the Matomo config. Each answer is read at call time from
 * Flags2, LanguageSettings or MatomoConfig.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;

namespace Calbedex.Plugins.Core.RPC.Commands
{
    [Commands]
    class SessionCommands : CommandsBase
    {
        public override string CommandsNamespace => "SessionCommands";

        public string GetProjectName()
        {
            return Flags2.GetProjectName();
        }

        public bool IsProjectBlocked()
        {
            return Flags2.IsProjectBlocked();
        }

        public KeyValueStringString GetLanguage()
        {
            var languages = LanguageSettings.GetLanguage(Localization.CurrentCatalog);
            return languages;
        }

        public string GetUserEmail()
        {
            return Flags2.GetUserEmail();
        }

        public string GetUserFullName()
        {
            return Flags2.GetUserFullName();
        }

        public bool IsLoggedIn()
        {
            return Flags2.IsLoggedIn();
        }

        public bool IsModulePermittedForProject(string module)
        {

            // TryParse matches an enum member name; if it fails, modType keeps the enum's default
            // value, and that value is the one checked.
            bool parsed = System.Enum.TryParse<PluginFeature>(module, out var modType);
            var isPermitted = Flags2.IsModulePermittedForProject(modType, false);
            return isPermitted;
        }

        public MatomoConfig GetMatomoConfig()
        {
            // When Matomo is disabled, the client receives null instead of a config object.
            if (!MatomoConfig.IsMatomoEnabled()) return null;

            return MatomoConfig.GetMatomoConfig();
        }
    }
}

/*
 * Answers session and user queries from the remote side by forwarding each call to a static
 * provider, so the class holds no state of its own. Project, user and login facts come from
 * PluginProvider. The language comes from the current localization, converted to a key-value pair,
 * and analytics settings come from MatomoConfig.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using System;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.RPC.Commands
{
    [Commands]
    internal class SessionCommands : ServiceCommands
    {
        public override string CommandsNamespace => ResourceStrings.LookupString(-337373729);

        public string GetProjectName()
        {
            return PluginProvider.GetProjectName();
        }

        public bool IsProjectBlocked()
        {
            return PluginProvider.GetIsProjectBlocked();
        }

        public Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString GetLanguage()
        {
            return KeyValueConverter.ToKeyValueString(LocalizationManager.Current);
        }

        public string GetUserEmail()
        {
            return PluginProvider.GetUserEmail();
        }

        public string GetUserFullName()
        {
            return PluginProvider.GetUserFullName();
        }

        public bool IsLoggedIn()
        {
            return PluginProvider.GetIsLoggedIn();
        }

        /// <summary>
        /// The module name is parsed into a PluginFeature, and that value is passed to the project
        /// permission check together with a false flag.
        /// </summary>
        public bool IsModulePermittedForProject(string module)
        {
            var moduleEnumParsed = Enum.TryParse(module, out PluginFeature moduleType);

            return PluginProvider.GetIsModulePermittedForProject(moduleType, false);
        }

        /// <summary>
        /// Returns null while tracking is disabled, so callers get no settings object at all rather
        /// than a disabled one.
        /// </summary>
        public MatomoConfig GetMatomoConfig()
        {
            var isMatomoEnabled = MatomoConfig.IsMatomoEnabled();
            if (!isMatomoEnabled) return null;

            return MatomoConfig.GetMatomoConfig();
        }
    }
}

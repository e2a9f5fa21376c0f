/*
 * Exposes session queries under the "session" command namespace, each forwarding directly to
 * SessionInfo.
 */
using System;

namespace PluginCore.RPC.Commands
{
    public class SessionCommands : CommandBase
    {
        public override string CommandsNamespace => "session";

        public string GetProjectName() => SessionInfo.GetProjectName();

        public bool IsProjectBlocked() => SessionInfo.IsProjectSiteBlocked();

        public string GetUserEmail() => SessionInfo.GetUserEmail();

        public string GetUserFullName() => SessionInfo.GetUserFullName();

        public bool IsLoggedIn() => SessionInfo.IsLoggedIn();

        public bool IsModulePermittedForProject(string module)
        {
            // Enum.TryParse is case-sensitive here. A null or unknown name fails to parse instead
            // of throwing.
            if (Enum.TryParse<CADModulesEnum>(module, out CADModulesEnum cadModule))
            {
                return SessionInfo.IsModulePermittedForProject(cadModule, false);
            }

            // Input that does not parse is treated as not permitted.
            return false;
        }

    }
}

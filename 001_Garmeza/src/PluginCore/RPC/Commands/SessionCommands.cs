using System;
using PluginCore.ServiceCaller.Sessions;
using PluginCore.ServiceCaller.Shared;

namespace PluginCore.RPC.Commands
{
	public class SessionCommands : CommandsBase
	{
		public override string CommandsNamespace
		{
			get
			{
				return StringTable.Get(1609473771);
			}
		}

		public string GetProjectName()
		{
			return SessionManager.GetProjectName();
		}

		public bool IsProjectBlocked()
		{
			return SessionManager.IsProjectBlocked();
		}

		public string GetUserEmail()
		{
			return SessionManager.GetUserEmail();
		}

		public string GetUserFullName()
		{
			return SessionManager.GetUserFullName();
		}

		public bool IsLoggedIn()
		{
			return SessionManager.IsLoggedIn();
		}

		public bool IsModulePermittedForProject(string module)
		{
			CADModulesEnum result;
			bool parsed = Enum.TryParse(module, out result);
			return SessionManager.IsModulePermitted(result, defaultToView: false);
		}
	}
}

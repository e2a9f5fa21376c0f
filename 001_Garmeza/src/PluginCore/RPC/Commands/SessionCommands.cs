/*
 * Exposes session queries as methods of a CommandsBase subclass, whose namespace name comes from
 * StringTable. Each method forwards to PluginProvider and returns the answer unchanged, except
 * that the module check first turns a string into an enum.
 */
using System;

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
			return PluginProvider.GetProjectName();
		}

		public bool IsProjectBlocked()
		{
			return PluginProvider.GetIsProjectBlocked();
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

		public bool IsModulePermittedForProject(string module)
		{
			CADModulesEnum result;
			// Enum.TryParse matches CADModulesEnum member names case-sensitively, and it also
			// accepts numeric strings.
			bool parsed = Enum.TryParse(module, out result);
			// Casting from CADModulesEnum to PluginFeature maps by the underlying number, not by
			// member name.
			return PluginProvider.GetIsModulePermittedForProject((PluginFeature)result, false);
		}
	}
}

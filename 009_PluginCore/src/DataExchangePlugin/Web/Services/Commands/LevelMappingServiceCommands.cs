/*
 * Puts an ILevelMappingService behind the ICommands contract for lists of PluginWeb_File, under
 * the "Commands" namespace; initialization, commit and setup columns come straight from the
 * service.
 */
using PluginCore.Shared.Interfaces;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
	internal class LevelMappingServiceCommands : AbstractCommand, ICommands<List<PluginWeb_File>, List<PluginWeb_File>>
	{
		private readonly ILevelMappingService _instance;

		internal LevelMappingServiceCommands(ILevelMappingService instance)
		{
			_instance = instance;
		}

		public override string CommandsNamespace
		{
			get
			{
				return "Commands";
			}
		}

		public void Commit(List<PluginWeb_File> obj)
		{
			_instance.HandleCommit(obj);
		}

		public bool CanCommit(List<PluginWeb_File> obj)
		{
			// Every file list is accepted without checking, so Commit passes any list on to
			// HandleCommit.
			return true;
		}

		public List<PluginWeb_File> Initialize()
		{
			return _instance.Initialize();
		}

		public List<PluginWeb_CustomColumn> GetSetupColumns()
		{
			return _instance.GetSetupColumns();
		}
	}
}

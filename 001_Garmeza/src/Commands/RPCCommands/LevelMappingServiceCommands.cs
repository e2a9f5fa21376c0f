/*
 * Presents a level mapping sync object to RPC callers through the commit-handler contract, mapping
 * each handler call to one of the sync object's methods. Initialize loads mappings, CanCommit
 * validates them and Commit applies them.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Commands]
	internal class LevelMappingServiceCommands : ServiceCommands, ICommitHandler<List<PluginWeb_LevelMapping>, List<PluginWeb_LevelMapping>>
	{
		private readonly LevelMappingSync _instance;

		internal LevelMappingServiceCommands(LevelMappingSync instance) => _instance = instance;

		public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

		public void Commit(List<PluginWeb_LevelMapping> obj)
		{
			_instance.ApplyLevelMappings(obj);
		}

		/// <summary>
		/// Revert works by reapplying the mappings the sync object has stored, and it returns that
		/// call's bool.
		/// </summary>
		public bool RevertLevelMappingToLastUploadedState()
		{
			return _instance.ReapplyStoredMappings();
		}

		public bool CanCommit(List<PluginWeb_LevelMapping> obj)
		{
			return _instance.ValidateLevelMappings(obj);
		}

		public List<PluginWeb_LevelMapping> Initialize()
		{
			return _instance.LoadLevelMappings();
		}
	}
}

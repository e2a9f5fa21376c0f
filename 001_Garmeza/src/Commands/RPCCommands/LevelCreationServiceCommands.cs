/*
 * Wraps a level creation service as RPC commands whose namespace name comes from a resource-string
 * lookup. Every method calls the injected service directly and returns its result.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Commands]
	internal class LevelCreationServiceCommands : ServiceCommands, ICommitHandler<List<PluginWeb_LevelCreation>, List<PluginWeb_LevelCreation>>
	{
		private readonly ILevelCreationService _instance;

		internal LevelCreationServiceCommands(ILevelCreationService instance) => _instance = instance;

		public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

		public void Commit(List<PluginWeb_LevelCreation> obj)
		{
			_instance.CommitLevelCreation(obj);
		}

		/// <summary>
		/// Adds a revert entry point beyond the commit-handler contract. The bool it returns is the
		/// service's own result, passed through untouched.
		/// </summary>
		public bool RevertLevelCreationToLastUploadedState()
		{
			return _instance.RevertLevelCreationToLastUploadedState();
		}

		public bool CanCommit(List<PluginWeb_LevelCreation> obj)
		{
			return _instance.CanCommitLevelCreation(obj);
		}

		public List<PluginWeb_LevelCreation> Initialize()
		{
			return _instance.InitializeLevelCreation();
		}
	}
}

/*
 * Exposes an IFC configuration service as RPC commands, under a namespace name looked up from
 * resource strings, and forwards each call unchanged to the wrapped service. CanCommit lets a
 * caller check a selection before Commit, but this class does not enforce that order.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Commands]
	internal class IFCConfigurationServiceCommands : ServiceCommands, ICommitHandler<string, List<string>>
	{
		private readonly IFCConfigurationService _instance;

		internal IFCConfigurationServiceCommands(IFCConfigurationService instance) => _instance = instance;

		public override string CommandsNamespace => ResourceStrings.LookupString(-337316062);

		public void Commit(string obj)
		{
			_instance.CommitIFCTypeConfigSelection(obj);
		}

		public bool CanCommit(string obj)
		{
			return _instance.CanCommitIFCTypeConfigSelection(obj);
		}

		public List<string> Initialize()
		{
			return _instance.InitializeIFCConfigurations();
		}

		public string GetCurrentlySelectedIFCConfig()
		{
			return _instance.GetCurrentlySelectedIFCConfig();
		}
	}
}

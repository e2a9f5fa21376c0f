/*
 * Adapts a mapping upload task to the commit-handler contract, so RPC callers can fetch pending
 * local file mappings, check them and commit them. All the work happens in the task.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Commands]
	internal class LocalFileMappingServiceCommands : ServiceCommands, ICommitHandler<List<PluginWeb_LocalFileMappingData>, List<PluginWeb_LocalFileMappingData>>
	{
		private readonly MappingUploadTask _instance;

		internal LocalFileMappingServiceCommands(MappingUploadTask instance) => _instance = instance;

		public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

		public List<PluginWeb_LocalFileMappingData> Initialize()
		{
			return _instance.GetPendingMappings();
		}

		/// <summary>
		/// Returns whatever the task's GetUploadFolder yields, unchanged.
		/// </summary>
		public string GetBuildingName()
		{
			return _instance.GetUploadFolder();
		}

		/// <summary>
		/// The result is the task's AllEntriesSelected check on the given list, passed straight
		/// back.
		/// </summary>
		public bool CanCommit(List<PluginWeb_LocalFileMappingData> commitFiles)
		{
			return _instance.AllEntriesSelected(commitFiles);
		}

		public void Commit(List<PluginWeb_LocalFileMappingData> commitFiles)
		{
			_instance.ReportMappingIssues(commitFiles);
		}
	}
}

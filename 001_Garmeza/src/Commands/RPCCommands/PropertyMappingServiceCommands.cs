/*
 * Serves a property upload handler to the web client as a file mapping view. It exposes the files,
 * the source and target property option lists, stored mappings and per-file property values, along
 * with a commit and a revert. Each method forwards to the handler, so all state lives there.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Commands]
	internal class PropertyMappingServiceCommands : ServiceCommands, IFileMappingView
	{
		private readonly PropertyUploadHandler _instance;

		internal PropertyMappingServiceCommands(PropertyUploadHandler instance) => _instance = instance;

		public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

		public List<PluginWeb_File> GetMappingFiles()
		{
			return _instance.GetWebFiles();
		}

		public List<KeyValueRpc_IdString> GetSourceProperties()
		{
			return _instance.GetMappingOptions();
		}

		/// <summary>
		/// ToList passes the handler a new list copied from mappings, so changes the handler makes
		/// to that list do not alter the caller's list. A null mappings argument throws before the
		/// handler is reached.
		/// </summary>
		public bool CommitPropertyMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings, int nameFormatIndex)
		{
			return _instance.SaveProperties(propertyChanges, mappings.ToList(), nameFormatIndex);
		}

		public List<KeyValueRpc_IdString> GetTargetProperties()
		{
			return _instance.GetCategoryOptions();
		}

		public List<KeyValueRpc_IdString> GetSavedMappings()
		{
			return _instance.GetStoredMappings();
		}

		public bool RevertMappingToInitialState()
		{
			return _instance.ApplyPropertyChanges();
		}

		public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
		{
			return _instance.GetEmptyOptions();
		}

		public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId)
		{
			return _instance.GetPropertyValuesOnFiles(fileGuids, propertyName, propertyId);
		}
	}
}

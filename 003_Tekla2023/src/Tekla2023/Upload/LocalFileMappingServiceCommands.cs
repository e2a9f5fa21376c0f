/*
 * Exposes local file mapping for upload under the "Upload" command namespace by forwarding each
 * call to ILocalFileMappingService and holding no state of its own. Initialize supplies the upload
 * mapping files, and GetBuildingName reads the building property from the current model. CanCommit
 * lets the service judge a list of file mappings, and Commit hands the same kind of list to the
 * service. Commit does not call CanCommit itself, so the caller decides the order.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class LocalFileMappingServiceCommands : CommandsBase, ICommitter<List<PluginWeb_LocalFileMappingData>, List<PluginWeb_LocalFileMappingData>>
    {
        private readonly ILocalFileMappingService _instance;

        internal LocalFileMappingServiceCommands(ILocalFileMappingService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace { get; } = "Upload";
        
        public List<PluginWeb_LocalFileMappingData> Initialize()
        {
            return _instance.GetUploadMappingFiles();
        }

        public string GetBuildingName()
        {
            return _instance.GetModelCurrentBuildingProperty();
        }

        public bool CanCommit(List<PluginWeb_LocalFileMappingData> commitFiles)
        {
            return _instance.CanCommitFileMappings(commitFiles);
        }

        public void Commit(List<PluginWeb_LocalFileMappingData> commitFiles)
        {
            _instance.CommitFileMappings(commitFiles);
        }
    }
}

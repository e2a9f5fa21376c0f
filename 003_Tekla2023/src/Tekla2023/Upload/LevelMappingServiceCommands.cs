/*
 * Exposes level mapping through the command namespace string "LevelCreation", as a thin committer
 * over ILevelMappingService. Initialize returns the service's level mappings, CanCommit asks the
 * service whether a mapping list is valid, and Commit saves the list to the Tekla model. Commit
 * runs no validation of its own, so a caller checks CanCommit beforehand. A separate command
 * reverts the mapping to its last uploaded state and returns the service's success flag.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    using Models;
    using System.Collections.Generic;

    [Commands]
    internal class LevelMappingServiceCommands : CommandsBase, ICommitter<List<PluginWeb_LevelMapping>, List<PluginWeb_LevelMapping>>    {
        private readonly ILevelMappingService _instance;

        internal LevelMappingServiceCommands(ILevelMappingService instance)
        {
            this._instance = instance;
        }

        public override string CommandsNamespace { get; } = "LevelCreation";

        public void Commit(List<PluginWeb_LevelMapping> obj)
        {
            this._instance.SaveMappingToTeklaModel(obj);
        }

        public bool RevertLevelMappingToLastUploadedState()
        {
            return this._instance.RevertMappingChanges();
        }

        public bool CanCommit(List<PluginWeb_LevelMapping> obj)
        {
            return this._instance.HasValidLevelMapping(obj);
        }

        public List<PluginWeb_LevelMapping> Initialize()
        {
            return this._instance.GetAllLevelMapping();
        }
    }
}

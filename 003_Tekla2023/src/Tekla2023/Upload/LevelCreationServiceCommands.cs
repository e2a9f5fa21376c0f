/*
 * Exposes level creation under the "LevelCreation" command namespace as a thin committer over
 * ILevelCreationService. Initialize returns the service's level creations, CanCommit asks the
 * service whether a list holds valid new creations, and Commit saves that list to the Tekla model.
 * Commit runs no CanCommit check itself, so a caller must validate first. A separate command asks
 * the service to revert to the last uploaded state and returns whether that succeeded.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    using Models;
    using System.Collections.Generic;

    [Commands]
    internal class LevelCreationServiceCommands : CommandsBase, ICommitter<List<PluginWeb_LevelCreation>, List<PluginWeb_LevelCreation>>    {
        private readonly ILevelCreationService _instance;

        internal LevelCreationServiceCommands(ILevelCreationService instance)
        {
            this._instance = instance;
        }

        public override string CommandsNamespace { get; } = "LevelCreation";

        public void Commit(List<PluginWeb_LevelCreation> obj)
        {
            this._instance.SaveToTeklaModel(obj);
        }

        public bool RevertLevelCreationToLastUploadedState()
        {
            return this._instance.RevertChanges();
        }

        public bool CanCommit(List<PluginWeb_LevelCreation> obj)
        {
            return this._instance.HasValidLevelNewCreations(obj);
        }

        public List<PluginWeb_LevelCreation> Initialize()
        {
            return this._instance.GetAllLevelCreations();
        }
    }
}

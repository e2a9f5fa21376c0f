/*
 * Exposes IFC configuration choices under the "IFCConfig" command namespace, keeping no state and
 * forwarding each call to the wrapped IfcUploadPlugin. Initialize lists the file names to pick
 * from, CanCommit asks the plugin whether a name is valid, Commit applies it as the configuration,
 * and GetCurrentlySelectedIFCConfig reports the plugin's project name.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    using System.Collections.Generic;

    [Commands]
    internal class IFCConfigurationServiceCommands : CommandsBase, ICommitter<string, List<string>>
    {
        private readonly IfcUploadPlugin _instance;

        internal IFCConfigurationServiceCommands(IfcUploadPlugin instance)
        {
            this._instance = instance;
        }

        public override string CommandsNamespace => "IFCConfig";

        public void Commit(string obj)
        {
            this._instance.ApplyIfcConfiguration(obj);
        }

        public bool CanCommit(string obj)
        {
            return this._instance.IsValidName(obj);
        }

        public List<string> Initialize()
        {
            return this._instance.GetFileNames();
        }

        public string GetCurrentlySelectedIFCConfig()
        {
            return this._instance.GetProjectName();
        }
    }
}

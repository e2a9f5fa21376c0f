/*
 * Exposes level mapping for a list of files under the "plugins.upload" namespace by forwarding to
 * the ILevelMappingService given to the constructor. CanCommit accepts any list.
 */
using System.Collections.Generic;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands
{
    internal class LevelMappingServiceCommands : CommandBase,
        ICommandSet<List<PluginWeb_File>,List<PluginWeb_File>>
    {
        private readonly ILevelMappingService _instance;

        internal LevelMappingServiceCommands(ILevelMappingService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => "plugins.upload";

        public void Commit(List<PluginWeb_File> obj) => _instance.Commit(obj);
        public bool CanCommit(List<PluginWeb_File> obj) => true;
        /// <summary>
        /// The initial file list comes from InitState; the list passed to Commit goes straight to
        /// the service.
        /// </summary>
        public List<PluginWeb_File> Initialize() => _instance.InitState();

        public List<PluginWeb_CustomColumn> GetSetupColumns() => _instance.GetSetupColumns();
    }
}

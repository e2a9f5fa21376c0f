using PluginCore.Shared.Interfaces;
using PluginCore.Upload.Internal.Backend;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
    internal class LevelMappingServiceCommands : ServiceCommands, ICommitHandler<List<PluginWeb_File>, List<PluginWeb_File>>
    {
        private readonly LevelMappingService _instance;

        internal LevelMappingServiceCommands(LevelMappingService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace { get; } = "PluginCore.Upload.Commands";

        public void Commit(List<PluginWeb_File> obj)
        {
            _instance.SaveLevelMappings(obj);
        }

        public bool CanCommit(List<PluginWeb_File> obj)
        {
            return true;
        }

        public List<PluginWeb_File> Initialize()
        {
            return _instance.GetSessionFiles();
        }

        public List<PluginWeb_CustomColumn> GetSetupColumns()
        {
            return _instance.GetPluginWebCustomColumns();
        }
    }
}

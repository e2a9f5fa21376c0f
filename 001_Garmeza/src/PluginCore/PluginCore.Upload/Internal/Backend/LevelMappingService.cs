using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;
using System.Linq;

namespace PluginCore.Upload.Internal.Backend
{
    /// <summary> The level step of the PluginCore upload (LevelMappingServiceCommands): holds the session's files and
    /// their columns; the page's mapped files replace the session's files of the same Guid. </summary>
    internal class LevelMappingService
    {
        private readonly List<PluginWeb_File> _sessionFiles;

        private readonly List<PluginWeb_CustomColumn> _columns;

        internal LevelMappingService(IEnumerable<PluginWeb_File> sessionFiles, IEnumerable<PluginWeb_CustomColumn> columns)
        {
            _sessionFiles = sessionFiles.ToList();
            _columns = columns.ToList();
        }

        public List<PluginWeb_File> GetSessionFiles()
        {
            return _sessionFiles.ToList();
        }

        public void SaveLevelMappings(List<PluginWeb_File> files)
        {
            foreach (PluginWeb_File file in files)
            {
                int index = _sessionFiles.FindIndex(f => f.Guid == file.Guid);
                if (index >= 0)
                {
                    _sessionFiles[index] = file;
                }
            }
        }

        public List<PluginWeb_CustomColumn> GetPluginWebCustomColumns()
        {
            return _columns.ToList();
        }
    }
}

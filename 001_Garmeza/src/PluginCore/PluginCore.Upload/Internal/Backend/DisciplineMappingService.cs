using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;
using System.Linq;

namespace PluginCore.Upload.Internal.Backend
{
    /// <summary> The discipline step of the PluginCore upload (DisciplineMappingServiceCommands): offers the disciplines,
    /// keeps the selection that the page commits, and the page's last selection until the commit clears it. </summary>
    internal class DisciplineMappingService
    {
        private readonly List<string> _disciplines;

        private PluginWeb_DisciplineSelection _viewCached;

        private PluginWeb_DisciplineSelection _selection;

        internal DisciplineMappingService(IEnumerable<string> disciplines, PluginWeb_DisciplineSelection viewCached = null)
        {
            _disciplines = disciplines.ToList();
            _viewCached = viewCached;
        }

        public List<string> GetAllDisciplines()
        {
            return _disciplines.ToList();
        }

        public void Commit(PluginWeb_DisciplineSelection obj)
        {
            _selection = obj;
        }

        public PluginWeb_DisciplineSelection GetViewCached()
        {
            return _viewCached;
        }

        public void ClearViewCache()
        {
            _viewCached = null;
        }
    }
}

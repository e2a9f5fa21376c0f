using PluginCore.Shared.Interfaces;
using PluginCore.Upload.Internal.Backend;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
    internal class DisciplineMappingServiceCommands : ServiceCommands, ICommitHandler<PluginWeb_DisciplineSelection, PluginWeb_DisciplineSelection>
    {
        private readonly DisciplineMappingService _instance;

        internal DisciplineMappingServiceCommands(DisciplineMappingService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace { get; } = "PluginCore.Upload.Commands";

        public List<string> GetAllDisciplines()
        {
            return _instance.GetAllDisciplines();
        }

        public void Commit(PluginWeb_DisciplineSelection obj)
        {
            _instance.Commit(obj);
            _instance.ClearViewCache();
        }

        public bool CanCommit(PluginWeb_DisciplineSelection obj)
        {
            return true;
        }

        public PluginWeb_DisciplineSelection Initialize()
        {
            var viewCached = _instance.GetViewCached();
            if (viewCached != null)
            {
                return viewCached;
            }

            var selection = new PluginWeb_DisciplineSelection();

            selection.Discipline = string.Empty;
            selection.SubDiscipline = string.Empty;
            selection.ConstantDiscipline = true;
            selection.ConstantSubDiscipline = false;
            selection.BlankSubDiscipline = true;

            selection.ConstantValueDiscipline = string.Empty;
            selection.ConstantValueSubDiscipline = string.Empty;

            return selection;
        }

        public List<PluginWeb_CustomColumn> GetSetupColumns()
        {
            return new List<PluginWeb_CustomColumn>();
        }
    }
}

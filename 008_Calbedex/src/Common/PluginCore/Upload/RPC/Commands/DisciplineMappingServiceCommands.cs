/*
 * Exposes discipline mapping under the "plugins.upload" namespace and forwards to the
 * IDisciplineMappingService given to the constructor. Initialize returns the saved selection, or a
 * default selection when none is stored, and Commit stores a selection and then writes a log
 * entry.
 */
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
    /// <summary>
    /// The same type serves as both the committed item and the initial state.
    /// </summary>
    internal class DisciplineMappingServiceCommands : CommandBase, ICommandSet<PluginWeb_DisciplineSelection, PluginWeb_DisciplineSelection>
    {
        private readonly IDisciplineMappingService _instance;

        internal DisciplineMappingServiceCommands(IDisciplineMappingService instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => "plugins.upload";

        public List<string> GetAllDisciplines() => _instance.GetDisciplines();
        public void Commit(PluginWeb_DisciplineSelection obj)
        {
            // The state is stored before AddLogEntry runs, so any log entry is written after the
            // new selection is in place.
            _instance.CommitState(obj);
            _instance.AddLogEntry();
        }
        /// <summary>
        /// Every selection is accepted; the argument is not inspected.
        /// </summary>
        public bool CanCommit(PluginWeb_DisciplineSelection obj) => true;

        public PluginWeb_DisciplineSelection Initialize()
        {
            var result = _instance.LoadState();
            if (result != null)
                return result;

            // When no state is saved, the default is a constant, blank discipline, with a
            // non-constant sub-discipline left blank.
            result = new PluginWeb_DisciplineSelection
            {
                Discipline = string.Empty,
                SubDiscipline = string.Empty,
                ConstantDiscipline = true,
                ConstantSubDiscipline = false,
                BlankSubDiscipline = true,
                ConstantValueDiscipline = string.Empty,
                ConstantValueSubDiscipline = string.Empty
            };
            return result;
        }

        /// <summary>
        /// Each call returns a new, empty list, so this set adds no setup columns.
        /// </summary>
        public List<PluginWeb_CustomColumn> GetSetupColumns() => new List<PluginWeb_CustomColumn>();
    }
}

/*
 * Mapping data source for discipline mapping, with each method forwarding to the DisciplineMapping
 * instance. It returns the files, the source and target disciplines as id/string pairs, the saved
 * and user-input mappings, and property values for given files. Commits and reverts pass through
 * with their bool results.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class DisciplineMappingServiceCommands : CommandsBase, IMappingDataSource
    {
        private readonly DisciplineMapping _instance;

        internal DisciplineMappingServiceCommands(DisciplineMapping instance) => _instance = instance;

        public override string CommandsNamespace => "DisciplineMappingServiceCommands";

        public List<PluginWeb_File> GetMappingFiles()
        {
            return _instance.GetMappingFiles();
        }

        public List<KeyValueRpc_IdString> GetSourceProperties()
        {
            // This is a static call, so the source list comes from DisciplineMapping itself and
            // does not depend on this instance.
            return DisciplineMapping.GetSourceDisciplines();
        }

        public List<KeyValueRpc_IdString> GetTargetProperties()
        {
            return _instance.GetTargetDisciplines();
        }

        /// <summary>
        /// The changes and the id/string mappings go together to ProcessDisciplines, whose bool is
        /// returned unchanged.
        /// </summary>
        public bool CommitDisciplineMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings)
        {
            return _instance.ProcessDisciplines(propertyChanges, mappings);
        }

        public List<KeyValueRpc_IdString> GetSavedMappings()
        {
            return _instance.GetPreviouslySavedMappings();
        }

        public bool RevertMappingToInitialState()
        {
            return _instance.RevertMapping();
        }

        public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
        {
            return _instance.GetUserInputSavedMappings();
        }

        public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId)
        {
            return _instance.TryGetPropertyValue(fileGuids, propertyName, propertyId);
        }
    }
}

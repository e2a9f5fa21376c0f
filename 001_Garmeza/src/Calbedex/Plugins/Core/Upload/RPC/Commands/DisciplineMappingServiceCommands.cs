/*
 * Feeds the discipline mapping view on the remote side from an UploadDataProvider. The drawing
 * files and target options come from the provider instance, while the source values come from its
 * static defaults. Commits, saved mappings and property lookups are forwarded unchanged.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [Commands]
    internal class DisciplineMappingServiceCommands : ServiceCommands, IFileMappingView
    {
        private readonly UploadDataProvider _instance;

        internal DisciplineMappingServiceCommands(UploadDataProvider instance)
        {
            _instance = instance;
        }

        public override string CommandsNamespace => ResourceStrings.LookupString(-337316732);

        public List<PluginWeb_File> GetMappingFiles()
        {
            return _instance.GetDrawingFiles();
        }

        public List<KeyValueRpc_IdString> GetSourceProperties()
        {
            return UploadDataProvider.CreateDefaultDisciplineValues();
        }

        public List<KeyValueRpc_IdString> GetTargetProperties()
        {
            return _instance.CreateDisciplineOptions();
        }

        public bool CommitDisciplineMapping(List<PluginWeb_PropertyChanges> propertyChanges,
            List<KeyValueRpc_IdString> mappings)
        {
            return _instance.CommitDisciplineMapping(propertyChanges, mappings);
        }

        public List<KeyValueRpc_IdString> GetSavedMappings()
        {
            return _instance.GetSelectedDisciplineValues();
        }

        /// <summary>
        /// Reverting is done by ApplyDisciplineMapping on the provider, and its boolean result is
        /// returned as it is.
        /// </summary>
        public bool RevertMappingToInitialState()
        {
            return _instance.ApplyDisciplineMapping();
        }

        /// <summary>
        /// Returns the provider's constant discipline values as the saved user-entered mappings.
        /// </summary>
        public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
        {
            return _instance.GetConstantDisciplineValues();
        }

        /// <summary>
        /// Passes the file GUIDs, property name and property id straight to the provider and
        /// returns its key-value pairs.
        /// </summary>
        public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName,
            LongId propertyId)
        {
            return _instance.GetPropertyValuesOnFiles(fileGuids, propertyName, propertyId);
        }
    }
}

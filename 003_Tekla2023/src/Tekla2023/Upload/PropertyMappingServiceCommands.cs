/*
 * Serves property mapping under the "PropertyMapping" command namespace as a mapping data source
 * over IPropertyMappingService, holding no state beyond that service. Read commands return the
 * mapping files, the source and target properties, the saved mappings and the saved user input
 * mappings, each passed through unchanged. CommitPropertyMapping sends property changes, mappings
 * and a name format index to the service and returns its result. The revert command and the per
 * file value lookup forward to service methods whose names differ from the command names that
 * callers use.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    using Client.Shared.Models;
    using Models;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;

    [Commands]
    internal class PropertyMappingServiceCommands : CommandsBase, IMappingDataSource
    {
        private readonly IPropertyMappingService _instance;

        internal PropertyMappingServiceCommands(IPropertyMappingService instance)
        {
            this._instance = instance;
        }

        public override string CommandsNamespace => "PropertyMapping";

        public List<PluginWeb_File> GetMappingFiles()
        {
            return this._instance.GetMappingFiles();
        }

        public List<KeyValueRpc_IdString> GetSourceProperties()
        {
            return this._instance.GetSourceProperties();
        }

        public bool CommitPropertyMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings, int nameFormatIndex)
        {
            // ToList hands the service a new list rather than the caller's own, and a null
            // mappings argument makes ToList throw before the service is called.
            return this._instance.CommitPropertyMapping(propertyChanges, mappings.ToList(), nameFormatIndex);
        }

        public List<KeyValueRpc_IdString> GetTargetProperties()
        {
            return this._instance.GetTargetProperties();
        }
        
        public List<KeyValueRpc_IdString> GetSavedMappings()
        {
            return this._instance.GetSavedMappings();
        }

        /// <summary>
        /// Callers use the name RevertMappingToInitialState, but the service method called is
        /// RevertMappingToLastSaveState.
        /// </summary>
        public bool RevertMappingToInitialState()
        {
            return this._instance.RevertMappingToLastSaveState();
        }

        public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
        {
            return this._instance.GetSavedUserInputMappings();
        }

        /// <summary>
        /// Forwards to GetUniqueTargetPropertiesValuesForFiles with the file GUIDs, the property
        /// name and its LongId, and returns the service's key and value string pairs.
        /// </summary>
        public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId)
        {
            return this._instance.GetUniqueTargetPropertiesValuesForFiles(
                fileGuids, propertyName, propertyId);
        }
    }
}

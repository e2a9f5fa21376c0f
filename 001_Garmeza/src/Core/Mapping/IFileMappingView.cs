/*
 * View over file property mapping: lists mapping files, source and target properties, and saved
 * and user-input mappings, reads a property's values on named files for an id, and reverts
 * mappings to their initial state.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IFileMappingView {
    List<PluginWeb_File> GetMappingFiles();

    List<KeyValueRpc_IdString> GetSourceProperties();

    List<KeyValueRpc_IdString> GetTargetProperties();

    List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> files, string property, LongId id);

    List<KeyValueRpc_IdString> GetSavedMappings();

    List<KeyValueRpc_IdString> GetSavedUserInputMappings();

    bool RevertMappingToInitialState();
}

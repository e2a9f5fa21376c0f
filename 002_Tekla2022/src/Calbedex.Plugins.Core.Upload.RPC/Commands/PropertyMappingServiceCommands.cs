/*
 * Implements IPropertyMappingProvider for property mapping. Each call is forwarded to the
 * same-named method on PropertyMappingService. It differs from the discipline variant in that its
 * commit also takes a name format index.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class PropertyMappingServiceCommands(PropertyMappingService instance) : ServiceCommands, IPropertyMappingProvider
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374182); }
    }

    #region GetMappingFiles

    public List<PluginWeb_File> GetMappingFiles()
    {
        return instance.GetMappingFiles();
    }

    #endregion GetMappingFiles

    #region GetSourceProperties

    public List<KeyValueRpc_IdString> GetSourceProperties()
    {
        return instance.GetSourceProperties();
    }

    #endregion GetSourceProperties

    #region CommitPropertyMapping

    public bool CommitPropertyMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings, int nameFormatIndex)
    {
        // ToList hands the service a new list, so adding or removing items there leaves the
        // caller's list untouched, although the elements themselves are shared. A null mappings
        // list throws here, before the service is called. The name format index is passed on
        // unchanged.
        return instance.CommitPropertyMapping(propertyChanges, mappings.ToList(), nameFormatIndex);
    }

    #endregion CommitPropertyMapping

    #region GetTargetProperties

    public List<KeyValueRpc_IdString> GetTargetProperties()
    {
        return instance.GetTargetProperties();
    }

    #endregion GetTargetProperties

    #region GetSavedMappings

    public List<KeyValueRpc_IdString> GetSavedMappings()
    {
        return instance.GetSavedMappings();
    }

    #endregion GetSavedMappings

    #region RevertMappingToInitialState

    public bool RevertMappingToInitialState()
    {
        // The service's own revert is called, and its bool result is returned unchanged.
        return instance.RevertMappingToInitialState();
    }

    #endregion RevertMappingToInitialState

    #region GetSavedUserInputMappings

    public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
    {
        // Saved user-input mappings come straight from the service, with no change here.
        return instance.GetSavedUserInputMappings();
    }

    #endregion GetSavedUserInputMappings

    #region GetPropertyValuesOnFiles

    public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId)
    {
        // File guids, property name and id are passed through, and the service's result is
        // returned as is.
        return instance.GetPropertyValuesOnFiles(fileGuids, propertyName, propertyId);
    }

    #endregion GetPropertyValuesOnFiles
}

/*
 * Implements IPropertyMappingProvider for discipline mapping by forwarding each call to
 * PluginUploadController. Mapping files are the controller's drawing files, source keys are the
 * discipline keys, and target keys are the sub-discipline keys. Saved mappings and saved
 * user-input mappings come from the discipline values and the constant discipline values. The
 * commit goes through CommitDisciplineMapping, which takes no name format index.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class DisciplineMappingServiceCommands(PluginUploadController instance) : ServiceCommands, IPropertyMappingProvider
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374182); }
    }

    #region GetMappingFiles

    public List<PluginWeb_File> GetMappingFiles()
    {
        return instance.GetDrawingFiles();
    }

    #endregion GetMappingFiles

    #region GetSourceProperties

    public List<KeyValueRpc_IdString> GetSourceProperties()
    {
        // Source keys come from a static method, so they do not depend on the injected controller
        // instance.
        return PluginUploadController.GetDisciplineKeys();
    }

    #endregion GetSourceProperties

    #region GetTargetProperties

    public List<KeyValueRpc_IdString> GetTargetProperties()
    {
        return instance.GetSubDisciplineKeys();
    }

    #endregion GetTargetProperties

    #region CommitPropertyMapping

    public bool CommitDisciplineMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings)
    {
        return instance.CommitDisciplineMapping(propertyChanges, mappings);
    }

    #endregion CommitPropertyMapping

    #region GetSavedMappings

    public List<KeyValueRpc_IdString> GetSavedMappings()
    {
        // Saved mappings are the controller's current discipline values.
        return instance.GetDisciplineValues();
    }

    #endregion GetSavedMappings

    #region RevertMappingToInitialState

    public bool RevertMappingToInitialState()
    {
        // The revert is carried out by SaveDisciplineSelection, and its bool result is passed back
        // unchanged.
        return instance.SaveDisciplineSelection();
    }

    #endregion RevertMappingToInitialState

    #region GetSavedUserInputMappings

    public List<KeyValueRpc_IdString> GetSavedUserInputMappings()
    {
        // Saved user-input mappings are the controller's constant discipline values.
        return instance.GetConstantDisciplineValues();
    }

    #endregion GetSavedUserInputMappings

    #region GetPropertyValuesOnFiles

    public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId)
    {
        // File guids, property name and id are all passed straight through, with no filtering
        // here.
        return instance.GetPropertyValuesOnFiles(fileGuids, propertyName, propertyId);
    }

    #endregion GetPropertyValuesOnFiles
}

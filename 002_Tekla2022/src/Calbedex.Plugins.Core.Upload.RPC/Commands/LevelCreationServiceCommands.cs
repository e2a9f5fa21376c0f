/*
 * Commit handler over a list of level creations, backed by LevelCreationUploader. Initialize gets
 * the list, CanCommit validates the whole list, and Commit applies it as export selections. The
 * revert command clears the uploader's selections and returns the bool result of that call.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class LevelCreationServiceCommands(LevelCreationUploader instance) : ServiceCommands, ICommitHandler<List<PluginWeb_LevelCreation>, List<PluginWeb_LevelCreation>>
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374182); }
    }

    #region Commit

    public void Commit(List<PluginWeb_LevelCreation> obj)
    {
        instance.ApplyExportSelections(obj);
    }

    #endregion Commit

    #region RevertLevelMappingToLastUploadedState

    public bool RevertLevelCreationToLastUploadedState()
    {
        // The revert is done by ClearSelections, whose bool result is returned as is.
        return instance.ClearSelections();
    }

    #endregion RevertLevelMappingToLastUploadedState

    #region CanCommit

    public bool CanCommit(List<PluginWeb_LevelCreation> obj)
    {
        // The whole list goes to ValidateLevels in a single call.
        return instance.ValidateLevels(obj);
    }

    #endregion CanCommit

    #region Initialize

    public List<PluginWeb_LevelCreation> Initialize()
    {
        return instance.GetLevelCreations();
    }

    #endregion Initialize
}

/*
 * Commit handler over a list of level mappings, backed by LevelMappingImporter. Initialize loads
 * the mappings, CanCommit validates the whole list, and Commit applies it. The revert command
 * calls SyncLevelMappings and returns its bool result.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class LevelMappingServiceCommands(LevelMappingImporter instance) : ServiceCommands, ICommitHandler<List<PluginWeb_LevelMapping>, List<PluginWeb_LevelMapping>>
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374182); }
    }

    #region Commit

    public void Commit(List<PluginWeb_LevelMapping> obj)
    {
        instance.ApplyLevelMappings(obj);
    }

    #endregion Commit

    #region RevertLevelMappingToLastUploadedState

    public bool RevertLevelMappingToLastUploadedState()
    {
        // The revert is done by SyncLevelMappings, and its bool result is returned unchanged.
        return instance.SyncLevelMappings();
    }

    #endregion RevertLevelMappingToLastUploadedState

    #region CanCommit

    public bool CanCommit(List<PluginWeb_LevelMapping> obj)
    {
        // The whole list goes to ValidateLevelMappings in a single call.
        return instance.ValidateLevelMappings(obj);
    }

    #endregion CanCommit

    #region Initialize

    public List<PluginWeb_LevelMapping> Initialize()
    {
        return instance.LoadLevelMappings();
    }

    #endregion Initialize
}

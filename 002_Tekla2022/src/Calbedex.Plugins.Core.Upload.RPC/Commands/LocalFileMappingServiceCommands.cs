/*
 * Commit handler over local file mapping entries, backed by FileMappingUploader. Initialize gets
 * the mappings, CanCommit requires every entry to have a selection, and Commit passes the list to
 * SplitAndSave. A further getter returns the uploader's local path.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class LocalFileMappingServiceCommands(FileMappingUploader instance) : ServiceCommands,
    ICommitHandler<List<PluginWeb_LocalFileMappingData>, List<PluginWeb_LocalFileMappingData>>
{
    public override string CommandsNamespace
    {
        get { return StringPool.GetString(744374182); }
    }

    #region Initialize

    public List<PluginWeb_LocalFileMappingData> Initialize()
    {
        return instance.GetMappings();
    }

    #endregion Initialize

    #region GetBuildingName

    public string GetBuildingName()
    {
        // Returns the uploader's local path string, not a value computed from building data.
        return instance.GetLocalPath();
    }

    #endregion GetBuildingName

    #region CanCommit

    public bool CanCommit(List<PluginWeb_LocalFileMappingData> commitFiles)
    {
        // The commit is allowed only when AllHaveSelectedEntry accepts the whole list.
        return instance.AllHaveSelectedEntry(commitFiles);
    }

    #endregion CanCommit

    #region Commit

    public void Commit(List<PluginWeb_LocalFileMappingData> commitFiles)
    {
        // SplitAndSave receives the same list that CanCommit checked.
        instance.SplitAndSave(commitFiles);
    }

    #endregion Commit
}

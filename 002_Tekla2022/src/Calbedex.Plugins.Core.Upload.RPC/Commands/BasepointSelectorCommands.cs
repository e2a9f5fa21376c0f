/*
 * Exposes basepoint selection as a commit handler over the injected BasepointService. Initialize
 * lists the basepoints, CanCommit decides whether a chosen basepoint may be applied, and Commit
 * passes it to SetBasepoint. CanCommit asks the user for a Yes/No confirmation when a dummy
 * basepoint exists and the chosen one has a different Id. Two further getters return the dummy
 * basepoint as the current one and the last uploaded basepoint.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class BasepointSelectorCommands(BasepointService instance) : ServiceCommands, ICommitHandler<PluginWeb_Basepoint, List<PluginWeb_Basepoint>>
{
    public override string CommandsNamespace
    {
        // The namespace is read from the string pool by numeric key, and several command classes
        // here use this same key.
        get { return StringPool.GetString(744374182); }
    }

    #region Commit

    public void Commit(PluginWeb_Basepoint obj)
    {
        instance.SetBasepoint(obj);
    }

    #endregion Commit

    #region CanCommit

    public bool CanCommit(PluginWeb_Basepoint obj)
    {
        // A null object or an empty Id is rejected before the service is asked anything.
        if (obj == null || string.IsNullOrEmpty(obj.Id))
            return false;

        if (!instance.IsDummyBasepointValid(obj))
            return false;

        var dummy = instance.GetDummyBasepoint();
        // The dialog appears only when a dummy exists and its Id differs from the chosen one. A
        // matching Id, or no dummy at all, goes straight to true.
        if (dummy is not null && obj.Id != dummy.Id)
        {
            var answer = MessageBoxService.ShowDialog(
                string.Empty,
                CommandFactory.CanCommitErrorTitle.Localize(),
                CommandFactory.CanCommitErrorMessage.Localize(),
                CommandFactory.CanCommitErrorOptionYes.LocalizeOption(),
                CommandFactory.CanCommitErrorOptionNo.LocalizeOption());

            // A dismissed dialog (a null answer) is treated the same as No. Any other choice falls
            // through and allows the commit.
            if (answer is null || (answer is not null && answer == MessageBoxChoice.No))
                return false;
        }

        return true;
    }

    #endregion CanCommit

    #region Initialize

    public List<PluginWeb_Basepoint> Initialize()
    {
        return instance.GetBasepoints();
    }

    #endregion Initialize

    #region GetCurrentlySelectedBasepoint

    public PluginWeb_Basepoint GetCurrentBasepoint()
    {
        // The dummy basepoint is reported as the current one, so this can return null when the
        // service has none.
        return instance.GetDummyBasepoint();
    }

    #endregion GetCurrentlySelectedBasepoint

    #region GetLastUploadedBasepoint

    public PluginWeb_Basepoint GetLastUploadedBasepoint()
    {
        return instance.GetLastUploadedBasepoint();
    }

    #endregion GetLastUploadedBasepoint
}

/*
 * Commit handler for choosing an IFC configuration by name. Initialize lists asset names from
 * IfcConfigurationProvider, and CanCommit and Commit pass the chosen string to validation and
 * assignment. The current selection is reported as the provider's current project name.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands;

[Calbedex.Plugins.Core.Comments.Commands]
internal class IFCConfigurationServiceCommands(IfcConfigurationProvider instance) : ServiceCommands, ICommitHandler<string, List<string>>
{
    public override string CommandsNamespace
    {
        // This string-pool key differs from the one most command classes here share.
        get { return StringPool.GetString(744373248); }
    }

    #region Commit

    public void Commit(string obj)
    {
        instance.AssignIfcConfiguration(obj);
    }

    #endregion Commit

    #region CanCommit

    public bool CanCommit(string obj)
    {
        return instance.IsValidConfiguration(obj);
    }

    #endregion CanCommit

    #region Initialize

    public List<string> Initialize()
    {
        return instance.GetAssetNames();
    }

    #endregion Initialize

    #region GetCurrentlySelectedIFCConfig

    public string GetCurrentlySelectedIFCConfig()
    {
        // The current selection is whatever GetCurrentProjectName returns.
        return instance.GetCurrentProjectName();
    }

    #endregion GetCurrentlySelectedIFCConfig
}

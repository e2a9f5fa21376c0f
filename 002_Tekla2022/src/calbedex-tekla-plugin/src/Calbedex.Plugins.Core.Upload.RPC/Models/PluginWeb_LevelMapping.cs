/*
 * Pairs a source level with a chosen Calbedex level for upload. The constructor copies the name,
 * the guid, the elevation (from GetScale), the tags and the parsed description from an
 * UploadModel.
 */
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;


namespace Calbedex.Plugins.Core.Upload.RPC.Models;

internal class PluginWeb_LevelMapping : PluginWeb_LevelDataShared
{
    public BoxPropertyDropdown CalbedexLevels           { get; set; }
    public string              NewLevelName          { get; set; }
    public ServerEntry         SelectedCalbedexLevel    { get; set; }
    public bool                IsMappedInitially     { get; set; }


    public PluginWeb_LevelMapping(UploadModel level)
    {
        Name  = level.Name;
        Guid  = level.Guid;
        Elevation   = level.GetScale();
        SourceGuids = level.Tags;
        // The level dropdown starts null and is not filled in this constructor.
        CalbedexLevels = null;
        SelectedCalbedexLevel = level.ParsedDescription;
        IsMappedInitially  = level.GetPublished();
        // A pending level starts as not chosen for export, and a level that is not pending starts
        // as chosen.
        IsChosenForExport  = !level.GetPending();
        // Every mapping starts disabled, whatever the state of the source level.
        IsEnabled          = false;
    }
}

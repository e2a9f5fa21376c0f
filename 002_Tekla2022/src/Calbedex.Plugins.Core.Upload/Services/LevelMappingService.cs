/*
 * Builds level-mapping rows from cached upload models and the server's level list, checks the
 * user's choices, and applies them by setting flags on each model and updating the settings
 * store's LevelState. LoadLevelMappings and ValidateLevelMappings each fetch the server list into
 * _teklaWebCalbedexLevelService. ApplyLevelMapping reads that field for entries that pick an
 * existing level, so one of those two must have run first on the same instance. After a model
 * changes, CollectChangedFiles picks the views and drawings tied to it. Files the file plugin
 * accepts are queued for upload in one batch, and SyncLevelMappings replays stored level state the
 * same way.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LevelMappingImporter : IInfoProvider
{
    private readonly UploadPluginBase _pluginModel;
    private readonly ILevelMapper _calbedexLevelService;
    /// <summary>
    /// Not readonly because every Load or Validate call replaces it with a fresh server result.
    /// </summary>
    private ItemLists _teklaWebCalbedexLevelService;
    /// <summary>
    /// Native file GUIDs chosen by the user; an empty list enables every mapping in
    /// FillWithUserSetproperties.
    /// </summary>
    private readonly List<string> _selectedFileGuids;

    public LevelMappingImporter(UploadPluginBase services, List<string> selectedFileGuids)
    {
        _pluginModel = services;
        _calbedexLevelService = new LevelMapper();
        _selectedFileGuids = selectedFileGuids;
    }

    /// <summary>
    /// ApplyLevelMapping spots this entry by comparing Key against a freshly built entry. Id is
    /// null because the entry names no existing server level.
    /// </summary>
    public static BoxPropertyDropdownEntry CreateNewLevelEntry()
    {
        return new BoxPropertyDropdownEntry
        {
            DisplayValue = CommandFactory.NewLevelCommand.GetDisplayName(),
            Key = CommandFactory.NewLevelCommand.GetIdentifier().GetHashCode().ToString(),
            Id = null
        };
    }

    public static BoxPropertyDropdownEntry CreateKeepLevelEntry()
    {
        return new BoxPropertyDropdownEntry
        {
            DisplayValue = CommandFactory.KeepLevelCommand.GetDisplayName(),
            Key = CommandFactory.KeepLevelCommand.GetIdentifier().GetHashCode().ToString(),
            Id = null
        };
    }

    /// <summary>
    /// The command list is set on the request first and then handed by ref to CollectItems, which
    /// may add more commands.
    /// </summary>
    public DrawingRequest GetInfo()
    {
        var msg = new DrawingRequest();
        msg.SetLabel(StringPool.GetString(744377668));
        msg.SetRows(550);
        msg.SetDepth(700);
        msg.SetColumns(500);
        msg.SetLevel(600);
        msg.SetHandle(_pluginModel.GetHandle());

        // The description URI is the session id plus fixed path parts, joined with a fixed
        // separator.
        var baseUri = _pluginModel.GetSessionId() + StringPool.GetString(744420579);

        var cmd = new List<ServiceCommands>();
        cmd.Add(new LevelMappingServiceCommands(this));

        msg.SetDescription(new Uri(string.Join(StringPool.GetString(744416573), new[] { baseUri, StringPool.GetString(744377715) })).ToString());
        msg.SetItems(cmd);
        _pluginModel.CollectItems(ref cmd);

        return msg;
    }

    /// <summary>
    /// Order matters here: the models are read from the settings store, the server levels are
    /// fetched and kept for ApplyLevelMapping, the mapper pairs them, and only then are rows
    /// enabled.
    /// </summary>
    public List<PluginWeb_LevelMapping> LoadLevelMappings()
    {
        var cachedNativeFiles = CollectUploadModels(_pluginModel.GetSettingsStore());

        _teklaWebCalbedexLevelService = ReportHelpers.BuildUploadResult(_pluginModel.GetProject().GetAccount().GetApiClient(), _pluginModel.GetSettingsStore());

        var LevelMappings = _calbedexLevelService.CreateMappings(cachedNativeFiles, _teklaWebCalbedexLevelService.GetPrimaryItems());

        FillWithUserSetproperties(LevelMappings);

        return LevelMappings;
    }

    public bool ValidateLevelMappings(List<PluginWeb_LevelMapping> _calbedexLevelsPerModelGuid)
    {
        // Passed empty to BuildReport; the result is judged only by the report text, not by this
        // list.
        var duplicatedPairList = new List<KeyValuePair<string, double>>();
        _teklaWebCalbedexLevelService = ReportHelpers.BuildUploadResult(_pluginModel.GetProject().GetAccount().GetApiClient(), _pluginModel.GetSettingsStore());
        var LatestMapping = _teklaWebCalbedexLevelService.GetPrimaryItems();

        var builder = _calbedexLevelService.BuildReport(_calbedexLevelsPerModelGuid, LatestMapping, duplicatedPairList);

        // An empty report means no problems, so nothing is shown.
        if (builder.Length <= 0)
        {
            return true;
        }
        _pluginModel.GetTransport().ShowNotification(builder.ToString(), MessageDispatcher.NotificationKind.warning, 10_000);
        return false;
    }

    public void ApplyLevelMappings(List<PluginWeb_LevelMapping> _calbedexLevelsPerModelGuid)
    {
        var newFilesList = new List<PluginWeb_File>();

        var cachedNativeFiles = CollectUploadModels(_pluginModel.GetSettingsStore());

        // Mappings whose Guid matches no cached model are logged and skipped; changed files from
        // all the others are gathered and queued together.
        foreach (var _newLevel in _calbedexLevelsPerModelGuid)
        {
            var uploadModel = cachedNativeFiles.Find(x => x.Guid == _newLevel.Guid);
            if (uploadModel == null)
            {
                Logger.LogInfo(StringPool.GetString(744377753) + _newLevel.Guid + StringPool.GetString(744377772), null);
                continue;
            }
            ApplyLevelMapping(_newLevel, uploadModel);
            CollectChangedFiles(uploadModel, newFilesList);
        }
        if (newFilesList.Any())
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744377498), newFilesList.Count), null);
            _pluginModel.QueueFilesForUpload(newFilesList);
        }
    }

    private void ApplyLevelMapping(PluginWeb_LevelMapping _newLevel, UploadModel _file)
    {
        var newLevelModelExguid = _newLevel.CalbedexLevels.SelectedEntry;

        // Any earlier state is cleared first, so re-applying a mapping never leaves a stale
        // LevelState entry or pending flag.
        _pluginModel.GetSettingsStore().LevelState.Remove(_file.Guid);
        _file.SetPending(false);

        // Both the new and keep choices cache a fresh server entry keyed by the file Guid, with
        // the elevation passed to SetTimeout. For example, New gives pending false and included
        // true with no LevelState entry, while Keep gives pending true and included false with the
        // Guid re-added to LevelState.
        if (newLevelModelExguid.Key == CreateNewLevelEntry().Key || newLevelModelExguid.Key == CreateKeepLevelEntry().Key)
        {
            var calbedexLevelToAdd = new ServerEntry
            {
                Name = _newLevel.NewLevelName
            };
            calbedexLevelToAdd.SetTimeout(_newLevel.Elevation);
            calbedexLevelToAdd.SetDescription(_file.Guid);
            calbedexLevelToAdd.SetPath(null);
            calbedexLevelToAdd.SetHost(null);
            calbedexLevelToAdd.SetOwner(AuthOptions.New);
            LevelMapper.SetCachedLevel(calbedexLevelToAdd.GetDescription(), calbedexLevelToAdd);
            _file.SetIncluded(true);

            if (newLevelModelExguid.Key == CreateKeepLevelEntry().Key)
            {
                _file.SetPending(true);
                _file.SetIncluded(false);
                _pluginModel.GetSettingsStore().LevelState.Add(_file.Guid);
            }
        }
        else
        {
            // Matches the server level whose description equals the chosen entry's Id; if none
            // matches, the model's description stays unchanged but it is still excluded.
            var calbedexLevel = _teklaWebCalbedexLevelService.GetPrimaryItems().Find(x => x.GetDescription() == newLevelModelExguid.Id);
            if (calbedexLevel != null)
            {
                _file.SetDescription(calbedexLevel.GetDescription());
            }
            _file.SetIncluded(false);
        }
    }

    /// <summary>
    /// Only views and drawings are considered, and they are tested against every tag of the model.
    /// </summary>
    private void CollectChangedFiles(UploadModel _model, List<PluginWeb_File> _uploadFiles)
    {
        var viewsAndDrawings = _pluginModel.GetSettingsStore().Files.FindAll(x => x.FileAssetType == ResourceKind.View || x.FileAssetType == ResourceKind.Drawing);
        var filePlugin = _pluginModel.GetSettingsStore().FindPlugin(x => (long)x.GetTypeId() == -995L);

        foreach (var file in viewsAndDrawings)
        {
            var drawingHandled = false;
            // A view is processed once for each tag equal to its NativeFileGuid. A drawing is
            // handled only on the first tag pass, because drawingHandled is set before its checks,
            // including the skip paths.
            foreach (string tag in _model.Tags)
            {
                string log = string.Empty;
                if (file.FileAssetType == ResourceKind.View && file.NativeFileGuid == tag)
                {
                    if (filePlugin.ProcessFile(_pluginModel, file, _model.Guid, ref log))
                    {
                        _uploadFiles.Add(file);
                    }
                }
                else if (file.FileAssetType == ResourceKind.Drawing && !drawingHandled)
                {
                    drawingHandled = true;
                    var settings = _pluginModel.GetFileStore().FindByGuid(file.NativeFileGuid);
                    // Drawings whose file-store entry is missing or has no items are skipped.
                    if (settings?.GetItems() == null || settings?.GetItems().Count == 0)
                    {
                        continue;
                    }
                    var targetName = AssetGuidResolver.Resolve(file);
                    if (targetName == string.Empty)
                    {
                        continue;
                    }
                    // The drawing is accepted only if the item whose Guid equals the resolved name
                    // has a Title equal to the model Guid, and the plugin then processes it
                    // successfully.
                    if (settings.GetItems().Find(x => x.Guid == targetName)?.Title == _model.Guid && filePlugin.ProcessFile(_pluginModel, file, _model.Guid, ref log))
                    {
                        _uploadFiles.Add(file);
                    }
                }
                // Any log text the plugin wrote is recorded as an error, whether or not the file
                // was accepted.
                if (!string.IsNullOrEmpty(log))
                {
                    Logger.LogError(string.Concat(StringPool.GetString(744377403), file.FileName, StringPool.GetString(744377471), file.NativeFileGuid, StringPool.GetString(744377453), log), null);
                }
            }
        }
    }

    private void FillWithUserSetproperties(List<PluginWeb_LevelMapping> levelMappings)
    {
        // With no selection, every row is enabled. Otherwise only rows linked to a selected file
        // are enabled, and all other rows keep the IsEnabled value the mapper gave them.
        if (_selectedFileGuids.Count == 0)
        {
            levelMappings.ForEach(x => x.IsEnabled = true);
        }
        else
        {
            foreach (var let in _pluginModel.GetSettingsStore().
            Files.Where(@add => _selectedFileGuids.Contains(@add.NativeFileGuid)).ToList())
            {

                var file = _pluginModel.GetFileStore().FindByGuid(let.NativeFileGuid);

                PluginWeb_LevelMapping map = null;

                if (file == null) continue;

                // A view row is found through its file-store Guid in SourceGuids. A drawing row is
                // found by matching the row Guid to a property value read from the file.
                if (let.FileAssetType == ResourceKind.View)
                {
                    map = levelMappings.Find(x => x.SourceGuids.Exists(y => y == file.Guid));
                }
                if (let.FileAssetType == ResourceKind.Drawing)
                {
                    var exguid = ReportHelpers.FindPropertyValue(file, let);
                    map = levelMappings.Find(x => x.Guid == exguid);
                }

                if (map != null)
                {
                    map.IsEnabled = true;
                }
            }
        }
    }

    public bool SyncLevelMappings()
    {
        // The ?. on _pluginModel cuts off the whole chain, so a null plugin model also returns
        // false here.
        FilePluginBase rvbFileToMatch = _pluginModel?.GetSettingsStore().FindPlugin(x => (long)x.GetTypeId() == -995L);
        if (rvbFileToMatch == null) return false;

        var cachedNativeFiles = CollectUploadModels(_pluginModel.GetSettingsStore());
        var newFilesList = new List<PluginWeb_File>();

        // Scale, description, published, pending and included are copied from each stored entry
        // onto the cached model with the same Guid; entries with no cached match are ignored.
        foreach (KeyValuePair<string, UploadModel> loadedModel in _pluginModel.GetSettingsStore().LevelState.Entries)
        {
            var match = cachedNativeFiles.Find(x => x.Guid == loadedModel.Key);
            if (match != null)
            {
                match.SetScale(loadedModel.Value.GetScale());
                match.SetDescription(loadedModel.Value.GetDescription());
                match.SetPublished(loadedModel.Value.GetPublished());
                match.SetPending(loadedModel.Value.GetPending());
                match.SetIncluded(loadedModel.Value.GetIncluded());

                CollectChangedFiles(match, newFilesList);
            }
        }
        if (newFilesList.Any())
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744377498), newFilesList.Count), null);
            _pluginModel.QueueFilesForUpload(newFilesList);
        }

        Logger.LogInfo(StringPool.GetString(744378350), null);
        // True means the file plugin was found, even when nothing was queued.
        return true;
    }
}

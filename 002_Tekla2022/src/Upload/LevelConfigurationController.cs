/*
 * Builds the level-selection page for the upload web interface and handles its round trips.
 * GetInfo sets up the page description and its command list. GetLevelCreations merges the model's
 * levels with the levels already in the server project into rows with enabled, existing and chosen
 * flags. ValidateLevels rejects elevation clashes among rows chosen for new export, and
 * ApplyExportSelections or ClearSelections write the choices back as active flags. Each changed
 * level's first source GUID is queued as a file key, and ExportLevelsToSketchfabFiles reprocesses
 * each matching model file with its active level labels and uploads the successful ones in one
 * batch.
 */
#region - Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

#endregion

/// <summary>
/// Controller handling the mapping and logic for levels/elevations in the export process.
/// Acts as the middleman between the Tekla model data and the UI representation.
/// </summary>
internal sealed partial class LevelCreationUploader : IInfoProvider
{
    /// <summary>
    /// Supplies the handle, session id, settings store, project, transport and upload calls used by
    /// every method here.
    /// </summary>
    private readonly UploadPluginBase _TeklaPresenter;
    /// <summary>
    /// First source GUIDs of the models picked for upload; an empty list turns off the per-model
    /// filtering in GetLevelCreations.
    /// </summary>
    private readonly List<string> _selectedSourceGuids;

    public LevelCreationUploader(UploadPluginBase teklaPresenter, List<string> selectedSourceGuids)
    {
        _TeklaPresenter = teklaPresenter;
        _selectedSourceGuids = selectedSourceGuids;
    }

    /// <summary>
    /// Initializes the necessary data and builds the skeleton for the Level Creation web interface.
    /// </summary>
    public DrawingRequest GetInfo()
    {
        DrawingRequest levelCommunicationConfiguration = new DrawingRequest();
        levelCommunicationConfiguration.SetLabel(StringPool.GetString(744378335));
        levelCommunicationConfiguration.SetRows(600);
        levelCommunicationConfiguration.SetDepth(1000);
        levelCommunicationConfiguration.SetColumns(500);
        levelCommunicationConfiguration.SetLevel(600);
        levelCommunicationConfiguration.SetHandle(_TeklaPresenter.GetHandle());

        // Base of the page address: the session id with a pooled suffix appended.
        string levelCreationUrl = _TeklaPresenter.GetSessionId() + StringPool.GetString(744420579);

        List<ServiceCommands> levelCommunicationCommands = new List<ServiceCommands>();
        // The command object is given this uploader and becomes the first entry of the list handed
        // to the page.
        LevelCreationServiceCommands levelCreationCommands = new LevelCreationServiceCommands(this);
        levelCommunicationCommands.Add(levelCreationCommands);

        // The address parts are joined with a pooled separator and parsed by Uri, so text that
        // isn't a valid absolute URI throws UriFormatException here; the normalized text becomes
        // the description.
        levelCommunicationConfiguration.SetDescription(new Uri(string.Join(StringPool.GetString(744416573), new string[] { levelCreationUrl, StringPool.GetString(744378315) })).ToString());
        levelCommunicationConfiguration.SetItems(levelCommunicationCommands);
        _TeklaPresenter.CollectItems(ref levelCommunicationCommands);
        return levelCommunicationConfiguration;
    }

    /// <summary>
    /// Returns levels from the Tekla model which can be exported.
    /// </summary>
    public List<PluginWeb_LevelCreation> GetLevelCreations()
    {
        List<PluginWeb_LevelCreation> levels = new List<PluginWeb_LevelCreation>();

        // Every level the settings store knows, active or not; each one can become a row below.
        List<FileEntry> allLevels = GetLevels(_TeklaPresenter.GetSettingsStore());

        // Retrieve all active levels from the Tekla model
        List<FileEntry> modelLevels = allLevels
            .Where(level => level.IsActive())
            .ToList();

        // Levels already in the server project, rebuilt from the project file on each call;
        // entries without a GetTimeout() value are skipped wherever they are compared.
        List<ServerEntry> allLevelsFromCalbedex =
            ReportHelpers.BuildUploadResult(
                _TeklaPresenter.GetProject().GetProjectInfo().GetProjectFile(),
                _TeklaPresenter.GetSettingsStore()
            ).GetFacilitiesAndLevels();

        // For each level retrieved, create a data object for web UI
        foreach (FileEntry teklaExportLevel in allLevels)
        {
            // Rows start enabled and not existing, and are chosen exactly when the model level is
            // active.
            PluginWeb_LevelCreation currentLevel = new PluginWeb_LevelCreation
            {
                Elevation = teklaExportLevel.Elevation(),
                Name = teklaExportLevel.Name,
                Guid = teklaExportLevel.Guid,
                SourceModelFileName = teklaExportLevel.NameOfModelFile(),
                SourceGuids = teklaExportLevel.SourceGuids,
                IsChosenForExport = teklaExportLevel.IsActive(),
                IsEnabled = true,
                IsExisting = false
            };

            foreach (ServerEntry calbedexLevel in allLevelsFromCalbedex)
            {
                // Any server level at a close elevation disables the row, even under another name;
                // only a match by AreEqualMatches on name and elevation also marks it existing and
                // unchosen, and ends the search.
                if (calbedexLevel.GetTimeout().HasValue &&
                    ReportHelpers.AreClose(teklaExportLevel.Elevation(),
                        calbedexLevel.GetTimeout().Value))
                {
                    currentLevel.IsEnabled = false;
                    if (ReportHelpers.AreEqualMatches(teklaExportLevel.Name,
                            teklaExportLevel.Elevation(),
                            calbedexLevel.Name, calbedexLevel.GetTimeout().Value))
                    {
                        currentLevel.IsExisting = true;
                        currentLevel.IsChosenForExport = false;
                        break;
                    }
                }
            }

            // Levels of models that are not selected are only kept when chosen for export, and then disabled
            if (_selectedSourceGuids.Count > 0 &&
                !_selectedSourceGuids.Contains(teklaExportLevel.SourceGuids.FirstOrDefault()) &&
                !currentLevel.IsExisting)
            {
                // Example: with models A and B selected, an inactive level of model C is dropped,
                // while an active one is kept as a disabled, still-chosen row. Existing rows
                // bypass this filter.
                if (!currentLevel.IsChosenForExport)
                    continue;
                currentLevel.IsEnabled = false;
            }

            // If an active level already has the same elevation, only allow one of them to be exported
            foreach (FileEntry activeLevel in modelLevels)
            {
                // Compared only against active levels with a different Guid, so an inactive level
                // near an active one is disabled too, and two active levels at close elevations
                // disable each other.
                if (activeLevel.Guid != teklaExportLevel.Guid &&
                    ReportHelpers.AreClose(teklaExportLevel.Elevation(),
                        activeLevel.Elevation()))
                {
                    currentLevel.IsEnabled = false;
                    break;
                }
            }

            levels.Add(currentLevel);
        }

        // Add empty levels from Calbedex project
        foreach (ServerEntry calbedexLevel in allLevelsFromCalbedex)
        {
            // Server levels matching none of the rows built so far are appended as existing,
            // disabled, unchosen rows; their Guid comes from GetDescription(), and they carry no
            // model file name and a single empty source GUID.
            if (calbedexLevel.GetTimeout().HasValue)
            {
                bool levelIsNew = true;

                foreach (PluginWeb_LevelCreation currentDalLevel in levels)
                {
                    // The scan continues after a match; one match is enough to keep the server
                    // level out.
                    if (ReportHelpers.AreEqualMatches(currentDalLevel.Name, currentDalLevel.Elevation, calbedexLevel.Name, calbedexLevel.GetTimeout().Value))
                    {
                        levelIsNew = false;
                    }
                }

                if (levelIsNew)
                {
                    levels.Add(new PluginWeb_LevelCreation
                    {
                        Elevation = calbedexLevel.GetTimeout().Value,
                        Name = calbedexLevel.Name,
                        Guid = calbedexLevel.GetDescription(),
                        IsChosenForExport = false,
                        IsEnabled = false,
                        IsExisting = true,
                        SourceGuids = new List<string> { string.Empty },
                        SourceModelFileName = string.Empty
                    });
                }
            }
        }

        return levels;
    }

    /// <summary>
    /// Iterates through the Calbedex levels, checking if any export levels have the same elevation. If so, shows error message.
    /// </summary>
    public bool ValidateLevels(List<PluginWeb_LevelCreation> levelsFromBrowser)
    {
        StringBuilder calbedexErrorMessageForSameElevations = new StringBuilder();
        // Name and elevation pairs of rows already checked, so each later row is compared against
        // all earlier ones and every pair of new rows is checked once.
        List<KeyValuePair<string, double>> checkedItems = new List<KeyValuePair<string, double>>();
        List<ServerEntry> allLevelsFromModel =
            ReportHelpers.BuildUploadResult(
                _TeklaPresenter.GetProject().GetProjectInfo().GetProjectFile(),
                _TeklaPresenter.GetSettingsStore()
            ).GetFacilitiesAndLevels();
        KeyValuePair<string, double> currentLevel;

        // Only rows that would create new levels are validated: not existing, enabled and chosen.
        foreach (PluginWeb_LevelCreation dalLevel in levelsFromBrowser.Where(level => !level.IsExisting && level.IsEnabled && level.IsChosenForExport))
        {
            currentLevel = new KeyValuePair<string, double>(dalLevel.Name, dalLevel.Elevation);

            // Clashes with server levels and with earlier rows go into one builder; any text at
            // all means failure.
            ReportHelpers.AppendMatchedValues(currentLevel, allLevelsFromModel, calbedexErrorMessageForSameElevations);
            ReportHelpers.AppendKeyValueLines(currentLevel, checkedItems, calbedexErrorMessageForSameElevations);

            checkedItems.Add(new KeyValuePair<string, double>(dalLevel.Name, dalLevel.Elevation));
        }

        if (calbedexErrorMessageForSameElevations.Length > 0)
        {
            // Shows the collected text as a warning and refuses the selection; this method changes
            // no active flags.
            _TeklaPresenter.GetTransport()
                .ShowMessage(calbedexErrorMessageForSameElevations.ToString(), MessageDispatcher.NotificationKind.warning, 10000);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Iterates through Calbedex levels, assigning `.IsActive()` the value of a corresponding Calbedex level, based on `.Guid`.
    /// </summary>
    public void ApplyExportSelections(List<PluginWeb_LevelCreation> levelsFromBrowser)
    {
        // Rows are paired with model levels only when both the Guid and the first source GUID
        // agree, so a row maps to the level from the same model file.
        List<FileEntry> levelsFromModel = GetLevels(_TeklaPresenter.GetSettingsStore());
        HashSet<string> fileNamesForExport = new HashSet<string>();

        foreach (PluginWeb_LevelCreation dalLevel in levelsFromBrowser)
        {
            // A null or empty SourceGuids gives a null source GUID, which then only matches a
            // model level whose first source GUID is also null.
            string sourceGuid = dalLevel.SourceGuids != null
                ? dalLevel.SourceGuids.FirstOrDefault()
                : null; // Safely obtain the source GUID if possible

            FileEntry currentDalLevel = levelsFromModel.Find(level => level.Guid == dalLevel.Guid && level.SourceGuids.FirstOrDefault() == sourceGuid); // If a matching source GUID and calbedex level guid were found

            if (currentDalLevel != null) // If a level was found in the list of levels
            {
                // If the Calbedex level and the actual level in the current model don't match
                if (dalLevel.IsChosenForExport != currentDalLevel.IsActive())
                {
                    // Only changed levels are written and only their files are queued, so
                    // untouched model files are not reprocessed; the HashSet keeps one entry per
                    // file however many of its levels change.
                    currentDalLevel.SetIsActive(dalLevel.IsChosenForExport);
                    fileNamesForExport.Add(currentDalLevel.SourceGuids.FirstOrDefault());
                }
            }
        }

        // Runs even when the set is empty; then nothing is processed or uploaded.
        ExportLevelsToSketchfabFiles(fileNamesForExport);
    }

    public bool ClearSelections()
    {
        List<FileEntry> levelsFromModel = GetLevels(_TeklaPresenter.GetSettingsStore());
        HashSet<string> fileNamesForExport = new HashSet<string>();

        foreach (FileEntry dalLevel in levelsFromModel)
        {
            if (!dalLevel.IsActive())
                continue;

            // Every active level is turned off and its file queued, so each file that had an
            // active level is reprocessed.
            dalLevel.SetIsActive(false);
            fileNamesForExport.Add(dalLevel.SourceGuids.FirstOrDefault());
        }

        ExportLevelsToSketchfabFiles(fileNamesForExport);
        Logger.LogInfo(StringPool.GetString(744378350), null);
        // Always reports success.
        return true;
    }

    /// <summary>
    /// Keys are first source GUIDs of levels, looked up as the NativeFileGuid of a model file in
    /// the settings store; keys with no such file are skipped without a message.
    /// </summary>
    private void ExportLevelsToSketchfabFiles(HashSet<string> fileNamesForExport)
    {
        List<PluginWeb_File> filesForSketchFabExport = new List<PluginWeb_File>();
        // Levels are read again here, after the callers have changed active flags, to build each
        // file's labels.
        List<FileEntry> levelsFromModel = GetLevels(_TeklaPresenter.GetSettingsStore());

        foreach (string key in fileNamesForExport)
        {
            string sketchfabErrors = string.Empty;
            PluginWeb_File calbedexModel = _TeklaPresenter.GetSettingsStore()
                .Files.Find(file => file.IsModel() && key == file.NativeFileGuid); // First find the corresponding model

            if (calbedexModel != null) // If the model was found
            {
                // The processing plugin is picked from the settings store by a fixed file type
                // value, once per file.
                FilePluginBase calbedexUploadInfo = _TeklaPresenter.GetSettingsStore()
                    .FindPlugin(uploadInfo => (long)uploadInfo.GetFileType() == -986L);
                string fileActiveLevelsGuids = GetActiveLevelLabels(levelsFromModel, key); // Only get active ones

                // A true result queues the file for upload; the error text filled through ref is
                // logged whether or not processing succeeded.
                if (calbedexUploadInfo.ProcessFile(_TeklaPresenter, calbedexModel, fileActiveLevelsGuids, ref sketchfabErrors))
                    filesForSketchFabExport.Add(calbedexModel);

                if (!string.IsNullOrEmpty(sketchfabErrors))
                    Logger.LogError(StringPool.GetString(744377403) + calbedexModel.FileName + StringPool.GetString(744377471) + calbedexModel.NativeFileGuid + StringPool.GetString(744377453) + sketchfabErrors, null);
            }
        }

        // One UploadFiles call covers all processed files, and nothing is uploaded when none
        // succeeded.
        if (filesForSketchFabExport.Any())
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744377498), filesForSketchFabExport.Count), null);
            _TeklaPresenter.UploadFiles(filesForSketchFabExport);
        }
    }

    /// <summary>
    /// Builds one file's label text: its active levels, each formatted from a pooled pattern with
    /// the name and the elevation rounded to two decimals (3.14159 becomes 3.14), joined by a
    /// pooled separator. A file with no active levels gives an empty string.
    /// </summary>
    private static string GetActiveLevelLabels(List<FileEntry> levelsFromModel, string key)
    {
        List<FileEntry> levelsOfFile = levelsFromModel
            .Where(level => level.SourceGuids.FirstOrDefault() == key)
            .ToList();

        IEnumerable<string> activeLevelLabels = levelsOfFile
            .Where(level => level.IsActive())
            .ToList()
            .Select(level => string.Format(StringPool.GetString(744378289), level.Name, Math.Round(level.Elevation(), 2)));

        return string.Join(StringPool.GetString(744377515), activeLevelLabels);
    }
}

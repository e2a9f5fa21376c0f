/*
 * A WPF wizard page and its view model let the user review the files the server proposes for
 * upload, choose target folders, and commit the upload. The constructor makes a new ViewModel the
 * page's DataContext and forwards its next-enabled notifications to ViewModelChanged. Load sets
 * the file title and queues ViewModel.Load on the thread pool with the page's Dispatcher; that
 * method creates the BoxUploadClient, fetches files, folders, columns and packages, and publishes
 * the rows on the UI thread. UploadFiles runs local checks, then the client's server-side
 * validation, then a check of dropdown properties, copies the results into UploadOptions and
 * raises Commit. Load must have finished first, because it creates UploadClient and fills List.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using PluginCore.RPC;

namespace Wizard
{
    /// <summary>
    /// Interaction logic for ProjectUploadV2.xaml
    /// </summary>
    public sealed partial class UploadFilesPage : UserControl, IPanelView, INotifyChanged
    {
        /// <summary>
        /// Load sets this to false, and SelectedChanged sets it to true after it has reapplied the
        /// saved combo selections.
        /// </summary>
        private bool isFirstStep = false;
        private List<ComboBox> combos = new List<ComboBox>();
        /// <summary>
        /// Combo boxes whose selection SelectedChanged restores from Options.cmbSelectionSaved,
        /// matched by each box's Name.
        /// </summary>
        private List<ComboBox> comboBoxDescriptionUpdate = new List<ComboBox>();
        /// <summary>
        /// These are static, so every UploadFilesPage instance shares the same value.
        /// </summary>
        public static ComboBox SharedComboBox;
        public static string SharedText;
        /// <summary>
        /// SelectionChange rebuilds this from the grid's current selection, and SelectFolder_Click
        /// reads it to know which rows get the chosen folder.
        /// </summary>
        public List<ViewModel.UploadFile> SelectedFiles = new List<ViewModel.UploadFile>();

        /// <summary>
        /// UploadFiles raises this only after every check has passed. With no subscriber,
        /// UploadFiles returns at once and does nothing.
        /// </summary>
        public event ChangedHandler Commit;

        /// <summary>
        /// Raised on the thread captured by the view model's AsyncOperation whenever
        /// ViewModel.NextEnabled changes value.
        /// </summary>
        public event EventHandler ViewModelChanged;

        /// <summary>
        /// Handles a binding transfer on the grid and puts the description combo boxes back to
        /// their last saved choices.
        /// </summary>
        private void SelectedChanged(object sender, DataTransferEventArgs e)
        {
            DataGrid grid = sender as DataGrid;

            // If sender is not a DataGrid, grid?.Items.Count is null and null < 1 is false, so the
            // method carries on. It stops only for a real grid with no rows.
            if (grid?.Items.Count < 1)
                return;

            //Apply settings from previos selection of the file
            if (comboBoxDescriptionUpdate != null)
            {
                foreach (ComboBox box in comboBoxDescriptionUpdate)
                {
                    if (Options.cmbSelectionSaved.ContainsKey(box.Name))
                    {
                        // IndexOf returns -1 when the saved value is no longer among the box's
                        // items. Example: saved "B" with items ["A","B"] gives index 1; saved "C"
                        // gives -1, which falls back to 0.
                        var index = box.Items.IndexOf(Options.cmbSelectionSaved[box.Name]);
                        box.SelectedIndex = index != -1 ? index : 0;
                    }
                    else
                    {
                        // With no saved choice, the box with this one localized name starts at its
                        // third item (index 2), and every other box starts at its first.
                        if (box.Name.Equals(LocalizedText.Resolve(-1556104370)))
                        {
                            box.SelectedIndex = 2;
                        }
                        else
                        {
                            box.SelectedIndex = 0;
                        }
                    }
                }
            }
            combos.Clear();
            isFirstStep = true;
        }

        /// <summary>
        /// Reads and writes go to the view model's Options. The setter does nothing while there is
        /// no view model.
        /// </summary>
        public UploadOptions Options
        {
            get => GetViewModel().Options;
            set
            {
                if (GetViewModel() == null)
                    return;
                GetViewModel().Options = value;
            }
        }

        /// <summary>
        /// Keeps SelectedFiles in step with the grid's multi-selection.
        /// </summary>
        private void SelectionChange(object sender, SelectionChangedEventArgs e)
        {

            // SelectionChanged is a routed event, so changes in controls nested inside grid cells
            // bubble up to this handler. Only changes raised by the grid itself are processed.
            if (e.OriginalSource != sender)
                return;

            var sel = fileGrid.SelectedItems;
            SelectedFiles.Clear();

            foreach (object item in sel)
            {
                SelectedFiles.Add(item as ViewModel.UploadFile);
            }


        }

        /// <summary>
        /// The order matters: InitializeComponent builds the XAML tree, then the view model becomes
        /// the DataContext, and only then can GetViewModel return it to attach the listener.
        /// </summary>
        public UploadFilesPage()
        {
            InitializeComponent();
            SetViewModel(new ViewModel());
            GetViewModel().AddNextEnabledListener((sender, e) => ViewModelChanged?.Invoke(sender, e));

        }

        public void OnActivated()
        {
        }

        public string Title => LocalizedText.Resolve(-1556101643);

        /// <summary>
        /// Mirrors the view model flag, which ViewModel.Load sets to false while loading and to its
        /// success result at the end.
        /// </summary>
        public bool NextEnabled => GetViewModel().NextEnabled;

        public bool ShouldSkip()
        {
            return CanSkipPage();
        }

        /// <summary>
        /// Casts the DataContext, so this returns null if no ViewModel has been set.
        /// </summary>
        public ViewModel GetViewModel()
        {
            return (ViewModel)DataContext;
        }

        public void SetViewModel(ViewModel viewModel)
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// The page is skipped when no app is selected, or when the app has no box page. For an app
        /// with a box page, the page is skipped only when every property entry is a Delete (or
        /// there are none) and the upload is not an update. Example: entries [Delete, Add] give Any
        /// == true, so the page is shown.
        /// </summary>
        bool CanSkipPage()
        {
            if (GetViewModel().Options.SelectedApp != null && GetViewModel().Options.SelectedApp.HasBoxPage)
            {
                var requiredProps = GetViewModel().Options.PropertyValues;
                return !requiredProps.Any(entry => entry.Action != UploadOptions.LevelEntry.EntryAction.Delete) && !GetViewModel().Options.ForUpdate;
            }
            return true;
        }

        public void OnDeactivated()
        {
        }

        /// <summary>
        /// Validates the loaded rows locally and on the server, then stores the upload settings in
        /// Options and raises Commit. Each failed check shows a message and returns without
        /// committing.
        /// </summary>
        public void UploadFiles()
        {
            // List is null while ViewModel.Load is running, because Load clears it first, so
            // committing during a load is refused.
            if (Commit == null || GetViewModel().List == null)
                return;

            // Each File access builds a new PririLorFile from the row, and this snapshot is what
            // gets validated and later stored in Options.FilesToUpload.
            var files = GetViewModel().List?.Select(item => item.File).ToList();

            try
            {
                // Local checks run first. ValidateFiles shows its own message for the first
                // problem it finds.
                if (!ValidateFiles(files))
                    return;

                // Keys of property entries marked for deletion are sent along so the server
                // validates against the property set that will remain.
                var deletedKeys = GetViewModel().Options.PropertyValues
                    .Where(entry => entry.Action == UploadOptions.LevelEntry.EntryAction.Delete)
                    .Select(entry => entry.Key)
                    .ToList();

                ValidationResult result = GetViewModel().UploadClient.ValidateUpload(files, deletedKeys, Options.Mode, false);

                // A null result is treated as a pass.
                if (result != null)
                {
                    var errors = result.errors;
                    if (errors != null && errors.Any())
                    {
                        // Without AllowLockedFiles, any server error blocks the upload, and all
                        // errors are joined with a localized separator into one dialog.
                        if (!Options.AllowLockedFiles)
                        {
                            MessageBox.Show(string.Join(LocalizedText.Resolve(-1556088286), errors));
                            return;
                        }

                        // With AllowLockedFiles, errors are tolerated only when the single error
                        // is one particular localized message. Example: two errors, or one
                        // different error, still block.
                        if (errors.Count() > 1 || !errors.Contains(LocalizedText.Resolve(-1556091911)))
                        {
                            MessageBox.Show(string.Join(LocalizedText.Resolve(-1556088286), errors));
                            return;
                        }
                    }

                    var warnings = result.warnings;
                    // Warnings are shown but never stop the upload.
                    if (warnings != null && warnings.Any())
                        MessageBox.Show(string.Join(LocalizedText.Resolve(-1556088286), warnings));
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, then reported. The two ifs are separate, so a
                // BoxServiceException shows its own message and then the generic text from the
                // else branch.
                Dialogs.Instance().LogError(LocalizedText.Resolve(-1556101649) + ex.Message, ex, false, false);

                if (ex is BoxUploadClient.BoxServiceException)
                    MessageBox.Show(ex.Message);

                if (ex is BoxUploadClient.BoxAccessException)
                    MessageBox.Show(LocalizedText.Resolve(-1556102884));
                else
                    MessageBox.Show(LocalizedText.Resolve(-1556101709));

                return;
            }

            // After server validation, every property that offers dropdown choices must have a
            // chosen value. The first one missing stops the upload with a message naming that
            // property.
            foreach (var item in GetViewModel().List)
            {
                foreach (var property in item.Properties)
                {
                    if (property.DropdownValues.Count > 0 && property.DisplayValue == null)
                    {
                        MessageBox.Show(LocalizedText.Resolve(-1556101813) + property.Source.PropertyName + LocalizedText.Resolve(-1556101778));
                        return;
                    }
                }
            }

            // Options is filled only after all checks pass, so a rejected attempt leaves the
            // earlier options untouched. ResultMasterId is reset for the handler to fill in, and
            // PackageId is null when no package is selected.
            Options.ComboSelections.Clear();
            GetViewModel().Options.FilesToUpload = files;
            GetViewModel().Options.ResultMasterId = null;
            GetViewModel().Options.LogMessage = GetViewModel().LogMessage;
            GetViewModel().Options.PackageId = GetViewModel().SelectedPackage?.PackageId;

            Commit?.Invoke();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing its message:
        /// blank names, names refused by NameValidator, a missing required package, files without a
        /// folder, wrong model extensions, wrong drawing extensions, and names that are only an
        /// extension.
        /// </summary>
        private bool ValidateFiles(List<PririLorFile> files)
        {
            if (files.Any(file => string.IsNullOrWhiteSpace(file.Name)))
            {
                MessageBox.Show(LocalizedText.Resolve(-1556101882));
                return false;
            }

            if (InvalidExtension(files))
                return false;

            if (GetViewModel().PackagesRequired && GetViewModel().SelectedPackage == null)
            {
                MessageBox.Show(LocalizedText.Resolve(-1556104513));
                return false;
            }

            // New rows get a FolderID only from the server or from SelectFolder_Click, so this
            // catches new files that still need a folder.
            if (files.Any(file => !file.FolderID.HasValue))
            {
                MessageBox.Show(LocalizedText.Resolve(-1556104637));
                return false;
            }

            var app = GetViewModel().Options.SelectedApp;

            // The app may allow one or several extensions. With one, the message ends with that
            // extension; with several, they are joined with a localized separator, for example
            // ".a" and ".b" as ".a" plus the separator plus ".b".
            if (files.Any(HasInvalidModelExtension))
            {
                MessageBox.Show(app.AllowedModelExtension.Count == 1
                    ? LocalizedText.Resolve(-1556104659) + app.AllowedModelExtension.Single()
                    : LocalizedText.Resolve(-1556104684) + string.Join(LocalizedText.Resolve(-1556092231), app.AllowedModelExtension));
                return false;
            }

            // Non-model files are checked against the drawing extensions. EndsWith is a
            // case-sensitive, culture-aware comparison, so "X.A" does not match ".a".
            if (files.Any(file => !file.ModelFile && !app.AllowedDrawingExtension.Any(extension => file.Name.EndsWith(extension))))
            {
                MessageBox.Show(app.AllowedDrawingExtension.Count == 1
                    ? LocalizedText.Resolve(-1556104269) + app.AllowedDrawingExtension.Single()
                    : LocalizedText.Resolve(-1556104195) + string.Join(LocalizedText.Resolve(-1556092231), app.AllowedDrawingExtension));
                return false;
            }

            // A name equal to an allowed extension passes the EndsWith checks above, so it is
            // caught here with the same message used for blank names.
            if (!files.Any(IsExtensionOnly))
                return true;

            MessageBox.Show(LocalizedText.Resolve(-1556101882));
            return false;
        }


        /// <summary>
        /// Reports the first file whose name is not accepted.
        /// </summary>
        bool InvalidExtension(List<PririLorFile> list)
        {
            // NameValidator judges the whole file name. The loop returns at the first rejected
            // file, so at most one name is reported per attempt.
            foreach (var file in list)
            {
                if (!NameValidator.IsInvalid(file.Name))
                    continue;
                MessageBox.Show(LocalizedText.Resolve(-1556101849) + file.Name + LocalizedText.Resolve(-1556104484), LocalizedText.Resolve(-1556104549));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Prepares the page each time the wizard shows it and starts the background load. The
        /// method returns at once, and the rows appear when ViewModel.Load publishes them.
        /// </summary>
        public void Load()
        {
            string fileName = TextFormatter.GetFileName(GetViewModel().Options.FilePath);
            // Unless KeepFileName is set, a localized suffix is appended to the name taken from
            // Options.FilePath. The result becomes the title of the model-file row.
            GetViewModel().TeklaFileName = Options.KeepFileName ? fileName : fileName + LocalizedText.Resolve(-1556104384);
            GetViewModel().List = null;
            isFirstStep = false;
            // The Dispatcher is passed as the work item's state so ViewModel.Load, running on a
            // pool thread, can marshal List updates back to the UI thread.
            ThreadPool.QueueUserWorkItem(GetViewModel().Load, Dispatcher);
        }

        /// <summary>
        /// Shows the folder picker modally. Closing it without a folder changes nothing.
        /// </summary>
        private void SelectFolder_Click(object sender, RoutedEventArgs e)
        {
            var folderView = new FolderSelectionView(GetViewModel().Folders);
            DialogService2.Instance().ShowDialog(folderView, null, null);
            if (folderView.GetSelectedFolder() == null)
                return;

            string path = folderView.GetSelectedFolderPath();
            int? folderId = folderView.GetSelectedFolder()?.ID;

            // Only selected rows that are new (no MasterId) take the chosen folder ID and path.
            // Rows for files that already exist on the server keep their folder.
            foreach (var item in SelectedFiles.Where(file => file.NewToBox))
            {
                item.FolderId = folderId;
                item.Path = path;
            }
        }

        /// <summary>
        /// True only for model files whose name ends with none of the app's allowed model
        /// extensions. Drawing files always return false here.
        /// </summary>
        private bool HasInvalidModelExtension(PririLorFile file)
        {
            return file.ModelFile && !GetViewModel().Options.SelectedApp.AllowedModelExtension.Any(extension => file.Name.EndsWith(extension));
        }

        /// <summary>
        /// Exact matches against both allowed-extension lists. Example: a file named ".a" matches
        /// when ".a" is allowed, while "x.a" does not.
        /// </summary>
        private bool IsExtensionOnly(PririLorFile file)
        {
            if (GetViewModel().Options.SelectedApp.AllowedDrawingExtension.Contains(file.Name))
                return true;

            return GetViewModel().Options.SelectedApp.AllowedModelExtension.Contains(file.Name);
        }

        /// <summary>
        /// Holds the page's bindable state. Load fills it on a worker thread, and UploadFiles reads
        /// it on the UI thread.
        /// </summary>
        public sealed class ViewModel : ViewModelBase, INotifyChanged
        {
            private string logMessage;
            private bool nextEnabled;
            private bool showPackages;
            private bool showUploadLogTextBox;
            private TrackedList<UploadFile> list;
            private UploadPackage selectedPackage;
            private List<UploadPackage> selectablePackages;
            private List<string> comboBoxItems;
            private List<string> comboBoxItems2 = new List<string>();
            /// <summary>
            /// CreateOperation captures the SynchronizationContext current when the view model is
            /// built, which is the page constructor's UI thread. NextEnabled can then post change
            /// notifications there from the loader thread.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            public bool HasVersions;
            public bool ShowStatusColumn2;
            /// <summary>
            /// Rebuilt on each Load from every property entry, deleted ones included.
            /// Dictionary.Add throws if two entries share a key.
            /// </summary>
            public Dictionary<string, string> ValuesByKey = new Dictionary<string, string>();
            /// <summary>
            /// Created by Load for the current host, project and token. UploadFiles calls its
            /// ValidateUpload, so it is null until a Load has run.
            /// </summary>
            public BoxUploadClient UploadClient;
            public List<PririLorColumn> Columns;
            public List<PririLorFolder> Folders;
            public List<PririLorProperty> FileProperties;

            private event EventHandler nextEnabledChanged;

            private event EventHandler completed;

            public TrackedList<UploadFile> List
            {
                get => list;
                set
                {
                    // Assigning the same instance is ignored, so no redundant change notification
                    // reaches the grid binding.
                    if (list == value)
                        return;
                    list = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556099386));
                }
            }

            /// <summary>
            /// Bound to the wizard's Next button through the page's NextEnabled property.
            /// </summary>
            public bool NextEnabled
            {
                get => nextEnabled;
                set
                {
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102528));
                    // The listener event is posted through asyncOperation rather than raised
                    // directly, so subscribers run on the captured UI context even when Load sets
                    // this from a pool thread. Sender and args are null.
                    asyncOperation.Post(state => nextEnabledChanged?.Invoke(null, null), null);
                }
            }

            /// <summary>
            /// Set by Load from the server result. When true, ValidateFiles refuses an upload with
            /// no SelectedPackage.
            /// </summary>
            public bool PackagesRequired { get; set; }

            public bool ShowPackages
            {
                get => showPackages;
                set
                {
                    if (showPackages == value)
                        return;
                    showPackages = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102050));
                }
            }

            public bool ShowUploadLogTextBox
            {
                get => showUploadLogTextBox;
                set
                {
                    if (showUploadLogTextBox == value)
                        return;
                    showUploadLogTextBox = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102031));
                }
            }

            public UploadOptions Options { get; set; }

            public string TeklaFileName { get; set; }

            public string LogMessage
            {
                get => logMessage;
                set
                {
                    if (logMessage == value)
                        return;
                    logMessage = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102036));
                }
            }

            public UploadPackage SelectedPackage
            {
                get => selectedPackage;
                set
                {
                    if (selectedPackage == value)
                        return;
                    selectedPackage = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102115));
                }
            }

            public List<UploadPackage> SelectablePackages
            {
                get => selectablePackages;
                set
                {
                    if (selectablePackages == value)
                        return;
                    selectablePackages = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102093));
                }
            }

            /// <summary>
            /// Unlike the other setters, this one has no equality check, so it notifies even when
            /// the same list is assigned again.
            /// </summary>
            public List<string> ComboBoxItems
            {
                get => comboBoxItems;
                set
                {
                    comboBoxItems = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556102100));
                }
            }

            public List<string> ComboBoxItems2
            {
                get => comboBoxItems2;
                set
                {
                    comboBoxItems2 = value;
                    OnPropertyChanged(LocalizedText.Resolve(-1556101696));
                }
            }

            /// <summary>
            /// Adds or removes handlers on the private events. The page uses this to forward
            /// next-enabled changes to its ViewModelChanged.
            /// </summary>
            public void AddNextEnabledListener(EventHandler handler)
            {
                nextEnabledChanged += handler;
            }

            public void RemoveNextEnabledListener(EventHandler handler)
            {
                nextEnabledChanged -= handler;
            }

            public void AddCompletedListener(EventHandler handler)
            {
                completed += handler;
            }

            public void RemoveCompletedListener(EventHandler handler)
            {
                completed -= handler;
            }

            /// <summary>
            /// Runs on a thread-pool thread, and state must be the UI Dispatcher. It clears the
            /// rows, disables Next, asks the server for the upload set built from the add/update
            /// property values, then publishes the new rows and sets NextEnabled to whether the
            /// fetch succeeded.
            /// </summary>
            internal override void Load(object state)
            {
                var dispatcher = (Dispatcher)state;
                var files = new List<UploadFile>();

                // List is bound to the UI, so it is cleared through the dispatcher and not
                // directly from this thread.
                InvokeOnDispatcher(dispatcher, () => List = null);
                NextEnabled = false;
                // A new client is created on every load, so changes to Options.Host, the selected
                // app's project or the token take effect on the next Load.
                UploadClient = new BoxUploadClient(Options.Host, Options.SelectedApp.ProjectID, Options.Token);

                List<KeyValueStringString> dict = new List<KeyValueStringString>();

                ValuesByKey.Clear();

                foreach (var item in Options.PropertyValues)
                {
                    ValuesByKey.Add(item.Key, item.Value);

                    // Every entry goes into ValuesByKey, but only Add and Update entries are sent
                    // to the server, with values formatted by TextFormatter using the user name.
                    if (item.Action != UploadOptions.LevelEntry.EntryAction.Add && item.Action != UploadOptions.LevelEntry.EntryAction.Update)
                        continue;

                    dict.Add(new KeyValueStringString
                    {
                        Key = item.Key,
                        Value = TextFormatter.FormatValue(item.Name, item.SelectedValue, Options.UserName)
                    });
                }

                // Maps each sent key to its formatted value. Non-model rows use it to look up
                // their Title by ExternalID. ToDictionary throws if two entries share a key.
                var d = dict.ToDictionary(a => a.Key, a => a.Value);

                bool success = true;

                try
                {
                    // A MasterId of 0 means no existing master, and it is sent as null.
                    int? masterId = Options.MasterId != 0 ? Options.MasterId : (int?)null;
                    var result = UploadClient.GetFilesForUpload(dict, Options.ForUpdate, TeklaFileName, masterId, Options.Mode);

                    Folders = result.Folders;
                    Columns = result.Columns;

                    foreach (var file in result.Files)
                    {
                        // The default status is the option whose key equals the file's
                        // SelectedStatusID. Otherwise it is the first option, or null when there
                        // are none. SingleOrDefault throws if two options share that key.
                        var defaultStatus = file.SelectableStatusKeyValues.SingleOrDefault(a => a.Key == file.SelectedStatusID) ?? file.SelectableStatusKeyValues.FirstOrDefault();

                        var selStatuses = new TrackedList<StatusOption>(file.SelectableStatusKeyValues.Select(a => new StatusOption
                        {
                            Key = a.Key,
                            Value = a.Value
                        }).ToList());

                        // The two branches differ only in Title: the model file takes
                        // TeklaFileName, and every other file takes the formatted property value
                        // whose key is its ExternalID.
                        if (file.ModelFile)
                        {
                            files.Add(new UploadFile
                            {
                                Title = TeklaFileName,
                                FileName = file.Name,
                                BoxFileName = file.ExistingBoxName,
                                ExternalId = file.ExternalID,
                                Path = file.Path,
                                Version = file.Version,
                                FolderId = file.FolderID,
                                MasterId = file.MasterID,
                                AreaFileId = file.AreaFileID,
                                ModelFile = file.ModelFile,
                                Properties = new TrackedList<FileProperty>(file.Properties.Select(a => FileProperty.FromBoxProperty(a, !file.ModelFile)).ToList()),
                                AssetType = file.AssetTypeName,
                                StatusCodeRequired = file.StatusCodeRequired,
                                SelectableStatuses = selStatuses,
                                SelectedStatus = defaultStatus?.Key
                            });
                        }
                        else
                        {
                            files.Add(new UploadFile
                            {
                                Title = d[file.ExternalID],
                                FileName = file.Name,
                                BoxFileName = file.ExistingBoxName,
                                ExternalId = file.ExternalID,
                                Path = file.Path,
                                Version = file.Version,
                                FolderId = file.FolderID,
                                MasterId = file.MasterID,
                                AreaFileId = file.AreaFileID,
                                ModelFile = file.ModelFile,
                                Properties = new TrackedList<FileProperty>(file.Properties.Select(a => FileProperty.FromBoxProperty(a, !file.ModelFile)).ToList()),
                                AssetType = file.AssetTypeName,
                                StatusCodeRequired = file.StatusCodeRequired,
                                SelectableStatuses = selStatuses,
                                SelectedStatus = defaultStatus?.Key
                            });
                        }
                    }

                    // The package choice is reset because the package list is replaced with the
                    // one from this result. SelectablePackages is null when the result has no
                    // package items.
                    SelectedPackage = null;
                    SelectablePackages =
                        result.PackageUploadItems?.Select(a =>
                                new UploadPackage
                                {
                                    PackageId = a.PackageID,
                                    Name = a.PackageName
                                }).ToList();

                    PackagesRequired = result.PackageRequired;
                    ShowUploadLogTextBox = Options.SelectedApp.ShowUploadLogTextBox;
                    ShowPackages = Options.SelectedApp.ShowPackages;

                    // FileProperties takes the first file's properties, and HasVersions is true
                    // when any file carries a non-blank version.
                    FileProperties = result.Files.First().Properties;
                    HasVersions = result.Files.Any(s => !string.IsNullOrWhiteSpace(s.Version));
                    ShowStatusColumn2 = result.ShowStatusColumn;
                }
                catch (Exception ex)
                {
                    // Server and access failures show a specific message, and anything else shows
                    // the exception text. Setting success to false keeps Next disabled after the
                    // load.
                    if (ex is BoxUploadClient.BoxServiceException)
                        MessageBox.Show(ex.Message);
                    else if (ex is BoxUploadClient.BoxAccessException)
                        MessageBox.Show(LocalizedText.Resolve(-1556102884));
                    else
                        MessageBox.Show(ex.Message);

                    success = false;
                }

                // Rows are published on the UI thread. When no files were built (including after a
                // failure), List stays null, and UploadFiles then returns early.
                InvokeOnDispatcher(dispatcher, () =>
                {
                    List?.Clear();
                    if (files.Any())
                        List = new TrackedList<UploadFile>(files);
                });
                NextEnabled = success;
            }

            /// <summary>
            /// One choice in a row's status dropdown. Key is the status ID that
            /// UploadFile.SelectedStatus stores.
            /// </summary>
            public sealed class StatusOption : ItemBase
            {
                public int Key { get; set; }

                public string Value { get; set; }
            }

            /// <summary>
            /// An editable copy of one server property. DisplayValue and Date hold the user's
            /// edits, while BoxDisplayValue and BoxDate keep the values as received. ToBoxProperty
            /// sends the edits back.
            /// </summary>
            public sealed class FileProperty : ItemBase
            {
                private string displayValue;
                private string boxDisplayValue;
                private DateTime? date;
                private DateTime? boxDate;
                private bool drawing;
                private bool isReadOnly;
                private List<string> dropdownValues;
                public PririLorProperty Source;

                public string DisplayValue
                {
                    get => displayValue;
                    set
                    {
                        if (displayValue == value)
                            return;
                        displayValue = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101916));
                    }
                }

                public string BoxDisplayValue
                {
                    get => boxDisplayValue;
                    set
                    {
                        if (boxDisplayValue == value)
                            return;
                        boxDisplayValue = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101993));
                    }
                }

                public DateTime? Date
                {
                    get => date;
                    set
                    {
                        if (date == value)
                            return;
                        date = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556100677));
                    }
                }

                public DateTime? BoxDate
                {
                    get => boxDate;
                    set
                    {
                        if (boxDate == value)
                            return;
                        boxDate = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556102003));
                    }
                }

                public bool Drawing
                {
                    get => drawing;
                    set
                    {
                        if (drawing == value)
                            return;
                        drawing = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101957));
                    }
                }

                public bool IsReadOnly
                {
                    get => isReadOnly;
                    set
                    {
                        if (isReadOnly == value)
                            return;
                        isReadOnly = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101335));
                    }
                }

                public List<string> DropdownValues
                {
                    get => dropdownValues;
                    set
                    {
                        if (dropdownValues == value)
                            return;
                        dropdownValues = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101975));
                    }
                }

                /// <summary>
                /// Text, Note and Enum properties send DisplayValue. Date and DateTime send
                /// Date.Ticks as a decimal string, or null when no date is set; for example, one
                /// second after DateTime.MinValue gives "10000000". Any other property type throws
                /// NotSupportedException.
                /// </summary>
                public PririLorProperty ToBoxProperty()
                {
                    string value;
                    switch (Source.PropertyType)
                    {
                        case PropertyTypeEnum.Text:
                        case PropertyTypeEnum.Note:
                        case PropertyTypeEnum.Enum:
                            value = DisplayValue;
                            break;
                        case PropertyTypeEnum.Date:
                        case PropertyTypeEnum.DateTime:
                            value = Date.HasValue ? Date.Value.Ticks.ToString() : null;
                            break;
                        default:
                            throw new NotSupportedException();
                    }

                    return new PririLorProperty
                    {
                        PropertyDefinitionMasterID = Source.PropertyDefinitionMasterID,
                        DummyString = value
                    };
                }

                /// <summary>
                /// Both the editable and the Box copies start from the same DummyString and
                /// DummyDateTime, so a property starts out unedited. The drawing flag is true for
                /// non-model files.
                /// </summary>
                public static FileProperty FromBoxProperty(PririLorProperty property, bool drawing)
                {
                    var result = new FileProperty
                    {
                        DisplayValue = property.DummyString,
                        Date = property.DummyDateTime,
                        DropdownValues = property.DropdownValues
                    };
                    result.Source = property;
                    result.Drawing = drawing;
                    result.BoxDisplayValue = property.DummyString;
                    result.BoxDate = property.DummyDateTime;
                    return result;
                }
            }

            /// <summary>
            /// A package offered for upload. Its PackageId is copied into Options.PackageId when
            /// the upload is committed.
            /// </summary>
            public sealed class UploadPackage : NamedItem
            {
                public int? PackageId;

                public override string Name { get; set; }
            }

            /// <summary>
            /// One grid row for a file to upload. UploadFiles turns it back into a PririLorFile
            /// through File.
            /// </summary>
            public sealed class UploadFile : NamedItem
            {
                private bool showStatusColumn;
                private bool isReadOnly;
                private string name;
                private string fileName;
                private string title;
                private string version;
                private string path;
                private string assetType;
                private int? selectedStatus;
                private TrackedList<FileProperty> properties;
                private TrackedList<StatusOption> selectableStatuses;
                public int? MasterId;
                public int? AreaFileId;
                public int? FolderId;
                public bool ModelFile;
                public bool StatusCodeRequired;

                public override string Name
                {
                    get => name;
                    set
                    {
                        if (name == value)
                            return;
                        name = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556095378));
                    }
                }

                public string FileName
                {
                    get => fileName;
                    set
                    {
                        if (fileName == value)
                            return;
                        fileName = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101287));
                    }
                }

                public string TeklaName { get; set; }

                public string BoxFileName { get; set; }

                public string Title
                {
                    get => title;
                    set
                    {
                        if (title == value)
                            return;
                        title = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101304));
                    }
                }

                public string Version
                {
                    get => version;
                    set
                    {
                        if (version == value)
                            return;
                        version = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101260));
                    }
                }

                public string Path
                {
                    get => path;
                    set
                    {
                        if (path == value)
                            return;
                        path = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101278));
                    }
                }

                public string AssetType
                {
                    get => assetType;
                    set
                    {
                        if (assetType == value)
                            return;
                        assetType = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101267));
                    }
                }

                public int? SelectedStatus
                {
                    get => selectedStatus;
                    set
                    {
                        if (selectedStatus == value)
                            return;
                        selectedStatus = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101347));
                    }
                }

                /// <summary>
                /// A row with no MasterId is new to the server, and only such rows take a folder
                /// from SelectFolder_Click.
                /// </summary>
                public bool NewToBox => !MasterId.HasValue;

                public bool IsModelFile { get; set; }

                public bool ShowStatusColumn
                {
                    get => showStatusColumn;
                    set
                    {
                        if (showStatusColumn == value)
                            return;
                        showStatusColumn = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101326));
                    }
                }

                public bool IsReadOnly
                {
                    get => isReadOnly;
                    set
                    {
                        if (isReadOnly == value)
                            return;
                        isReadOnly = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101335));
                    }
                }

                /// <summary>
                /// Builds a new PririLorFile on every read, converting each property with
                /// ToBoxProperty, so an unsupported property type throws here. Title, Version,
                /// BoxFileName and AssetType are not carried over.
                /// </summary>
                public PririLorFile File
                {
                    get
                    {
                        var file = new PririLorFile
                        {
                            ExternalID = ExternalId,
                            Name = FileName,
                            MasterID = MasterId,
                            AreaFileID = AreaFileId,
                            FolderID = FolderId,
                            ModelFile = ModelFile
                        };
                        file.Properties = Properties.Select(property => property.ToBoxProperty()).ToList();
                        file.SelectedStatusID = SelectedStatus;
                        file.StatusCodeRequired = StatusCodeRequired;
                        file.Path = Path;
                        return file;
                    }
                }

                public TrackedList<FileProperty> Properties
                {
                    get => properties;
                    set
                    {
                        if (properties == value)
                            return;
                        properties = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101926));
                    }
                }

                public TrackedList<StatusOption> SelectableStatuses
                {
                    get => selectableStatuses;
                    set
                    {
                        if (selectableStatuses == value)
                            return;
                        selectableStatuses = value;
                        OnPropertyChanged(LocalizedText.Resolve(-1556101941));
                    }
                }
            }
        }
    }
}

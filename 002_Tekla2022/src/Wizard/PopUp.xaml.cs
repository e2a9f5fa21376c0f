/*
 * Backs a WPF wizard page that lists the files of a drawing export job, lets the user set folders,
 * statuses, properties and a package, and then starts the upload. LoadFiles resets the page and
 * runs UploadState.ExecuteUpload on a thread-pool thread. That method asks the upload service for
 * file data, builds UploadFile rows and hands the list back through the dispatcher. Each change of
 * NextEnabled posts Completed, which PopUp re-raises as OptionsChanged. StartUpload later checks
 * the rows locally and on the service, copies the results into the shared DrawingExportJob, and
 * raises UploadCompleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace Wizard
{
    /// <summary>
    /// Interaction logic for PopUp.xaml
    /// </summary>
    public sealed partial class PopUp : UserControl, IUploadView, IPropertyNotifier
    {
        /// <summary>
        /// Set to false by LoadFiles before each reload and to true once FileGrid_TargetUpdated has
        /// restored the combo box selections for the new rows.
        /// </summary>
        private bool _selectionSetupComplited;

        /// <summary>
        /// Cleared each time FileGrid_TargetUpdated runs.
        /// </summary>
        private List<ComboBox> _comboBoxes = new List<ComboBox>();
        /// <summary>
        /// Combo boxes whose selections FileGrid_TargetUpdated restores from
        /// Options.UserAttributes, matched by control name.
        /// </summary>
        private List<ComboBox> _comboBoxes_2 = new List<ComboBox>();

        public static ComboBox SelectedComboBox;

        public static string LastSelectedValue;

        /// <summary>
        /// Mirrors the grid's current selection: FileGrid_SelectionChanged rebuilds it and
        /// SelectFolderButton_Click reads it.
        /// </summary>
        public List<UploadState.UploadFile> selectedFiles = new List<UploadState.UploadFile>();

        /// <summary>
        /// The order matters. DataContext must hold the new UploadState before GetViewModel is
        /// called, because GetViewModel casts DataContext. The UploadState's AsyncOperation
        /// captures whatever synchronization context is current while it is built, which here is
        /// during this constructor.
        /// </summary>
        public PopUp()
        {
            InitializeComponent();
            SetViewModel(new UploadState());
            // Relays the view model's Completed event as OptionsChanged, passing the same sender
            // and args. Because NextEnabled posts Completed on every real change, the host learns
            // of each enable/disable of the Next step.
            GetViewModel().AddCompletedHandler((sender, e) => OptionsChanged?.Invoke(sender, e));
        }

        public event UploadCompletedHandler UploadCompleted;

        public event EventHandler OptionsChanged;

        /// <summary>
        /// Reads and writes the same DrawingExportJob instance held by the view model, so changes
        /// made through either path are visible to both.
        /// </summary>
        public DrawingExportJob Options
        {
            get => GetViewModel().Options;
            set
            {
                if (GetViewModel() != null)
                {
                    GetViewModel().Options = value;
                }
            }
        }

        public void NoOpInitialized()
        {
        }

        /// <summary>
        /// Page title looked up from the shared message table by its numeric id.
        /// </summary>
        public string Title => Messages.GetString(136304219);

        /// <summary>
        /// Forwards to the view model. It is false while ExecuteUpload runs and afterwards reflects
        /// whether that load succeeded.
        /// </summary>
        public bool NextEnabled => GetViewModel().NextEnabled;

        /// <summary>
        /// The page is skipped exactly when HasNothingToUpload reports true.
        /// </summary>
        public bool ShouldSkip()
        {
            return HasNothingToUpload();
        }

        /// <summary>
        /// Casts DataContext, so this yields null before SetViewModel runs and throws
        /// InvalidCastException if DataContext holds another type.
        /// </summary>
        public UploadState GetViewModel()
        {
            return (UploadState)DataContext;
        }

        public void SetViewModel(UploadState value)
        {
            DataContext = value;
        }

        /// <summary>
        /// Returns true unless CadSettings exists with HasBoxPage set. In that case it returns true
        /// only when no view item has an action other than Delete and drawings are not included.
        /// Example: HasBoxPage true, two view items both marked Delete, IncludeDrawings false gives
        /// true. Changing one item to New gives false.
        /// </summary>
        private bool HasNothingToUpload()
        {
            if (GetViewModel().Options.CadSettings != null && GetViewModel().Options.CadSettings.HasBoxPage)
            {
                return !GetViewModel().Options.ViewItems.Any(item => item.Action != DrawingExportJob.ViewItem.ActionType.Delete)
                    && !GetViewModel().Options.IncludeDrawings;
            }

            return true;
        }

        public void NoOpUnloaded()
        {
        }

        /// <summary>
        /// Without an UploadCompleted subscriber or a loaded list, nothing is checked and the
        /// method returns silently.
        /// </summary>
        public void StartUpload()
        {
            if (UploadCompleted == null || GetViewModel().List == null)
            {
                return;
            }

            // Each row's File getter builds a fresh PririLorFile from its current grid values, so
            // this list is a snapshot taken at the time of the click.
            List<PririLorFile> files = GetViewModel().List?.Select(file => file.File).ToList();

            try
            {
                // ValidateFiles has already shown a message when it returns false, so this step
                // only stops.
                if (!ValidateFiles(files))
                {
                    return;
                }

                // Guids of view items marked for deletion are sent along with the files so the
                // service can check both together.
                List<string> deletedGuids = GetViewModel().Options.ViewItems
                    .Where(item => item.Action == DrawingExportJob.ViewItem.ActionType.Delete)
                    .Select(item => item.Guid)
                    .ToList();

                // Any exception from the service call is handled by the catch below. It is logged
                // and reported, and the upload does not start.
                var validationResult = GetViewModel().uploadService.llo(files, deletedGuids, Options.NextViewId, false);
                if (validationResult != null)
                {
                    List<string> validationErrors = validationResult.errors;
                    if (validationErrors != null && validationErrors.Any())
                    {
                        // When not exporting everything, any validation error blocks the upload
                        // after listing all errors.
                        if (!Options.ExportAll)
                        {
                            MessageBox.Show(string.Join(Messages.GetString(136233974), validationErrors));
                            return;
                        }

                        // With ExportAll set, exactly one error is tolerated, and only if it
                        // equals the specific message id. Example: errors of just that message
                        // pass. That message plus one more, or any single different error, blocks.
                        if (validationErrors.Count > 1 || !validationErrors.Contains(Messages.GetString(136194729)))
                        {
                            MessageBox.Show(string.Join(Messages.GetString(136233974), validationErrors));
                            return;
                        }
                    }

                    // Warnings are shown but never block. Execution continues after the box is
                    // closed.
                    List<string> warnings = validationResult.warnings;
                    if (warnings != null && warnings.Any())
                    {
                        MessageBox.Show(string.Join(Messages.GetString(136233974), warnings));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged with its message before it is reported to the user.
                Logger.ioc(Messages.GetString(136304241) + ex.Message, ex);

                if (ex is BoxUploadService.UploadServiceException)
                {
                    MessageBox.Show(ex.Message);
                }

                // Authentication failures get a dedicated message, and all other exceptions get a
                // general one.
                if (ex is BoxUploadService.UploadAuthException)
                {
                    MessageBox.Show(Messages.GetString(136222092));
                }
                else
                {
                    MessageBox.Show(Messages.GetString(136304157));
                }

                return;
            }

            // A property that offers dropdown values but has no chosen DisplayValue blocks the
            // upload, and the message names the first such property found. This check runs after
            // the service validation, so service messages can appear first.
            foreach (UploadState.UploadFile file in GetViewModel().List)
            {
                foreach (UploadState.FileProperty property in file.Properties)
                {
                    if (property.DropdownValues.Count > 0 && property.DisplayValue == null)
                    {
                        MessageBox.Show(Messages.GetString(136304597) + property.Source.PropertyName + Messages.GetString(136304626));
                        return;
                    }
                }
            }

            // From here on, the validated selection is written into the shared options object.
            // Subscribers to UploadCompleted read it from there.
            Options.CustomProperties.Clear();
            GetViewModel().Options.Files = files;
            GetViewModel().Options.StartDate = null;
            // The log text typed on the page becomes the job description.
            GetViewModel().Options.Description = GetViewModel().LogMessage;

            // With no package selected, packageId is null and EndDate is cleared. Otherwise the
            // package id is cast to StatusId.
            long? packageId = GetViewModel().SelectedPackage?.PackageId;
            GetViewModel().Options.EndDate = packageId.HasValue ? (StatusId)packageId.Value : (StatusId?)null;

            UploadCompleted?.Invoke();
        }

        /// <summary>
        /// Runs checks in a fixed order and stops at the first failure after showing its message.
        /// The order is: blank names, names rejected by FileNameHelper.eru, a missing package when
        /// one is required, missing folder ids, model then drawing extensions, and a last
        /// whole-name check. Returns true only if every check passes.
        /// </summary>
        private bool ValidateFiles(List<PririLorFile> files)
        {
            // A name that is null, empty or only whitespace fails here, before eru ever sees it.
            if (files.Any(file => string.IsNullOrWhiteSpace(file.Name)))
            {
                MessageBox.Show(Messages.GetString(136304522));
                return false;
            }

            foreach (PririLorFile file in files)
            {
                if (FileNameHelper.eru(file.Name))
                {
                    MessageBox.Show(Messages.GetString(136304553) + file.Name + Messages.GetString(136304452), Messages.GetString(136304389));
                    return false;
                }
            }

            if (GetViewModel().PackagesRequired && GetViewModel().SelectedPackage == null)
            {
                MessageBox.Show(Messages.GetString(136304417));
                return false;
            }

            // Every file must have a target folder. New rows get one through
            // SelectFolderButton_Click.
            if (files.Any(file => !file.FolderID.HasValue))
            {
                MessageBox.Show(Messages.GetString(136303821));
                return false;
            }

            List<string> modelExtensions = GetViewModel().Options.CadSettings.AllowedModelExtension;
            List<string> drawingExtensions = GetViewModel().Options.CadSettings.AllowedDrawingExtension;

            // The message names the only allowed extension when the list has one entry, and
            // otherwise joins all entries with the message-table separator. The drawing check
            // below builds its message the same way.
            if (files.Any(HasInvalidModelExtension))
            {
                MessageBox.Show(modelExtensions.Count == 1
                    ? Messages.GetString(136303795) + modelExtensions.Single()
                    : Messages.GetString(136303868) + string.Join(Messages.GetString(136248525), modelExtensions));
                return false;
            }

            if (files.Any(HasInvalidDrawingExtension))
            {
                MessageBox.Show(drawingExtensions.Count == 1
                    ? Messages.GetString(136303645) + drawingExtensions.Single()
                    : Messages.GetString(136303715) + string.Join(Messages.GetString(136248525), drawingExtensions));
                return false;
            }

            // Passes only when no file's whole name equals an entry of either extension list.
            // Otherwise the same message as for a blank name is shown.
            if (!files.Any(file => drawingExtensions.Contains(file.Name) || modelExtensions.Contains(file.Name)))
            {
                return true;
            }

            MessageBox.Show(Messages.GetString(136304522));
            return false;
        }

        /// <summary>
        /// Prepares a reload. The displayed model name gets a message-table suffix when the model
        /// is not active, the current rows are dropped, and the combo-box restore flag is reset.
        /// The load itself then runs off the UI thread. The page's Dispatcher is passed as the work
        /// item state, and ExecuteUpload casts it back to marshal list updates.
        /// </summary>
        public void LoadFiles()
        {
            string modelFileName = PathHelper.joc(GetViewModel().Options.ActiveModel);

            GetViewModel().TeklaFileName = Options.IsActive ? modelFileName : modelFileName + Messages.GetString(136304064);

            GetViewModel().List = null;
            _selectionSetupComplited = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().ExecuteUpload), Dispatcher);
        }

        /// <summary>
        /// Applies the chosen folder id and path to the grid-selected rows that are new to Box,
        /// meaning they have no MasterId. Rows that already exist keep their folder. Closing the
        /// picker without a choice leaves every row unchanged.
        /// </summary>
        private void SelectFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var picker = new FolderPickerWindow(GetViewModel().Folders);
            // The picker's result is read only after this call returns.
            Navigator.mio().mix(picker, default(int?), default(int?));

            if (picker.GetSelectedFolder() == null)
            {
                return;
            }

            string folderPath = picker.GetSelectedFolderPath();
            StatusId? folderId = picker.GetSelectedFolder()?.ID;

            foreach (UploadState.UploadFile file in selectedFiles.Where(file => file.NewToBox))
            {
                file.FolderId = folderId;
                file.Path = folderPath;
            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so controls inside grid cells such as combo
        /// boxes also raise it here. Comparing OriginalSource with sender keeps only the grid's own
        /// row selection changes.
        /// </summary>
        private void FileGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != sender)
            {
                return;
            }

            IList items = fileGrid.SelectedItems;
            selectedFiles.Clear();
            foreach (object selectedItem in items)
            {
                // The as cast adds null for any selected item that is not an UploadFile.
                selectedFiles.Add(selectedItem as UploadState.UploadFile);
            }
        }

        /// <summary>
        /// Runs when a binding updates the grid. It restores each combo box selection from
        /// Options.UserAttributes by control name, falling back to index 0 when the stored value is
        /// not among the items. One specially named box defaults to index 2. If sender is not a
        /// DataGrid, the lifted comparison with null is false and the method continues.
        /// </summary>
        private void FileGrid_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid?.Items.Count < 1)
            {
                return;
            }

            if (_comboBoxes_2 != null)
            {
                foreach (ComboBox comboBox in _comboBoxes_2)
                {
                    if (Options.UserAttributes.ContainsKey(comboBox.Name))
                    {
                        int i = comboBox.Items.IndexOf(Options.UserAttributes[comboBox.Name]);
                        comboBox.SelectedIndex = i != -1 ? i : 0;
                    }
                    else if (comboBox.Name.Equals(Messages.GetString(136204754))) comboBox.SelectedIndex = 2;
                    else comboBox.SelectedIndex = 0;
                }
            }

            _comboBoxes.Clear();
            _selectionSetupComplited = true;
        }

        /// <summary>
        /// A model file is invalid when its name ends with none of the allowed model extensions.
        /// EndsWith here is case-sensitive, so "a.ABC" does not match ".abc". Non-model files are
        /// never invalid here.
        /// </summary>
        private bool HasInvalidModelExtension(PririLorFile file)
        {
            return file.ModelFile && !GetViewModel().Options.CadSettings.AllowedModelExtension.Any(extension => file.Name.EndsWith(extension));
        }

        /// <summary>
        /// The mirror of the model check, applied only to non-model files against the allowed
        /// drawing extensions.
        /// </summary>
        private bool HasInvalidDrawingExtension(PririLorFile file)
        {
            return !file.ModelFile && !GetViewModel().Options.CadSettings.AllowedDrawingExtension.Any(extension => file.Name.EndsWith(extension));
        }

        /// <summary>
        /// The view model for the page. It holds the loaded rows, the package choice and the upload
        /// service, and raises property change notifications by calling __ncf27cc8e46ab406457087d6a
        /// with a name from the message table. Most setters skip the notification when the value is
        /// unchanged.
        /// </summary>
        public sealed class UploadState : NotifyingBase, IPropertyNotifier
        {
            private string logMessage;
            private bool nextEnabled;
            private bool showPackages;
            private bool showUploadLogTextBox;
            private ObservableList<UploadFile> list;
            private PackageItem selectedPackage;
            private List<PackageItem> selectablePackages;
            private List<string> comboBoxItems;
            private bool packagesRequired;
            public bool hasVersionedFiles;
            public bool statusColumnVisible;
            private DrawingExportJob options;
            private string teklaFileName;
            /// <summary>
            /// Created anew by each ExecuteUpload. StartUpload then uses the same instance for its
            /// validation call, so validation needs a load to have run first.
            /// </summary>
            public BoxUploadService uploadService;
            public List<PririLorColumn> Columns;
            public List<PririLorFolder> Folders;
            public List<PririLorProperty> FileProperties;
            private List<string> comboBoxItems2 = new List<string>();
            /// <summary>
            /// Captures the synchronization context current at construction. NextEnabled posts
            /// Completed through it, so handlers run on that context rather than on the thread-pool
            /// thread doing the load.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            /// <summary>
            /// Maps each view item Guid to its Category. It is rebuilt at the start of every
            /// ExecuteUpload.
            /// </summary>
            public Dictionary<string, string> titlesByExternalId = new Dictionary<string, string>();

            private event EventHandler Completed;

            private event EventHandler Progress;

            /// <summary>
            /// Bound to the file grid. A null value means no rows are loaded, and StartUpload
            /// treats that as having nothing to upload.
            /// </summary>
            public ObservableList<UploadFile> List
            {
                get => list;
                set
                {
                    if (list == value)
                    {
                        return;
                    }

                    list = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136300928));
                }
            }

            /// <summary>
            /// Each real change also posts Completed through asyncOperation, which PopUp turns into
            /// OptionsChanged. Setting the current value again raises neither the notification nor
            /// the event.
            /// </summary>
            public bool NextEnabled
            {
                get => nextEnabled;
                set
                {
                    if (nextEnabled == value)
                    {
                        return;
                    }

                    nextEnabled = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136301617));
                    asyncOperation.Post(RaiseCompleted, null);
                }
            }

            /// <summary>
            /// Set from the service data in ExecuteUpload and checked by ValidateFiles. This setter
            /// raises no change notification.
            /// </summary>
            public bool PackagesRequired
            {
                get => packagesRequired;
                set => packagesRequired = value;
            }

            public bool ShowPackages
            {
                get => showPackages;
                set
                {
                    if (showPackages == value)
                    {
                        return;
                    }

                    showPackages = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304322));
                }
            }

            public bool ShowUploadLogTextBox
            {
                get => showUploadLogTextBox;
                set
                {
                    if (showUploadLogTextBox == value)
                    {
                        return;
                    }

                    showUploadLogTextBox = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304351));
                }
            }

            public DrawingExportJob Options
            {
                get => options;
                set => options = value;
            }

            public string TeklaFileName
            {
                get => teklaFileName;
                set => teklaFileName = value;
            }

            public string LogMessage
            {
                get => logMessage;
                set
                {
                    if (logMessage == value)
                    {
                        return;
                    }

                    logMessage = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304372));
                }
            }

            public PackageItem SelectedPackage
            {
                get => selectedPackage;
                set
                {
                    if (selectedPackage == value)
                    {
                        return;
                    }

                    selectedPackage = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304259));
                }
            }

            public List<PackageItem> SelectablePackages
            {
                get => selectablePackages;
                set
                {
                    if (selectablePackages == value)
                    {
                        return;
                    }

                    selectablePackages = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304285));
                }
            }

            /// <summary>
            /// Unlike most setters here, this one notifies even when the same list is assigned
            /// again. ComboBoxItems2 below does the same.
            /// </summary>
            public List<string> ComboBoxItems
            {
                get => comboBoxItems;
                set
                {
                    comboBoxItems = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304308));
                }
            }

            public List<string> ComboBoxItems2
            {
                get => comboBoxItems2;
                set
                {
                    comboBoxItems2 = value;
                    __ncf27cc8e46ab406457087d6a(Messages.GetString(136304192));
                }
            }

            public void AddCompletedHandler(EventHandler handler)
            {
                Completed += handler;
            }

            public void RemoveCompletedHandler(EventHandler handler)
            {
                Completed -= handler;
            }

            public void AddProgressHandler(EventHandler handler)
            {
                Progress += handler;
            }

            public void RemoveProgressHandler(EventHandler handler)
            {
                Progress -= handler;
            }

            /// <summary>
            /// Runs on a thread-pool thread with the page Dispatcher as state. It disables Next,
            /// builds a new upload service, and sends the New/Update view items with their computed
            /// titles to llk. Each returned file becomes an UploadFile row, and the package,
            /// visibility and column settings are stored. List changes go through the dispatcher,
            /// while other properties are set directly from this thread. NextEnabled ends true only
            /// if the service call and the row building finished without an exception.
            /// </summary>
            internal override void ExecuteUpload(object state)
            {
                Dispatcher dispatcher = (Dispatcher)state;
                __ncf0a596f5a75b2d794c7d9b7(dispatcher, () => List = null);
                NextEnabled = false;
                uploadService = new BoxUploadService(Options.DrawingName, Options.CadSettings.ProjectID, Options.Comment);
                List<UploadFile> pendingFiles = new List<UploadFile>();

                List<KeyValueStringString> keyValues = new List<KeyValueStringString>();
                titlesByExternalId.Clear();
                // This loop runs before the try block. A repeated view item Guid makes
                // Dictionary.Add throw, and that exception is not handled in this method.
                foreach (DrawingExportJob.ViewItem viewItem in Options.ViewItems)
                {
                    titlesByExternalId.Add(viewItem.Guid, viewItem.Category);
                    if (viewItem.Action == DrawingExportJob.ViewItem.ActionType.New || viewItem.Action == DrawingExportJob.ViewItem.ActionType.Update)
                    {
                        // Only New and Update items are sent for titles, and deleted items are
                        // left out. Each title is built by PathHelper.joa from the item's name,
                        // note and the job sequence.
                        keyValues.Add(new KeyValueStringString { Key = viewItem.Guid, Value = PathHelper.joa(viewItem.Name, viewItem.Note, Options.Sequence) });
                    }
                }

                Dictionary<string, string> titles = keyValues.ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value);

                bool succeeded = true;
                try
                {
                    // A NextPageId of 0 is sent as null. Any other value is passed through as is.
                    int? nextPageId = Options.NextPageId != 0 ? Options.NextPageId : (int?)null;
                    PririLorUploadData uploadData = uploadService.llk(keyValues, Options.IncludeDrawings, TeklaFileName, nextPageId, Options.NextViewId);
                    Folders = uploadData.Folders;
                    Columns = uploadData.Columns;

                    foreach (PririLorFile file in uploadData.Files)
                    {
                        // A missing status list is replaced by an empty one, so the lookups below
                        // always have a list to search.
                        file.SelectableStatusKeyValues = file.SelectableStatusKeyValues ?? new List<KeyValueRPC_IDString>();
                        // Picks the status whose key equals the file's SelectedStatusID, falling
                        // back to the first entry. With no entries the choice is null. Two entries
                        // with the matching key make SingleOrDefault throw, which the catch below
                        // turns into a failed load.
                        KeyValueRPC_IDString selectedStatus =
                            file.SelectableStatusKeyValues.SingleOrDefault(keyValue => Nullable.Equals(keyValue.Key, file.SelectedStatusID))
                            ?? file.SelectableStatusKeyValues.FirstOrDefault();
                        ObservableList<StatusOption> statuses = new ObservableList<StatusOption>(
                            file.SelectableStatusKeyValues.Select(keyValue => new StatusOption { Key = keyValue.Key, Value = keyValue.Value }).ToList());

                        // A model file takes the page's TeklaFileName as its title. Any other file
                        // looks up its ExternalID in the New/Update titles, and an ExternalID
                        // missing there throws KeyNotFoundException, which ends the load as
                        // failed.
                        pendingFiles.Add(new UploadFile
                        {
                            Title = file.ModelFile ? TeklaFileName : titles[file.ExternalID],
                            FileName = file.Name,
                            BoxFileName = file.ExistingBoxName,
                            ExternalId = file.ExternalID,
                            Path = file.Path,
                            Version = file.Version,
                            FolderId = file.FolderID,
                            MasterId = file.MasterID,
                            AreaFileId = file.AreaFileID,
                            ModelFile = file.ModelFile,
                            Properties = new ObservableList<FileProperty>(
                                file.Properties.Select(property => FileProperty.FromBoxProperty(property, !file.ModelFile)).ToList()),
                            AssetType = file.AssetTypeName,
                            StatusCodeRequired = file.StatusCodeRequired,
                            SelectableStatuses = statuses,
                            SelectedStatus = selectedStatus?.Key,
                        });
                    }

                    SelectedPackage = null;
                    SelectablePackages = uploadData.PackageUploadItems?
                        .Select(package => new PackageItem { PackageId = package.PackageID, Name = package.PackageName })
                        .ToList();
                    PackagesRequired = uploadData.PackageRequired;
                    ShowUploadLogTextBox = Options.CadSettings.ShowUploadLogTextBox;
                    ShowPackages = Options.CadSettings.ShowPackages;
                    // First throws when the service returns no files, so an empty result also ends
                    // up as a failed load with Next disabled.
                    FileProperties = uploadData.Files.First().Properties;
                    hasVersionedFiles = uploadData.Files.Any(file => !string.IsNullOrWhiteSpace(file.Version));
                    statusColumnVisible = uploadData.ShowStatusColumn;
                }
                catch (Exception ex)
                {
                    // A service exception is shown with its own text. The authentication check
                    // below then adds its own box.
                    if (ex is BoxUploadService.UploadServiceException)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    if (ex is BoxUploadService.UploadAuthException)
                    {
                        MessageBox.Show(Messages.GetString(136222092));
                    }
                    else
                    {
                        MessageBox.Show(ex.Message);
                    }

                    succeeded = false;
                }

                // Runs through the dispatcher so that only the UI thread changes the bound list.
                // Any rows built before a failure are still shown, while NextEnabled stays false.
                __ncf0a596f5a75b2d794c7d9b7(dispatcher, () =>
                {
                    List?.Clear();
                    if (pendingFiles.Any())
                    {
                        List = new ObservableList<UploadFile>(pendingFiles);
                    }
                });
                NextEnabled = succeeded;
            }

            /// <summary>
            /// Invoked by asyncOperation.Post on the captured context. It raises Completed with a
            /// null sender and null args.
            /// </summary>
            private void RaiseCompleted(object state)
            {
                Completed?.Invoke(null, null);
            }

            /// <summary>
            /// One choice in a row's status dropdown, copied from the service's key/value pairs.
            /// Its setters raise no notifications.
            /// </summary>
            public sealed class StatusOption : ObservableItem
            {
                private StatusId key;
                private string value;

                public StatusId Key
                {
                    get => key;
                    set => key = value;
                }

                public string Value
                {
                    get => value;
                    set => this.value = value;
                }
            }

            /// <summary>
            /// A package offered for selection. StartUpload casts PackageId into the job's EndDate.
            /// </summary>
            public sealed class PackageItem : NamedItem
            {
                public long? PackageId;
                private string packageName;

                public override string Name
                {
                    get => packageName;
                    set => packageName = value;
                }
            }

            /// <summary>
            /// One grid row. It keeps the editable values shown to the user plus the ids needed to
            /// rebuild a PririLorFile for upload.
            /// </summary>
            public sealed class UploadFile : NamedItem
            {
                private bool showStatusColumnFlag;
                private bool isReadOnly;
                private string name;
                private string fileName;
                private string title;
                private string version;
                private string path;
                private string assetType;
                private StatusId? selectedStatus;
                private ObservableList<FileProperty> properties;
                private ObservableList<StatusOption> selectableStatuses;
                private string teklaName;
                private string boxFileName;
                public StatusId? MasterId;
                public StatusId? AreaFileId;
                public StatusId? FolderId;
                private bool isModelFileFlag;
                public bool ModelFile;
                public bool StatusCodeRequired;

                public override string Name
                {
                    get => name;
                    set
                    {
                        if (name == value)
                        {
                            return;
                        }

                        name = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136204294));
                    }
                }

                public string FileName
                {
                    get => fileName;
                    set
                    {
                        if (fileName == value)
                        {
                            return;
                        }

                        fileName = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136303082));
                    }
                }

                public string TeklaName
                {
                    get => teklaName;
                    set => teklaName = value;
                }

                public string BoxFileName
                {
                    get => boxFileName;
                    set => boxFileName = value;
                }

                public string Title
                {
                    get => title;
                    set
                    {
                        if (title == value)
                        {
                            return;
                        }

                        title = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136303099));
                    }
                }

                public string Version
                {
                    get => version;
                    set
                    {
                        if (version == value)
                        {
                            return;
                        }

                        version = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136238203));
                    }
                }

                public string Path
                {
                    get => path;
                    set
                    {
                        if (path == value)
                        {
                            return;
                        }

                        path = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302991));
                    }
                }

                public string AssetType
                {
                    get => assetType;
                    set
                    {
                        if (assetType == value)
                        {
                            return;
                        }

                        assetType = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302996));
                    }
                }

                public StatusId? SelectedStatus
                {
                    get => selectedStatus;
                    set
                    {
                        if (Nullable.Equals(selectedStatus, value))
                        {
                            return;
                        }

                        selectedStatus = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136303012));
                    }
                }

                /// <summary>
                /// True when the file has no MasterId. SelectFolderButton_Click only re-targets
                /// rows for which this holds.
                /// </summary>
                public bool NewToBox => !MasterId.HasValue;

                public bool IsModelFile
                {
                    get => isModelFileFlag;
                    set => isModelFileFlag = value;
                }

                public bool ShowStatusColumn
                {
                    get => showStatusColumnFlag;
                    set
                    {
                        if (showStatusColumnFlag == value)
                        {
                            return;
                        }

                        showStatusColumnFlag = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136303039));
                    }
                }

                public bool IsReadOnly
                {
                    get => isReadOnly;
                    set
                    {
                        if (isReadOnly == value)
                        {
                            return;
                        }

                        isReadOnly = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302920));
                    }
                }

                /// <summary>
                /// Builds a new PririLorFile on every read from the row's current ids, name, path,
                /// status and properties. Title, Version, BoxFileName and AssetType are not carried
                /// over. Converting the properties calls ToBoxProperty for each, which can throw
                /// NotSupportedException.
                /// </summary>
                public PririLorFile File
                {
                    get
                    {
                        PririLorFile file = new PririLorFile
                        {
                            ExternalID = ExternalId,
                            Name = FileName,
                            MasterID = MasterId,
                            AreaFileID = AreaFileId,
                            FolderID = FolderId,
                            ModelFile = ModelFile,
                        };
                        file.Properties = Properties.Select(property => property.ToBoxProperty()).ToList();
                        file.SelectedStatusID = SelectedStatus;
                        file.StatusCodeRequired = StatusCodeRequired;
                        file.Path = Path;
                        return file;
                    }
                }

                public ObservableList<FileProperty> Properties
                {
                    get => properties;
                    set
                    {
                        if (properties == value)
                        {
                            return;
                        }

                        properties = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136231493));
                    }
                }

                public ObservableList<StatusOption> SelectableStatuses
                {
                    get => selectableStatuses;
                    set
                    {
                        if (selectableStatuses == value)
                        {
                            return;
                        }

                        selectableStatuses = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302951));
                    }
                }
            }

            /// <summary>
            /// One editable property of a row. DisplayValue and Date hold the user's values,
            /// BoxDisplayValue and BoxDate the values as loaded, and Source the service property it
            /// came from.
            /// </summary>
            public sealed class FileProperty : ObservableItem
            {
                private string displayValue;
                private string boxDisplayValue;
                private DateTime? date;
                private DateTime? boxDate;
                private bool drawing;
                private bool isReadOnlyFlag;
                private List<string> dropdownValues;
                public PririLorProperty Source;

                public string DisplayValue
                {
                    get => displayValue;
                    set
                    {
                        if (displayValue == value)
                        {
                            return;
                        }

                        displayValue = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302974));
                    }
                }

                public string BoxDisplayValue
                {
                    get => boxDisplayValue;
                    set
                    {
                        if (boxDisplayValue == value)
                        {
                            return;
                        }

                        boxDisplayValue = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302859));
                    }
                }

                public DateTime? Date
                {
                    get => date;
                    set
                    {
                        if (date == value)
                        {
                            return;
                        }

                        date = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136300658));
                    }
                }

                public DateTime? BoxDate
                {
                    get => boxDate;
                    set
                    {
                        if (boxDate == value)
                        {
                            return;
                        }

                        boxDate = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302885));
                    }
                }

                public bool Drawing
                {
                    get => drawing;
                    set
                    {
                        if (drawing == value)
                        {
                            return;
                        }

                        drawing = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136227101));
                    }
                }

                public bool IsReadOnly
                {
                    get => isReadOnlyFlag;
                    set
                    {
                        if (isReadOnlyFlag == value)
                        {
                            return;
                        }

                        isReadOnlyFlag = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302920));
                    }
                }

                public List<string> DropdownValues
                {
                    get => dropdownValues;
                    set
                    {
                        if (dropdownValues == value)
                        {
                            return;
                        }

                        dropdownValues = value;
                        __ncf27cc8e46ab406457087d6a(Messages.GetString(136302903));
                    }
                }

                /// <summary>
                /// Picks the outgoing value by Source.PropertyType. Text, Note and Enum send
                /// DisplayValue. Date and DateTime send Date as its Ticks count in decimal text, or
                /// null when Date is unset. Any other type throws NotSupportedException. Only the
                /// definition master id and the value are copied into the new property.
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
                            value = Date?.Ticks.ToString();
                            break;
                        default:
                            throw new NotSupportedException();
                    }

                    return new PririLorProperty { PropertyDefinitionMasterID = Source.PropertyDefinitionMasterID, DummyString = value };
                }

                /// <summary>
                /// Copies the service string and date into both the editable and the Box fields, so
                /// both pairs start equal. Drawing is true for rows that are not model files, as
                /// passed by ExecuteUpload.
                /// </summary>
                public static FileProperty FromBoxProperty(PririLorProperty property, bool drawing)
                {
                    return new FileProperty
                    {
                        DisplayValue = property.DummyString,
                        Date = property.DummyDateTime,
                        DropdownValues = property.DropdownValues,
                        Source = property,
                        Drawing = drawing,
                        BoxDisplayValue = property.DummyString,
                        BoxDate = property.DummyDateTime,
                    };
                }
            }
        }
    }
}

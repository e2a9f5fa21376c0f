/*
 * Drives one page of an export wizard that lists files to upload, lets the user edit their
 * folders, statuses and properties, and checks them before handing off. The page's Load resets the
 * list and queues UploadViewModel.Load on the thread pool with the UI Dispatcher as state. That
 * method builds an UploadClient, fetches upload data for the Add and Update entries of
 * Options.Entries, turns each returned file into a FileUploadItem and pushes the rows back through
 * the dispatcher. NextEnabled changes on the view model are posted to the thread that created it
 * and relayed by the view's own NextEnabledChanged event. Next needs Completed and a loaded list,
 * runs Validate, the server check ValidateFiles3 and a scan for empty dropdown properties, and
 * only then writes files, package and log text into Options and raises Completed.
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

namespace PririLorExport
{
    /// <summary>
    /// Interaction logic for UploadView.xaml
    /// </summary>
    public sealed partial class UploadView : UserControl, IUploadPage, INotifyChanged
    {
        /// <summary>
        /// False from Load until the grid's binding target updates with the new rows, then set true
        /// by OnFilesGridTargetUpdated.
        /// </summary>
        private bool listLoaded;
        /// <summary>
        /// Emptied each time the grid's binding target updates.
        /// </summary>
        private List<ComboBox> changedComboBoxes = new List<ComboBox>();
        /// <summary>
        /// Combo boxes whose selection is reset from Options.ParsedAttributes, matched by each
        /// box's Name, every time the grid's binding target updates.
        /// </summary>
        private List<ComboBox> attributeComboBoxes = new List<ComboBox>();

        /// <summary>
        /// Static, so one value is shared by every UploadView instance rather than held per page.
        /// </summary>
        public static ComboBox ActiveComboBox;
        public static string ActiveComboBoxValue;

        /// <summary>
        /// Mirrors the grid's current row selection; rebuilt by OnFilesGridSelectionChanged and
        /// read by the folder picker to decide which rows get the chosen folder.
        /// </summary>
        public List<UploadViewModel.FileUploadItem> SelectedFiles = new List<UploadViewModel.FileUploadItem>();

        /// <summary>
        /// The view model is set as DataContext before the subscription, so GetViewModel is
        /// non-null for the relay; assigning a different DataContext later leaves this subscription
        /// on the first view model.
        /// </summary>
        public UploadView()
        {
            InitializeComponent();
            SetViewModel(new UploadViewModel());
            GetViewModel().NextEnabledChanged += OnNextEnabledChanged;
        }

        /// <summary>
        /// The getter reads straight through the view model; the setter ignores the value while
        /// DataContext is null, so Options set before a view model exists are not kept.
        /// </summary>
        public ExportOptions Options {
            get
            {
                return GetViewModel().Options;
            }
            set
            {
                if (GetViewModel() == null)
                    return;
                GetViewModel().Options = value;
            }
        }

        public void OnActivated()
        {
        }

        public string Title => Localizer.GetString(-587959444);

        public bool NextEnabled => GetViewModel().NextEnabled;

        /// <summary>
        /// Recomputed on every read from the current Options; see IsSkippable.
        /// </summary>
        public bool CanSkip => IsSkippable();

        /// <summary>
        /// Casts DataContext, so it returns null when DataContext is null and throws
        /// InvalidCastException when it holds any other type.
        /// </summary>
        public UploadViewModel GetViewModel()
        {
            return (UploadViewModel)DataContext;
        }

        public void SetViewModel(UploadViewModel viewModel)
        {
            DataContext = viewModel;
        }

        public event CompletedHandler Completed;

        public event EventHandler NextEnabledChanged;

        /// <summary>
        /// Re-raises the view model's event as the page's own NextEnabledChanged with the original
        /// sender and args; copying the delegate to a local first keeps an unsubscribe between the
        /// check and the call from leaving it null.
        /// </summary>
        private void OnNextEnabledChanged(object sender, EventArgs e)
        {
            EventHandler handler = NextEnabledChanged;
            if (handler == null)
                return;
            handler(sender, e);
        }

        /// <summary>
        /// Skippable unless CadSettings exists and has a box page; then it is skippable only when
        /// no entry has a Change other than Delete and Options.IsEnabled is false. Example:
        /// HasBoxPage with one Update entry gives false; HasBoxPage with two Delete entries and
        /// IsEnabled false gives true.
        /// </summary>
        private bool IsSkippable()
        {
            if (GetViewModel().Options.CadSettings != null && GetViewModel().Options.CadSettings.HasBoxPage)
            {
                var list = GetViewModel().Options.Entries;
                return !list.Any(item => item.Change != ExportOptions.ExportItem.ChangeKind.Delete) && !GetViewModel().Options.IsEnabled;
            }

            // Without CadSettings, or when it has no box page, the page can always be skipped.
            return true;
        }

        public void OnDeactivated()
        {
        }

        /// <summary>
        /// Steps run in a fixed order and each failure shows a message and returns without raising
        /// Completed: Validate, then the server check, then the dropdown scan. Options is only
        /// written once all of them pass.
        /// </summary>
        public void Next()
        {
            List<string> deletedNames;
            ValidationResult validation;

            // Nothing happens unless something listens to Completed and the view model's list has
            // been loaded.
            if (Completed != null && GetViewModel().List != null)
            {
                // Each FileUploadItem.File read builds a new PririLorFile and converts its
                // properties through ToProperty, so a property of an unsupported type throws
                // NotSupportedException here.
                var files = GetViewModel().List?.Select(item => item.File).ToList();
                try
                {
                    if (!Validate(files))
                        return;
                    // Guids of entries marked for deletion are passed to ValidateFiles3 alongside
                    // the files.
                    deletedNames = GetViewModel().Options.Entries
                        .Where(item => item.Change == ExportOptions.ExportItem.ChangeKind.Delete)
                        .Select(item => item.Guid)
                        .ToList();
                    // A null result skips both the error and the warning handling and counts as a
                    // pass.
                    validation = GetViewModel().Client.ValidateFiles3(files, deletedNames, Options.ViewCounter, false);
                    if (validation != null)
                    {
                        List<string> errors = validation.errors;
                        if (errors != null && errors.Any())
                        {
                            // Without IncludeParts any error at all blocks the step; the errors
                            // are joined with a localized separator into one message.
                            if (!Options.IncludeParts)
                            {
                                MessageBox.Show(string.Join(Localizer.GetString(-587897294), errors));
                                return;
                            }

                            // With IncludeParts exactly one specific localized error is tolerated:
                            // for errors holding only that text the code falls through, while two
                            // errors, or one different error, block. Warnings after this are shown
                            // but never block.
                            if (errors.Count > 1 || !errors.Contains(Localizer.GetString(-587886739)))
                            {
                                MessageBox.Show(string.Join(Localizer.GetString(-587897294), errors));
                                return;
                            }
                        }

                        List<string> warnings = validation.warnings;
                        if (warnings != null && warnings.Any())
                        {
                            MessageBox.Show(string.Join(Localizer.GetString(-587897294), warnings));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception raised inside the try is logged with its message, reported to
                    // the user and ends the step.
                    Logger.LogError(Localizer.GetString(-587959414) + ex.Message, ex);
                    if (ex is UploadClient.ServiceException)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    // Access-denied exceptions get their own localized text; every other exception
                    // type reaches the generic localized text.
                    if (ex is UploadClient.AccessDeniedException)
                    {
                        MessageBox.Show(Localizer.GetString(-587911096));
                    }
                    else
                    {
                        MessageBox.Show(Localizer.GetString(-587959378));
                    }

                    return;
                }

                // A property that offers dropdown values but has no DisplayValue stops the step,
                // naming that property's PropertyName in the message; the first such property
                // found is the one reported.
                foreach (var item in GetViewModel().List)
                {
                    foreach (var property in item.Properties)
                    {
                        if (property.DropdownValues.Count > 0 && property.DisplayValue == null)
                        {
                            MessageBox.Show(Localizer.GetString(-587959322) + property.Source.PropertyName + Localizer.GetString(-587959797));
                            return;
                        }
                    }
                }

                // UserFields is emptied, the validated files stored and PageNumber reset before
                // Completed is raised.
                Options.UserFields.Clear();
                GetViewModel().Options.Files = files;
                GetViewModel().Options.PageNumber = null;
                // The log text box's content is stored in OutputFolder.
                GetViewModel().Options.OutputFolder = GetViewModel().LogMessage;
                // A chosen package's Id becomes SheetNumber via a cast to Identifier; no package,
                // or a package whose Id is null, leaves SheetNumber null.
                long? packageId = GetViewModel().SelectedPackage?.Id;
                GetViewModel().Options.SheetNumber = packageId.HasValue ? new Identifier?((Identifier)packageId.GetValueOrDefault()) : null;
                Completed?.Invoke();
            }
        }

        /// <summary>
        /// Checks run in order and the first failure shows one message and returns false: blank
        /// names, names for which FileNameFilter.jry returns true, a required but unselected
        /// package, files without a folder, model files with a disallowed extension, drawing files
        /// with a disallowed extension, and names equal to an allowed extension.
        /// </summary>
        private bool Validate(List<PririLorFile> files)
        {
            if (files.Any(file => string.IsNullOrWhiteSpace(file.Name)))
            {
                MessageBox.Show(Localizer.GetString(-587959773));
                return false;
            }

            foreach (var file in files)
            {
                // Files for which the filter returns false are passed over; the first one it
                // returns true for is reported by name with a localized caption.
                if (!FileNameFilter.jry(file.Name))
                    continue;
                MessageBox.Show(Localizer.GetString(-587959742) + file.Name + Localizer.GetString(-587959723), Localizer.GetString(-587959658));
                return false;
            }

            if (GetViewModel().PackagesRequired && GetViewModel().SelectedPackage == null)
            {
                MessageBox.Show(Localizer.GetString(-587959622));
                return false;
            }

            // FolderID comes from the fetched data or from the folder picker; any file still
            // without one blocks the step.
            if (files.Any(file => !file.FolderID.HasValue))
            {
                MessageBox.Show(Localizer.GetString(-587959586));
                return false;
            }

            if (files.Any(IsModelExtensionNotAllowed))
            {
                // The wording depends on the count: with exactly one allowed extension that single
                // value is appended, otherwise all of them are joined with a localized separator.
                MessageBox.Show(GetViewModel().Options.CadSettings.AllowedModelExtension.Count == 1 ? (Localizer.GetString(-587959996) + GetViewModel().Options.CadSettings.AllowedModelExtension.Single()) : (Localizer.GetString(-587960051) + string.Join(Localizer.GetString(-587900663), GetViewModel().Options.CadSettings.AllowedModelExtension)));
                return false;
            }

            // A drawing here is any file whose ModelFile is false; it fails when its name ends
            // with none of the allowed drawing extensions.
            if (files.Any(dwg =>
            {
                var filter = new DrawingFileFilter();
                filter.File = dwg;
                return !filter.File.ModelFile && !GetViewModel().Options.CadSettings.AllowedDrawingExtension.Any(filter.EndsWith);
            }))
            {
                MessageBox.Show(GetViewModel().Options.CadSettings.AllowedDrawingExtension.Count() == 1 ? (Localizer.GetString(-587959890) + GetViewModel().Options.CadSettings.AllowedDrawingExtension.Single()) : (Localizer.GetString(-587959948) + string.Join(Localizer.GetString(-587900663), GetViewModel().Options.CadSettings.AllowedDrawingExtension)));
                return false;
            }

            // Last, a whole file name equal to one of the allowed extension strings, with nothing
            // before it, is rejected with the same message as a blank name.
            if (!files.Any(IsExtensionOnly))
                return true;

            MessageBox.Show(Localizer.GetString(-587959773));
            return false;
        }

        /// <summary>
        /// Resets the page and starts the background fetch: the list is cleared and listLoaded set
        /// false before the work item is queued, and the Dispatcher is passed as state so
        /// UploadViewModel.Load can send list updates back to the UI thread.
        /// </summary>
        public void Load()
        {
            string name = ModelQueries.mcs(GetViewModel().Options.Model);
            // With auto naming the name from ModelQueries.mcs is used unchanged; otherwise a
            // localized suffix is appended.
            GetViewModel().TeklaFileName = Options.IsAutoNaming ? name : name + Localizer.GetString(-587959847);
            GetViewModel().List = null;
            listLoaded = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().Load, Dispatcher);
        }

        /// <summary>
        /// Opens a folder dialog over the view model's Folders and, if a folder was picked, assigns
        /// its ID and path to the selected rows. Only rows with NewToBox set change; rows that have
        /// a MasterId keep their folder and path.
        /// </summary>
        private void OnSelectFolderClick(object sender, RoutedEventArgs e)
        {
            var dialog = new dje_qL4VDC825375AL7CUPFE8BTT7WP2HSXCP4WMCLHFALJFX6S52JS6ETP6R72KGE6FGPFCH3PUDAD67M3UG7U2G9R8UV9VH4P522Z5Z59Z_ejd(GetViewModel().Folders);
            AppServices.hjm().hjv(dialog, null, null);
            // A null selected folder leaves every row unchanged.
            if (dialog.GetSelectedFolder() == null)
                return;
            string path = dialog.GetSelectedFolderPath();
            Identifier? folderId = dialog.GetSelectedFolder()?.ID;
            var selection = SelectedFiles.Where(item => item.NewToBox);
            foreach (var item in selection)
            {
                item.FolderId = folderId;
                item.Path = path;
            }
        }

        /// <summary>
        /// Runs when the grid's bound data arrives and resets each attribute combo box, then
        /// empties changedComboBoxes and sets listLoaded. A name found in Options.ParsedAttributes
        /// selects that value's index, or 0 when the value is not among the items; a name not found
        /// selects index 2 for one specific localized name and 0 for all others.
        /// </summary>
        private void OnFilesGridTargetUpdated(object sender, DataTransferEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            // An empty grid returns early; a sender that is not a DataGrid makes the lifted
            // comparison null < 1, which is false, so it does not return.
            if (dataGrid?.Items.Count < 1)
                return;
            if (attributeComboBoxes != null)
            {
                foreach (var comboBox in attributeComboBoxes)
                {
                    if (Options.ParsedAttributes.ContainsKey(comboBox.Name))
                    {
                        int index = comboBox.Items.IndexOf(Options.ParsedAttributes[comboBox.Name]);
                        // Example: items [A, B, C] with parsed value C gives index 2; a parsed
                        // value D gives -1 from IndexOf and falls back to 0.
                        comboBox.SelectedIndex = ((index != -1) ? index : 0);
                        continue;
                    }

                    comboBox.SelectedIndex = comboBox.Name.Equals(Localizer.GetString(-587860970)) ? 2 : 0;
                }
            }

            changedComboBoxes.Clear();
            listLoaded = true;
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so combo boxes inside grid cells also raise
        /// it here; comparing OriginalSource with sender keeps only the grid's own row selection
        /// changes.
        /// </summary>
        private void OnFilesGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != sender)
                return;
            // SelectedFiles is rebuilt from scratch to mirror the grid; an item of any other type
            // is added as null through the as cast.
            IList selectedItems = FilesGrid.SelectedItems;
            SelectedFiles.Clear();
            foreach (object item in selectedItems)
            {
                SelectedFiles.Add(item as UploadViewModel.FileUploadItem);
            }
        }

        /// <summary>
        /// True only for model files whose name ends with none of the allowed model extensions;
        /// drawing files are never reported here.
        /// </summary>
        private bool IsModelExtensionNotAllowed(PririLorFile file)
        {
            var filter = new ModelFileFilter();
            filter.File = file;
            return filter.File.ModelFile && !GetViewModel().Options.CadSettings.AllowedModelExtension.Any(filter.EndsWith);
        }

        /// <summary>
        /// Compares the whole file name for exact equality with each entry of both extension lists,
        /// not as a suffix test.
        /// </summary>
        private bool IsExtensionOnly(PririLorFile file)
        {
            return GetViewModel().Options.CadSettings.AllowedDrawingExtension.Contains(file.Name) || GetViewModel().Options.CadSettings.AllowedModelExtension.Contains(file.Name);
        }

        /// <summary>
        /// Holds the file whose name the extension test reads, so File must be set before EndsWith
        /// is called. string.EndsWith(string) compares case-sensitively under the current culture,
        /// so an upper-case suffix does not match a lower-case entry.
        /// </summary>
        private sealed class ModelFileFilter
        {
            internal bool EndsWith(string extension)
            {
                return File.Name.EndsWith(extension);
            }

            public PririLorFile File;
        }

        /// <summary>
        /// Same shape as ModelFileFilter, used for the drawing-extension check in Validate.
        /// </summary>
        private sealed class DrawingFileFilter
        {
            internal bool EndsWith(string extension)
            {
                return this.File.Name.EndsWith(extension);
            }

            public PririLorFile File;
        }

        /// <summary>
        /// Owns the page's data: it fetches upload data through UploadClient on a worker thread,
        /// exposes the rows, packages and visibility flags for binding, and signals NextEnabled
        /// changes on the thread that created it.
        /// </summary>
        public sealed class UploadViewModel : ViewModelBase, INotifyChanged
        {
            private string logMessage;
            private bool nextEnabled;
            private bool showPackages;
            private bool showUploadLogTextBox;
            private ObservableList<FileUploadItem> items;
            private Package selectedPackage;
            private List<Package> selectablePackages;
            private List<string> comboBoxItems;
            /// <summary>
            /// Starts as an empty list, while comboBoxItems starts null.
            /// </summary>
            private List<string> comboBoxItems2 = new List<string>();
            /// <summary>
            /// Created when the view model is constructed, capturing that thread's
            /// SynchronizationContext; Post later runs callbacks on it. UploadView builds the view
            /// model in its constructor, so the UI thread's context is the one captured.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            private bool packagesRequired;
            /// <summary>
            /// True when at least one fetched file has a non-blank Version; set by Load without
            /// change notification.
            /// </summary>
            public bool AnyExistingVersion;
            public bool StatusColumnVisible;
            private ExportOptions options;
            private string teklaFileName;
            /// <summary>
            /// Maps the Guid of every entry in Options.Entries, deletes included, to its EntryType;
            /// cleared and refilled by each Load, and Add throws ArgumentException on a repeated
            /// Guid.
            /// </summary>
            public Dictionary<string, string> ExportValues = new Dictionary<string, string>();
            /// <summary>
            /// Created anew by each Load from Options and the project id; Next calls ValidateFiles3
            /// on it, so Next relies on Load having run.
            /// </summary>
            public UploadClient Client;
            public List<PririLorColumn> Columns;
            public List<PririLorFolder> Folders;
            public List<PririLorProperty> FileProperties;

            public event EventHandler NextEnabledChanged;

            public event EventHandler Changed;

            /// <summary>
            /// Runs on a thread-pool thread with the Dispatcher as state. It clears the list on the
            /// dispatcher, disables Next, builds the client, sends the Add and Update entries with
            /// composed titles to GetUploadData2, converts each returned file into a
            /// FileUploadItem, then fills package and visibility settings. The rows are shown
            /// through the dispatcher whether or not the fetch succeeded, and Next is enabled only
            /// on success.
            /// </summary>
            internal override void Load(object state)
            {
                var callbacks = new UploadCallbacks();
                callbacks.ViewModel = this;
                RunOnDispatcher((Dispatcher)state, new Action(callbacks.ClearList));
                // Set from this worker thread; the setter posts the NextEnabledChanged event
                // through asyncOperation instead of raising it here.
                NextEnabled = false;
                Client = new UploadClient(Options.qcr, Options.CadSettings.ProjectID, Options.qcs);
                callbacks.Items = new List<FileUploadItem>();
                List<KeyValueStringString> list = new List<KeyValueStringString>();
                ExportValues.Clear();
                // Every entry goes into ExportValues, but only Add and Update entries are sent,
                // each with a title built by ModelQueries.ComposeText from name, code and
                // Options.Version.
                foreach (var item in Options.Entries)
                {
                    ExportValues.Add(item.Guid, item.EntryType);
                    if (item.Change != ExportOptions.ExportItem.ChangeKind.Add && item.Change != ExportOptions.ExportItem.ChangeKind.Update)
                        continue;
                    list.Add(new KeyValueStringString()
                    {
                        Key = item.Guid,
                        Value = ModelQueries.ComposeText(item.Name, item.Code, Options.Version)
                    });
                }
                // Titles keyed by Guid for non-model rows below; a file whose ExternalID is not a
                // key throws KeyNotFoundException inside the try, which ends the fetch as a
                // failure.
                var titles = list.ToDictionary(pair => pair.Key, pair => pair.Value);
                bool succeeded = true;
                try
                {
                    // A PartCounter of 0 means no limit and is sent as null; any other value, such
                    // as 25, is sent unchanged.
                    int? limit = Options.PartCounter != 0 ? new int?(Options.PartCounter) : null;
                    PririLorUploadData upLoad = Client.GetUploadData2(list, Options.IsEnabled, TeklaFileName, limit, Options.ViewCounter);
                    Folders = upLoad.Folders;
                    Columns = upLoad.Columns;
                    foreach (var file in upLoad.Files)
                    {
                        var context = new FileUploadContext();
                        context.File = file;
                        // A null status list is replaced with an empty one, so the lookups below
                        // and the StatusOption list work for every file.
                        context.File.SelectableStatusKeyValues = context.File.SelectableStatusKeyValues ?? new List<KeyValueRPC_IDString>();
                        // The status whose key equals SelectedStatusID is preselected, else the
                        // first status, else none; SingleOrDefault throws if two statuses match.
                        // Example: SelectedStatusID null matches nothing, so the first status is
                        // used.
                        var selectedStatus = context.File.SelectableStatusKeyValues.SingleOrDefault(context.IsSelectedStatus) ?? context.File.SelectableStatusKeyValues.FirstOrDefault();
                        var statuses = new ObservableList<StatusOption>(context.File.SelectableStatusKeyValues.Select(pair => new StatusOption
                        {
                            Key = pair.Key,
                            Value = pair.Value
                        }).ToList());
                        // Model files take TeklaFileName as their title; other files take the
                        // title composed for their ExternalID. Apart from the title and the
                        // property factory, both branches copy the same fields.
                        if (context.File.ModelFile)
                        {
                            callbacks.Items.Add(new FileUploadItem()
                            {
                                Title = TeklaFileName,
                                FileName = context.File.Name,
                                BoxFileName = context.File.ExistingBoxName,
                                nyp = context.File.ExternalID,
                                Path = context.File.Path,
                                Version = context.File.Version,
                                FolderId = context.File.FolderID,
                                MasterId = context.File.MasterID,
                                AreaFileId = context.File.AreaFileID,
                                ModelFile = context.File.ModelFile,
                                Properties = new ObservableList<FileProperty>(context.File.Properties.Select(context.CreateModelFileProperty).ToList()),
                                AssetType = context.File.AssetTypeName,
                                StatusCodeRequired = context.File.StatusCodeRequired,
                                SelectableStatuses = statuses,
                                SelectedStatus = selectedStatus?.Key
                            });
                        }
                        else
                        {
                            callbacks.Items.Add(new FileUploadItem()
                            {
                                Title = titles[context.File.ExternalID],
                                FileName = context.File.Name,
                                BoxFileName = context.File.ExistingBoxName,
                                nyp = context.File.ExternalID,
                                Path = context.File.Path,
                                Version = context.File.Version,
                                FolderId = context.File.FolderID,
                                MasterId = context.File.MasterID,
                                AreaFileId = context.File.AreaFileID,
                                ModelFile = context.File.ModelFile,
                                Properties = new ObservableList<FileProperty>(context.File.Properties.Select(context.CreateDrawingFileProperty).ToList()),
                                AssetType = context.File.AssetTypeName,
                                StatusCodeRequired = context.File.StatusCodeRequired,
                                SelectableStatuses = statuses,
                                SelectedStatus = selectedStatus?.Key
                            });
                        }
                    }

                    // The selection is reset before the new list is set; a null PackageUploadItems
                    // leaves SelectablePackages null.
                    SelectedPackage = null;
                    SelectablePackages = upLoad.PackageUploadItems?.Select(packageItem => new Package
                    {
                        Id = packageItem.PackageID,
                        Name = packageItem.PackageName
                    }).ToList();

                    PackagesRequired = upLoad.PackageRequired;
                    ShowUploadLogTextBox = Options.CadSettings.ShowUploadLogTextBox;
                    ShowPackages = Options.CadSettings.ShowPackages;
                    // FileProperties takes the first file's property list; with no files First
                    // throws and the fetch counts as failed.
                    FileProperties = upLoad.Files.First().Properties;
                    AnyExistingVersion = upLoad.Files.Any(file => !string.IsNullOrWhiteSpace(file.Version));
                    StatusColumnVisible = upLoad.ShowStatusColumn;
                }
                catch (Exception ex)
                {
                    // Service exceptions and other exceptions show their own message, access
                    // denied shows a localized text; any failure keeps Next disabled.
                    if (ex is UploadClient.ServiceException)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    else if (ex is UploadClient.AccessDeniedException)
                    {
                        MessageBox.Show(Localizer.GetString(-587911096));
                    }
                    else
                    {
                        MessageBox.Show(ex.Message);
                    }

                    succeeded = false;
                }

                // Posted after the try, so a failed fetch still shows whatever rows were built
                // before the failure.
                RunOnDispatcher((Dispatcher)state, new Action(callbacks.ShowItems));
                NextEnabled = succeeded;
            }

            /// <summary>
            /// Runs through asyncOperation.Post on the creating thread and raises
            /// NextEnabledChanged with null sender and args; UploadView relays these to its own
            /// listeners.
            /// </summary>
            private void RaiseNextEnabledChanged(object state)
            {
                var eventHandler = NextEnabledChanged;
                if (eventHandler == null)
                    return;
                eventHandler(null, null);
            }

            /// <summary>
            /// Notifies only when a different list instance is assigned; UploadCallbacks sets it to
            /// null and later to a fresh list on the dispatcher.
            /// </summary>
            public ObservableList<FileUploadItem> List {
                get
                {
                    return items;
                }
                set
                {
                    if (items == value)
                        return;
                    items = value;
                    OnPropertyChanged(Localizer.GetString(-587961319));
                }
            }

            /// <summary>
            /// On a real change it raises the property notification at once and posts
            /// NextEnabledChanged to the creating thread; assigning the same value does neither.
            /// </summary>
            public bool NextEnabled {
                get
                {
                    return nextEnabled;
                }
                set
                {
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    OnPropertyChanged(Localizer.GetString(-587961910));
                    asyncOperation.Post(RaiseNextEnabledChanged, null);
                }
            }

            /// <summary>
            /// Plain field without change notification; Validate reads it to demand a selected
            /// package.
            /// </summary>
            public bool PackagesRequired {
                get
                {
                    return packagesRequired;
                }
                set
                {
                    packagesRequired = value;
                }
            }

            /// <summary>
            /// Copied from CadSettings by Load.
            /// </summary>
            public bool ShowPackages {
                get
                {
                    return showPackages;
                }
                set
                {
                    if (showPackages == value)
                        return;
                    showPackages = value;
                    OnPropertyChanged(Localizer.GetString(-587959077));
                }
            }

            public bool ShowUploadLogTextBox {
                get
                {
                    return showUploadLogTextBox;
                }
                set
                {
                    if (showUploadLogTextBox == value)
                        return;
                    showUploadLogTextBox = value;
                    OnPropertyChanged(Localizer.GetString(-587959064));
                }
            }

            /// <summary>
            /// Plain field without change notification; the view's Options property reads and
            /// writes it.
            /// </summary>
            public ExportOptions Options {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                }
            }

            /// <summary>
            /// Set by UploadView.Load before the fetch, sent to GetUploadData2 and used as the
            /// title of model-file rows.
            /// </summary>
            public string TeklaFileName {
                get
                {
                    return teklaFileName;
                }
                set
                {
                    teklaFileName = value;
                }
            }

            /// <summary>
            /// Next copies this text into Options.OutputFolder.
            /// </summary>
            public string LogMessage {
                get
                {
                    return logMessage;
                }
                set
                {
                    if (logMessage == value)
                        return;
                    logMessage = value;
                    OnPropertyChanged(Localizer.GetString(-587959547));
                }
            }

            /// <summary>
            /// Reset to null by each Load; Validate requires it when PackagesRequired is set, and
            /// Next reads its Id.
            /// </summary>
            public Package SelectedPackage {
                get
                {
                    return selectedPackage;
                }
                set
                {
                    if (selectedPackage == value)
                        return;
                    selectedPackage = value;
                    OnPropertyChanged(Localizer.GetString(-587959532));
                }
            }

            public List<Package> SelectablePackages {
                get
                {
                    return selectablePackages;
                }
                set
                {
                    if (selectablePackages == value)
                        return;
                    selectablePackages = value;
                    OnPropertyChanged(Localizer.GetString(-587959506));
                }
            }

            /// <summary>
            /// Unlike most setters here, this one notifies even when the same list is assigned
            /// again.
            /// </summary>
            public List<string> ComboBoxItems {
                get
                {
                    return comboBoxItems;
                }
                set
                {
                    comboBoxItems = value;
                    OnPropertyChanged(Localizer.GetString(-587959483));
                }
            }

            public List<string> ComboBoxItems2 {
                get
                {
                    return comboBoxItems2;
                }
                set
                {
                    comboBoxItems2 = value;
                    OnPropertyChanged(Localizer.GetString(-587959463));
                }
            }

            /// <summary>
            /// One entry of a file's status list: the server key and its display text. Its setters
            /// raise no change notification.
            /// </summary>
            public sealed class StatusOption : ObservableItem
            {
                private Identifier key;
                private string value;
                public Identifier Key {
                    get
                    {
                        return key;
                    }
                    set
                    {
                        key = value;
                    }
                }

                public string Value {
                    get
                    {
                        return this.value;
                    }
                    set
                    {
                        this.value = value;
                    }
                }
            }

            /// <summary>
            /// Carries the current file to the callbacks used while converting it in Load; File
            /// must be set before they run.
            /// </summary>
            internal sealed class FileUploadContext
            {
                /// <summary>
                /// True only when the file has a SelectedStatusID equal to the pair's key as a
                /// long. Example: key 7 with selection 7 gives true; key 0 with no selection gives
                /// false, because HasValue is checked as well as the defaulted value.
                /// </summary>
                internal bool IsSelectedStatus(KeyValueRPC_IDString pair)
                {
                    long key = (long)pair.Key;
                    Identifier? selectedId = File.SelectedStatusID;
                    long? selected = selectedId.HasValue ? new long?((long)selectedId.GetValueOrDefault()) : null;
                    return key == selected.GetValueOrDefault() && selected.HasValue;
                }

                /// <summary>
                /// Both factory methods pass !File.ModelFile as the drawing flag to
                /// FileProperty.Create.
                /// </summary>
                internal FileProperty CreateModelFileProperty(PririLorProperty property)
                {
                    return FileProperty.Create(property, !File.ModelFile);
                }

                internal FileProperty CreateDrawingFileProperty(PririLorProperty property)
                {
                    return FileProperty.Create(property, !File.ModelFile);
                }

                public PririLorFile File;
            }

            /// <summary>
            /// Pairs the view model with the rows built on the worker thread so ClearList and
            /// ShowItems can run later on the dispatcher.
            /// </summary>
            internal sealed class UploadCallbacks
            {
                public UploadViewModel ViewModel;
                public List<FileUploadItem> Items;

                internal void ClearList()
                {
                    ViewModel.List = null;
                }

                /// <summary>
                /// Empties any current list, then assigns a new list only when rows exist; with no
                /// rows List is not replaced.
                /// </summary>
                internal void ShowItems()
                {
                    ViewModel.List?.Clear();
                    if (Items.Any())
                        ViewModel.List = new ObservableList<FileUploadItem>(Items);
                }
            }

            /// <summary>
            /// A selectable package: its name for display and the Id that Next turns into
            /// SheetNumber.
            /// </summary>
            public sealed class Package : NamedEntry
            {
                public override string Name {
                    get
                    {
                        return name;
                    }
                    set
                    {
                        name = value;
                    }
                }

                public long? Id;

                private string name;
            }

            /// <summary>
            /// Editable copy of one server property for a row. DisplayValue and Date hold the value
            /// sent back, BoxDisplayValue and BoxDate start from the same received values, and
            /// ToProperty turns it back into a PririLorProperty.
            /// </summary>
            public sealed class FileProperty : ObservableItem
            {
                private string displayValue;
                private string boxDisplayValue;
                private DateTime? date;
                private DateTime? boxDate;
                private bool drawing;
                private bool isReadOnly;
                private List<string> dropdownValues;
                public PririLorProperty Source;
                public string DisplayValue {
                    get
                    {
                        return displayValue;
                    }
                    set
                    {
                        if (displayValue == value)
                            return;
                        displayValue = value;
                        OnPropertyChanged(Localizer.GetString(-587959153));
                    }
                }

                public string BoxDisplayValue {
                    get
                    {
                        return boxDisplayValue;
                    }
                    set
                    {
                        if (boxDisplayValue == value)
                            return;
                        boxDisplayValue = value;
                        OnPropertyChanged(Localizer.GetString(-587959140));
                    }
                }

                public DateTime? Date {
                    get
                    {
                        return date;
                    }
                    set
                    {
                        var dateTime = date;
                        DateTime? dateTime2 = value;
                        // Skips the notification when both are null or both hold the same
                        // DateTime; null to null raises nothing, null to a value raises it.
                        if (dateTime.HasValue == dateTime2.HasValue && (!dateTime.HasValue || dateTime.GetValueOrDefault() == dateTime2.GetValueOrDefault()))
                            return;
                        date = value;
                        OnPropertyChanged(Localizer.GetString(-587960949));
                    }
                }

                public DateTime? BoxDate {
                    get
                    {
                        return boxDate;
                    }
                    set
                    {
                        var dateTime = boxDate;
                        DateTime? dateTime2 = value;
                        if (dateTime.HasValue == dateTime2.HasValue && (!dateTime.HasValue || dateTime.GetValueOrDefault() == dateTime2.GetValueOrDefault()))
                            return;
                        boxDate = value;
                        OnPropertyChanged(Localizer.GetString(-587959114));
                    }
                }

                public bool Drawing {
                    get
                    {
                        return drawing;
                    }
                    set
                    {
                        if (drawing == value)
                            return;
                        drawing = value;
                        OnPropertyChanged(Localizer.GetString(-587920167));
                    }
                }

                public bool IsReadOnly {
                    get
                    {
                        return isReadOnly;
                    }
                    set
                    {
                        if (isReadOnly == value)
                            return;
                        isReadOnly = value;
                        OnPropertyChanged(Localizer.GetString(-587959199));
                    }
                }

                public List<string> DropdownValues {
                    get
                    {
                        return dropdownValues;
                    }
                    set
                    {
                        if (dropdownValues == value)
                            return;
                        dropdownValues = value;
                        OnPropertyChanged(Localizer.GetString(-587959104));
                    }
                }

                /// <summary>
                /// Text, Note and Enum send DisplayValue; DateTime and Date send Date's Ticks as a
                /// decimal string, or null without a date; any other type throws
                /// NotSupportedException. Only the definition id and the value are carried over.
                /// </summary>
                public PririLorProperty ToProperty()
                {
                    string value;
                    switch (Source.PropertyType)
                    {
                        case PropertyTypeEnum.Text:
                        case PropertyTypeEnum.Note:
                        case PropertyTypeEnum.Enum:
                            value = DisplayValue;
                            break;
                        case PropertyTypeEnum.DateTime:
                        case PropertyTypeEnum.Date:
                            {
                                var dateTime = Date;
                                // Example: a Date one second after DateTime.MinValue has
                                // 10,000,000 ticks and is sent as "10000000".
                                value = dateTime.HasValue ? dateTime.GetValueOrDefault().Ticks.ToString() : null;
                                break;
                            }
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
                /// Copies DummyString and DummyDateTime into both the editable and the Box fields,
                /// shares the source's DropdownValues list, and keeps the source property for
                /// ToProperty.
                /// </summary>
                public static FileProperty Create(PririLorProperty property, bool drawing)
                {
                    var result = new FileProperty();
                    result.DisplayValue = property.DummyString;
                    result.Date = property.DummyDateTime;
                    result.DropdownValues = property.DropdownValues;
                    result.Source = property;
                    result.Drawing = drawing;
                    result.BoxDisplayValue = property.DummyString;
                    result.BoxDate = property.DummyDateTime;
                    return result;
                }
            }

            /// <summary>
            /// One grid row. Load fills it from a fetched file; File rebuilds a PririLorFile from
            /// its current values for validation and for Options.Files.
            /// </summary>
            public sealed class FileUploadItem : NamedEntry
            {
                private bool showStatusColumn;
                private bool isReadOnly;
                private string name;
                private string fileName;
                private string title;
                private string version;
                private string path;
                private string assetType;
                private Identifier? selectedStatus;
                private ObservableList<FileProperty> properties;
                private ObservableList<StatusOption> selectableStatuses;
                private string teklaName;
                private string boxFileName;
                public Identifier? MasterId;
                public Identifier? AreaFileId;
                public Identifier? FolderId;
                private bool isModelFile;
                public bool ModelFile;
                public bool StatusCodeRequired;
                public override string Name {
                    get
                    {
                        return name;
                    }
                    set
                    {
                        if (name == value)
                            return;
                        name = value;
                        OnPropertyChanged(Localizer.GetString(-587860542));
                    }
                }

                public string FileName {
                    get
                    {
                        return fileName;
                    }
                    set
                    {
                        if (fileName == value)
                            return;
                        fileName = value;
                        OnPropertyChanged(Localizer.GetString(-587959293));
                    }
                }

                public string TeklaName {
                    get
                    {
                        return teklaName;
                    }
                    set
                    {
                        teklaName = value;
                    }
                }

                public string BoxFileName {
                    get
                    {
                        return boxFileName;
                    }
                    set
                    {
                        boxFileName = value;
                    }
                }

                public string Title {
                    get
                    {
                        return title;
                    }
                    set
                    {
                        if (title == value)
                            return;
                        title = value;
                        OnPropertyChanged(Localizer.GetString(-587959284));
                    }
                }

                public string Version {
                    get
                    {
                        return version;
                    }
                    set
                    {
                        if (version == value)
                            return;
                        version = value;
                        OnPropertyChanged(Localizer.GetString(-587894337));
                    }
                }

                public string Path {
                    get
                    {
                        return path;
                    }
                    set
                    {
                        if (path == value)
                            return;
                        path = value;
                        OnPropertyChanged(Localizer.GetString(-587959272));
                    }
                }

                public string AssetType {
                    get
                    {
                        return assetType;
                    }
                    set
                    {
                        if (assetType == value)
                            return;
                        assetType = value;
                        OnPropertyChanged(Localizer.GetString(-587959259));
                    }
                }

                /// <summary>
                /// Compares old and new ids as long values and treats two nulls as equal, notifying
                /// only on a real change; 5 to 5 is ignored, null to 5 notifies.
                /// </summary>
                public Identifier? SelectedStatus {
                    get
                    {
                        return selectedStatus;
                    }
                    set
                    {
                        Identifier? current = selectedStatus;
                        long? oldValue = current.HasValue ? new long?((long)current.GetValueOrDefault()) : null;
                        current = value;
                        long? newValue = current.HasValue ? new long?((long)current.GetValueOrDefault()) : null;
                        if (oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue)
                            return;
                        selectedStatus = value;
                        OnPropertyChanged(Localizer.GetString(-587959243));
                    }
                }

                /// <summary>
                /// True when the row has no MasterId; the folder picker changes only such rows.
                /// </summary>
                public bool NewToBox => !MasterId.HasValue;

                /// <summary>
                /// Separate from the public ModelFile field, which is the one Load sets and File
                /// copies.
                /// </summary>
                public bool IsModelFile {
                    get
                    {
                        return isModelFile;
                    }
                    set
                    {
                        isModelFile = value;
                    }
                }

                /// <summary>
                /// Builds a new PririLorFile on each read; Title, Version, BoxFileName and
                /// AssetType are not copied, and each property goes through ToProperty, so this
                /// throws for an unsupported property type.
                /// </summary>
                public PririLorFile File {
                    get
                    {
                        var result = new PririLorFile();
                        // nyp is filled from ExternalID in Load and returned here as ExternalID.
                        result.ExternalID = nyp;
                        result.Name = FileName;
                        result.MasterID = MasterId;
                        result.AreaFileID = AreaFileId;
                        result.FolderID = FolderId;
                        result.ModelFile = ModelFile;
                        result.Properties = Properties.Select(property => property.ToProperty()).ToList();
                        result.SelectedStatusID = SelectedStatus;
                        result.StatusCodeRequired = StatusCodeRequired;
                        result.Path = Path;
                        return result;
                    }
                }

                /// <summary>
                /// Read by the dropdown check in Next and converted by File.
                /// </summary>
                public ObservableList<FileProperty> Properties {
                    get
                    {
                        return properties;
                    }
                    set
                    {
                        if (properties == value)
                            return;
                        properties = value;
                        OnPropertyChanged(Localizer.GetString(-587915391));
                    }
                }

                /// <summary>
                /// Built per file in Load from the fetched status pairs.
                /// </summary>
                public ObservableList<StatusOption> SelectableStatuses {
                    get
                    {
                        return selectableStatuses;
                    }
                    set
                    {
                        if (selectableStatuses == value)
                            return;
                        selectableStatuses = value;
                        OnPropertyChanged(Localizer.GetString(-587959184));
                    }
                }

                /// <summary>
                /// Load sets the view model's StatusColumnVisible, not this property.
                /// </summary>
                public bool ShowStatusColumn {
                    get
                    {
                        return showStatusColumn;
                    }
                    set
                    {
                        if (showStatusColumn == value)
                            return;
                        showStatusColumn = value;
                        OnPropertyChanged(Localizer.GetString(-587959224));
                    }
                }

                public bool IsReadOnly {
                    get
                    {
                        return isReadOnly;
                    }
                    set
                    {
                        if (isReadOnly == value)
                            return;
                        isReadOnly = value;
                        OnPropertyChanged(Localizer.GetString(-587959199));
                    }
                }
            }
        }
    }
}

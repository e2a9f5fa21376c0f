namespace App.Wizard
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Collections.Generic;

    public sealed class UploadView : UserControl, IExportStep, IChangeNotifier, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private bool _comboBoxesApplied;
        public static ComboBox SharedComboBox;
        public static string SharedMessage;
        internal DataGrid fileGrid;
        private bool _contentLoaded;
        private string Defaultap = string.Empty;
        private List<ComboBox> _comboBox1list = new List<ComboBox>();
        private List<ComboBox> _comboBox2list = new List<ComboBox>();
        public List<UploadViewModel.UploadFileItem> SelectedFiles = new List<UploadViewModel.UploadFileItem>();

        public event ChangedHandler UploadCompleted;

        public event System.EventHandler ContentChanged;

        public UploadView()
        {
            this.InitializeComponent();
            this.SetViewModel(new UploadViewModel());
            this.GetViewModel().AddReadyHandler(delegate(object sender, EventArgs e)
            {
                EventHandler handler = this.ContentChanged;
                if (handler != null)
                {
                    handler(sender, e);
                }
            });
        }

        public DrawingExport Options
        {
            get { return this.GetViewModel().Options; }
            set
            {
                if (this.GetViewModel() == null) return;
                this.GetViewModel().Options = value;
            }
        }
        public void OnActivated()
        {
        }

        public string Title
        {
            get { return ""; }
        }

        public bool NextEnabled
        {
            get { return this.GetViewModel().NextEnabled; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsSkipped()
        {
            return this.ValidateEntries();
        }

        public UploadViewModel GetViewModel()
        {
            return (UploadViewModel)this.DataContext;
        }

        public void SetViewModel(UploadViewModel x)
        {
            this.DataContext = x;
        }

        private bool ValidateEntries()
        {
            if (this.GetViewModel().Options.CadSettings != null && this.GetViewModel().Options.CadSettings.HasBoxPage)
            {
                var entries = this.GetViewModel().Options.Entries;
                if (entries.Any(entry => entry.Change != DrawingExport.DrawingEntry.ChangeKind.Delete))
                {
                    return false;
                }

                if (this.GetViewModel().Options.IsEnabled)
                {
                    return false;
                }
            }
            return true;
        }

        public void OnDeactivated()
        {
        }
        public void Proceed()
        {
            System.Collections.Generic.List<string> deletedGuids = null;
            PluginCore.RPC.ValidationResult validation = null;
            System.Collections.Generic.List<string> errors = null;
            System.Collections.Generic.List<string> warnings = null;

            if (this.UploadCompleted == null)
                return;
            if (this.GetViewModel().List == null)
                return;
            var addItemList = this.GetViewModel().List;

            var payload = addItemList?.Select(x => x.File)
                                                  .ToList();

            try
            {
                if (!this.ValidateFiles(payload))
                    return;

                deletedGuids = this.GetViewModel().Options.Entries.Where(x => x.Change == DrawingExport.DrawingEntry.ChangeKind.Delete).Select(x => x.Guid).ToList();

                validation = this.GetViewModel().BoxClient.ValidateFiles3(payload, deletedGuids, Options.ViewCounter, false);

                errors = validation?.errors;

                if (errors != null)
                    if (errors.Any())
                    {
                        if (Options.IncludeParts == false)
                        {
                            System.Windows.MessageBox.Show(String.Join("\n", errors));
                            return;
                        }
                        else
                        {
                            //Instanced Members (Assembly/Bolts) cannot be Uploaded to Box.
                            if (errors.Count() > 1 || errors.Contains("Instanced members (assembly/bolts) can not be uploaded to Box") == false)
                            {
                                System.Windows.MessageBox.Show(String.Join("\n", errors));
                                return;
                            }
                        }
                    }

                warnings = validation?.warnings;

                if (warnings != null)
                    if (warnings.Any())
                    {
                        System.Windows.MessageBox.Show(String.Join("\n", warnings));
                    }
            }
            catch (Exception ex)
            {
                Dialogs.GetInstance().Log("Error in Validation ... " + ex.Message, ex, false, false);

                if (ex is BoxClient.ValidationException2)
                    System.Windows.MessageBox.Show(ex.Message);

                if (ex is BoxClient.OperationCanceled)
                    System.Windows.MessageBox.Show("Unauthorized Login");
                else
                    System.Windows.MessageBox.Show("Unable to add items to Box. Try again shortly.");

                return;
            }

            foreach (var item in this.GetViewModel().List)
            {
                foreach (var prop in item.Properties)
                    if (prop.DropdownValues.Count > 0)
                        if (prop.DisplayValue == null)
                        {
                            System.Windows.MessageBox.Show("Please select a value for (" + prop.SourceProperty.PropertyName + ")");
                            return;
                        }
            }

            Options.UserFields.Clear();

            this.GetViewModel().Options.Files = payload;

            this.GetViewModel().Options.PageNumber = null;
            this.GetViewModel().Options.OutputFolder = this.GetViewModel().LogMessage;
            this.GetViewModel().Options.SheetNumber = this.GetViewModel().SelectedPackage?.PackageId;

            ChangedHandler handler = this.UploadCompleted;
            if (handler != null)
                handler();
        }

        private bool ValidateFiles(List<PluginCore.RPC.PririLorFile> x)
        {
            if (x.Any(y => String.IsNullOrWhiteSpace(y.Name)))
            {
                System.Windows.MessageBox.Show("File Name is required.");
                return false;
            }

            foreach (PluginCore.RPC.PririLorFile infile in x)
            {
                if (FileNameValidator.IsValidFileName(infile.Name))
                {
                    System.Windows.MessageBox.Show("The selected Name (" + infile.Name + ") is reserved. Please select another Name.", "Invalid Name");
                    return false;
                }
            }

            if (GetViewModel().PackagesRequired && GetViewModel().SelectedPackage == null)
            {
                System.Windows.MessageBox.Show("Please select a package. Projects may require a shipping package for upload.");
                return false;
            }

            if (x.Any(y => y.FolderID == null))
            {
                System.Windows.MessageBox.Show("Must select a Destination Folder.");
                return false;
            }

            if (x.Any(y => y.ModelFile && !GetViewModel().Options.CadSettings.AllowedModelExtension.Any(z => y.Name.EndsWith(z))))
            {
                System.Windows.MessageBox.Show(GetViewModel().Options.CadSettings.AllowedModelExtension.Count == 1 ? "Only model file format " + GetViewModel().Options.CadSettings.AllowedModelExtension.Single() : "Only model file format " + string.Join(" ", GetViewModel().Options.CadSettings.AllowedModelExtension));
                return false;
            }

            if (x.Any(y => y.ModelFile == false && !GetViewModel().Options.CadSettings.AllowedDrawingExtension.Any(z => y.Name.EndsWith(z))))
            {
                System.Windows.MessageBox.Show((GetViewModel().Options.CadSettings.AllowedDrawingExtension.Count() == 1) ? "Only drawing file format " + GetViewModel().Options.CadSettings.AllowedDrawingExtension.Single() : "Only drawing file format " + string.Join(" ", GetViewModel().Options.CadSettings.AllowedDrawingExtension));
                return false;
            }

            if (x.Any(y => GetViewModel().Options.CadSettings.AllowedDrawingExtension.Contains(y.Name)
                        || GetViewModel().Options.CadSettings.AllowedModelExtension.Contains(y.Name)))
            {
                System.Windows.MessageBox.Show("File Name is required.");
                return false;
            }

            return true;
        }
        public void BeginLoad()
        {
            var Filepath = BasePointHelper.GetModelFileName(GetViewModel().Options.Model);

            GetViewModel().TeklaFileName = Options.IsAutoNaming ? Filepath : Filepath + ".SLDASM";
            GetViewModel().List = null;
            this._comboBoxesApplied = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().LoadFiles), this.Dispatcher);
        }
        private void OnBrowseFolderClick(object x, RoutedEventArgs y)
        {
            var picker = new FolderPickerWindow(GetViewModel().Folders);
            HandleValidator.GetInstance().ShowWindow(picker, null, null);

            if (picker.GetSelectedFolder() == null)
                return;

            var prevFolder = picker.GetSelectedPath();
            var folderId = picker.GetSelectedFolder()?.ID;
            foreach (var file in this.SelectedFiles.Where(t => t.NewToBox))
            {
                file.FolderId = folderId;
                file.Path = prevFolder;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/ExportIFC;component/boxupload/fileselection2k19/fileselectionpage.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandlerDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                this.fileGrid = ((System.Windows.Controls.DataGrid)(target));
                this.fileGrid.TargetUpdated += new System.EventHandler<System.Windows.Data.DataTransferEventArgs>(delegate (object sender, System.Windows.Data.DataTransferEventArgs e)
                {
                    System.Windows.Controls.DataGrid dg = sender as DataGrid;

                    if (dg?.Items.Count < 1)
                        return;

                    if (this._comboBox2list != null)
                        foreach (var cb in _comboBox2list)
                        {
                            if (Options.ParsedAttributes.ContainsKey(cb.Name))
                            {
                                int idx = cb.Items.IndexOf(Options.ParsedAttributes[cb.Name]);
                                cb.SelectedIndex = (idx != -1) ? idx : 0;
                            }
                            else
                                if (cb.Name.Equals("cbStatusValue_0"))
                                cb.SelectedIndex = 2;
                            else
                                cb.SelectedIndex = 0;
                        }

                    _comboBox1list.Clear();

                    this._comboBoxesApplied = true;
                });
                this.fileGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(delegate (object sender, SelectionChangedEventArgs e)
                {
                    if (e.OriginalSource !=
                        this.fileGrid)
                        return;
                    System.Collections.IList list =
                    this.fileGrid.SelectedItems;
                    this.SelectedFiles.Clear();
                    foreach (object item in list)
                    {
                        this.SelectedFiles.Add(item as UploadViewModel.UploadFileItem);
                    }
                });
                return;
            }
            this._contentLoaded = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 2)
            {
                System.Windows.Controls.Button eventSetter = ((System.Windows.Controls.Button)(target));

                eventSetter.Click += new System.Windows.RoutedEventHandler(this.OnBrowseFolderClick);
            }
        }

        public sealed class UploadViewModel : ViewModelBase, IChangeNotifier
        {
            private string _logMessage;

            private bool _nextEnabled;

            private bool _showPackages;

            private bool _showUploadLogTextBox;

            private BindableList<UploadViewModel.UploadFileItem> _list;

            private UploadViewModel.UploadPackage _selectedPackage;

            private List<UploadViewModel.UploadPackage> _selectablePackages;

            private List<string> _comboBoxItems;

            private bool _packagesRequired;
            public bool HasVersions;
            public bool HasStatusColumn;

            private DrawingExport _options;

            private string _teklaFileName;
            internal BoxClient BoxClient;

            public List<PluginCore.RPC.PririLorColumn> Columns;
            public List<PluginCore.RPC.PririLorFolder> Folders;
            public List<PluginCore.RPC.PririLorProperty> FileProperties;

            private System.EventHandler _readyHandlers;

            private System.EventHandler _stateHandlers;

            private int _selectedIndex = -1;

            private List<string> _comboBoxItems2 = new List<string>();

            private System.ComponentModel.AsyncOperation _asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);

            public Dictionary<string, string> Metadata = new Dictionary<string, string>();

            public BindableList<UploadViewModel.UploadFileItem> List
            {
                get { return this._list; }
                set
                {
                    if ((object)this._list == (object)value)
                        return;
                    this._list = value;
                    this.OnPropertyChanged("List");
                }
            }

            public bool NextEnabled
            {
                get { return this._nextEnabled; }
                set
                {
                    if (this._nextEnabled == value)
                        return;
                    this._nextEnabled = value;
                    this.OnPropertyChanged("NextEnabled");
                    this._asyncOperation.Post(new System.Threading.SendOrPostCallback(this.RaiseReady), null);
                }
            }

            public bool PackagesRequired
            {
                get { return _packagesRequired; }
                set { this._packagesRequired = value; }
            }

            public bool ShowPackages
            {
                get { return this._showPackages; }
                set
                {
                    if (this._showPackages == value)
                        return;
                    this._showPackages = value;
                    this.OnPropertyChanged("ShowPackages");
                }
            }
            public bool ShowUploadLogTextBox
            {
                get { return this._showUploadLogTextBox; }
                set
                {
                    if (this._showUploadLogTextBox == value)
                        return;
                    this._showUploadLogTextBox = value;
                    this.OnPropertyChanged("ShowUploadLogTextBox");
                }
            }
            public DrawingExport Options
            {
                get { return this._options; }
                set { this._options = value; }
            }

            public string TeklaFileName
            {
                get { return this._teklaFileName; }
                set { this._teklaFileName = value; }
            }

            public string LogMessage
            {
                get { return this._logMessage; }
                set
                {
                    if (this._logMessage == value)
                        return;
                    this._logMessage = value;
                    this.OnPropertyChanged("LogMessage");
                }
            }

            public UploadViewModel.UploadPackage SelectedPackage
            {
                get { return this._selectedPackage; }
                set
                {
                    if ((object)this._selectedPackage == (object)value)
                        return;
                    this._selectedPackage = value;
                    this.OnPropertyChanged("SelectedPackage");
                }
            }

            public List<UploadViewModel.UploadPackage> SelectablePackages
            {
                get { return this._selectablePackages; }
                set
                {
                    if ((object)this._selectablePackages == (object)value)
                        return;
                    this._selectablePackages = value;
                    this.OnPropertyChanged("SelectablePackages");
                }
            }

            public List<string> ComboBoxItems
            {
                get { return this._comboBoxItems; }
                set
                {
                    this._comboBoxItems = value;
                    this.OnPropertyChanged("ComboBoxItems");
                }
            }

            public List<string> ComboBoxItems2
            {
                get { return this._comboBoxItems2; }
                set
                {
                    this._comboBoxItems2 = value;
                    this.OnPropertyChanged("ComboBoxItems2");
                }
            }

            public void AddReadyHandler(System.EventHandler x)
            {
                System.EventHandler current = this._readyHandlers;
                System.EventHandler previous;
                do
                {
                    previous = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, x);
                    current = System.Threading.Interlocked.CompareExchange(ref this._readyHandlers, combined, previous);
                } while (current != (object)previous);
            }

            public void RemoveReadyHandler(System.EventHandler x)
            {
                System.EventHandler current = this._readyHandlers;
                System.EventHandler previous;
                do
                {
                    previous = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Remove(previous, x);
                    current = System.Threading.Interlocked.CompareExchange(ref this._readyHandlers, combined, previous);
                } while (current != (object)previous);
            }

            public void AddStateHandler(System.EventHandler x)
            {
                System.EventHandler current = this._stateHandlers;
                System.EventHandler previous;
                do
                {
                    previous = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, x);
                    current = System.Threading.Interlocked.CompareExchange(ref this._stateHandlers, combined, previous);
                } while (current != (object)previous);
            }

            public void RemoveStateHandler(System.EventHandler x)
            {
                System.EventHandler current = this._stateHandlers;
                System.EventHandler previous;
                do
                {
                    previous = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Remove(previous, x);
                    current = System.Threading.Interlocked.CompareExchange(ref this._stateHandlers, combined, previous);
                } while (current != (object)previous);
            }
            internal void LoadFiles(object x)
            {
                System.Windows.Threading.Dispatcher dispatcher = (System.Windows.Threading.Dispatcher)x;
                List<UploadViewModel.UploadFileItem> items = new List<UploadViewModel.UploadFileItem>();
                RunOnDispatcher(dispatcher, new System.Action(() => this.List = null));

                this.NextEnabled = false;

                this.BoxClient = new BoxClient(Options.DrawingName, Options.CadSettings.ProjectID, Options.ProjectTitle);

                List<PluginCore.RPC.KeyValueStringString> entryNames = new List<PluginCore.RPC.KeyValueStringString>();

                this.Metadata.Clear();

                foreach (DrawingExport.DrawingEntry entry in Options.Entries)
                {
                    this.Metadata.Add(entry.Guid, entry.EntryType);

                    if (entry.Change != DrawingExport.DrawingEntry.ChangeKind.New && entry.Change != DrawingExport.DrawingEntry.ChangeKind.Update)
                        continue;

                    entryNames.Add(new PluginCore.RPC.KeyValueStringString() { Key = entry.Guid, Value = BasePointHelper.ComposeText(entry.Name, entry.Code, Options.Version) });
                }

                Dictionary<string, string> titles = entryNames.ToDictionary(e => e.Key, e => e.Value);

                bool success = true;

                try
                {
                    PluginCore.RPC.PririLorUploadData data = this.BoxClient.GetUploadData2(entryNames, Options.IsEnabled, this.TeklaFileName, ((Options.PartCounter != 0) ? Options.PartCounter : new int?()), Options.ViewCounter);

                    this.Folders = data.Folders;
                    this.Columns = data.Columns;

                    foreach (PluginCore.RPC.PririLorFile file in data.Files)
                    {
                        PluginCore.RPC.KeyValueIntString currentStatus = file.SelectableStatusKeyValues.SingleOrDefault(s => s.Key == file.SelectedStatusID) ?? (file.SelectableStatusKeyValues.FirstOrDefault());
                        var SelectableStatusList = new BindableList<UploadViewModel.StatusOption>(file.SelectableStatusKeyValues.Select(s => new UploadViewModel.StatusOption()
                        {
                            Key = s.Key,
                            Value = s.Value,
                        }).ToList());

                        if (file.ModelFile == false)
                        {
                            items.Add(new UploadViewModel.UploadFileItem()
                            {
                                Title = titles[file.ExternalID],
                                FileName = file.Name,
                                BoxFileName = file.ExistingBoxName,
                                ExternalId = file.ExternalID,
                                Path = file.Path,
                                Version = file.Version,
                                FolderId = file.FolderID,
                                MasterId = file.MasterID,
                                AreaFileId = file.AreaFileID,
                                ModelFile = file.ModelFile,
                                Properties = new BindableList<UploadViewModel.UploadPropertyItem>(file.Properties.Select(p => UploadViewModel.UploadPropertyItem.FromBoxProperty(p, !file.ModelFile)).ToList()),
                                AssetType = file.AssetTypeName,
                                StatusCodeRequired = file.StatusCodeRequired,
                                SelectableStatuses = SelectableStatusList,
                                SelectedStatus = currentStatus?.Key
                            });
                        }
                        else
                        {
                            items.Add(new UploadViewModel.UploadFileItem()
                            {
                                Title = this.TeklaFileName,
                                FileName = file.Name,
                                BoxFileName = file.ExistingBoxName,
                                ExternalId = file.ExternalID,
                                Path = file.Path,
                                Version = file.Version,
                                FolderId = file.FolderID,
                                MasterId = file.MasterID,
                                AreaFileId = file.AreaFileID,
                                ModelFile = file.ModelFile,
                                Properties = new BindableList<UploadViewModel.UploadPropertyItem>(file.Properties.Select(p => UploadViewModel.UploadPropertyItem.FromBoxProperty(p, !file.ModelFile)).ToList()),
                                AssetType = file.AssetTypeName,
                                StatusCodeRequired = file.StatusCodeRequired,
                                SelectableStatuses = SelectableStatusList,
                                SelectedStatus = currentStatus?.Key
                            });
                        }
                    }

                    this.SelectedPackage = null;
                    this.SelectablePackages = data.PackageUploadItems?.Select(p => new UploadViewModel.UploadPackage() { PackageId = p.PackageID, Name = p.PackageName })
                                                                    .ToList();
                    this.PackagesRequired = data.PackageRequired;
                    this.ShowUploadLogTextBox = Options.CadSettings.ShowUploadLogTextBox;
                    this.ShowPackages = Options.CadSettings.ShowPackages;

                    this.FileProperties = data.Files.First().Properties;
                    this.HasVersions = data.Files.Any(f => !string.IsNullOrWhiteSpace(f.Version));
                    this.HasStatusColumn = data.ShowStatusColumn;
                }
                catch (Exception exc)
                {
                    bool isServiceError = exc is BoxClient.ValidationException2;
                    if (isServiceError)
                    {
                        MessageBox.Show(exc.Message);
                    }
                    bool isCancelled = exc is BoxClient.OperationCanceled;
                    if (isCancelled)
                    {
                        MessageBox.Show("Unauthorized Login");
                    }
                    else
                    {
                        MessageBox.Show(exc.Message);
                    }
                    success = false;
                }

                RunOnDispatcher(dispatcher, new System.Action(() =>
                {
                    if (this.List != null)
                        this.List.Clear();
                    if (items.Any())
                        this.List = new BindableList<UploadViewModel.UploadFileItem>(items);
                }));
                this.NextEnabled = success;
            }

            private void RaiseReady(object x)
            {
                System.EventHandler handler = this._readyHandlers;
                if (handler == null)
                    return;
                handler(null, null);
            }

            public sealed class UploadFileItem : NamedItemBase
            {
                private bool _showStatusColumn;

                private bool _isReadOnly;

                private string _name;

                private string _fileName;

                private string _title;

                private string _version;

                private string _path;

                private string _assetType;

                private int? _selectedStatus;

                private BindableList<UploadViewModel.UploadPropertyItem> _properties;

                private BindableList<UploadViewModel.StatusOption> _selectableStatuses;

                private string _teklaName;

                private string _boxFileName;
                public string ExternalId;
                public int? MasterId;
                public int? AreaFileId;
                public int? FolderId;
                private bool _isModelFile;
                public bool ModelFile;
                public bool StatusCodeRequired;

                public override string Name
                {
                    get { return this._name; }
                    set
                    {
                        if (this._name == value)
                            return;
                        this._name = value;
                        this.OnPropertyChanged("Name");
                    }
                }

                public string FileName
                {
                    get { return this._fileName; }
                    set
                    {
                        if (this._fileName == value)
                            return;
                        this._fileName = value;
                        this.OnPropertyChanged("FileName");
                    }
                }

                public string TeklaName
                {
                    get { return this._teklaName; }
                    set { this._teklaName = value; }
                }

                public string BoxFileName
                {
                    get { return this._boxFileName; }
                    set { this._boxFileName = value; }
                }

                public string Title
                {
                    get { return this._title; }
                    set
                    {
                        if (this._title == value)
                            return;
                        this._title = value;
                        this.OnPropertyChanged("Title");
                    }
                }

                public string Version
                {
                    get { return this._version; }
                    set
                    {
                        if (_version == value)
                            return;
                        _version = value;
                        this.OnPropertyChanged("Version");
                    }
                }

                public string Path
                {
                    get { return this._path; }
                    set
                    {
                        if (this._path == value)
                            return;
                        this._path = value;
                        this.OnPropertyChanged("Path");
                    }
                }

                public string AssetType
                {
                    get { return this._assetType; }
                    set
                    {
                        if (this._assetType == value)
                            return;
                        this._assetType = value;
                        this.OnPropertyChanged("AssetType");
                    }
                }

                public int? SelectedStatus
                {
                    get { return this._selectedStatus; }
                    set
                    {
                        int? nullable1 = this._selectedStatus;
                        int? nullable2 = value;
                        if (nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() & nullable1.HasValue == nullable2.HasValue)
                            return;
                        this._selectedStatus = value;
                        this.OnPropertyChanged("SelectedStatus");
                    }
                }

                public bool NewToBox
                {
                    get { return MasterId.HasValue == false; }
                }

                public bool IsModelFile
                {
                    get { return _isModelFile; }
                    set { _isModelFile = value; }
                }
                public bool ShowStatusColumn
                {
                    get { return _showStatusColumn; }
                    set
                    {
                        if (_showStatusColumn == value)
                            return;
                        _showStatusColumn = value;
                        this.OnPropertyChanged("ShowStatusColumn");
                    }
                }

                public bool IsReadOnly
                {
                    get { return this._isReadOnly; }
                    set
                    {
                        if (_isReadOnly == value)
                            return;
                        this._isReadOnly = value;
                        this.OnPropertyChanged("IsReadOnly");
                    }
                }

                public PluginCore.RPC.PririLorFile File
                {
                    get
                    {
                        PluginCore.RPC.PririLorFile pririLorFile = new PluginCore.RPC.PririLorFile()
                        {
                            ExternalID = this.ExternalId,
                            Name = this.FileName,
                            MasterID = this.MasterId,
                            AreaFileID = this.AreaFileId,
                            FolderID = this.FolderId,
                            ModelFile = this.ModelFile
                        };
                        pririLorFile.Properties = this.Properties.Select(x => x.ToBoxProperty()).ToList();
                        pririLorFile.SelectedStatusID = this.SelectedStatus;
                        pririLorFile.StatusCodeRequired = this.StatusCodeRequired;
                        pririLorFile.Path = this.Path;
                        return pririLorFile;
                    }
                }

                public BindableList<UploadViewModel.UploadPropertyItem> Properties
                {
                    get { return this._properties; }
                    set
                    {
                        if ((object)this._properties == (object)value)
                            return;
                        this._properties = value;
                        this.OnPropertyChanged("Properties");
                    }
                }

                public BindableList<UploadViewModel.StatusOption> SelectableStatuses
                {
                    get { return this._selectableStatuses; }
                    set
                    {
                        if ((object)this._selectableStatuses == (object)value)
                            return;
                        this._selectableStatuses = value;
                        this.OnPropertyChanged("SelectableStatuses");
                    }
                }
            }
            public sealed class StatusOption : ViewModelBase
            {
                private int _key;

                private string _value;

                public int Key
                {
                    get { return this._key; }
                    set { this._key = value; }
                }

                public string Value
                {
                    get { return this._value; }
                    set { this._value = value; }
                }
            }

            public sealed class UploadPropertyItem : ViewModelBase
            {
                private string _displayValue;

                private string _boxDisplayValue;

                private System.Nullable<System.DateTime> _date;

                private System.Nullable<System.DateTime> _boxDate;

                private bool _drawing;

                private bool _isReadOnly;

                private List<string> _dropdownValues;

                public PluginCore.RPC.PririLorProperty SourceProperty;

                public string DisplayValue
                {
                    get { return this._displayValue; }
                    set
                    {
                        if (this._displayValue == value)
                            return;
                        this._displayValue = value;
                        this.OnPropertyChanged("DisplayValue");
                    }
                }

                public string BoxDisplayValue
                {
                    get { return this._boxDisplayValue; }
                    set
                    {
                        if (this._boxDisplayValue == value)
                            return;
                        this._boxDisplayValue = value;
                        this.OnPropertyChanged("BoxDisplayValue");
                    }
                }

                public System.Nullable<System.DateTime> Date
                {
                    get { return this._date; }
                    set
                    {
                        System.Nullable<System.DateTime> nullable1 = this._date;
                        System.Nullable<System.DateTime> nullable2 = value;
                        if (nullable1.HasValue == nullable2.HasValue && (!nullable1.HasValue || nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault()))
                            return;
                        this._date = value;
                        this.OnPropertyChanged("Date");
                    }
                }

                public System.Nullable<System.DateTime> BoxDate
                {
                    get { return this._boxDate; }
                    set
                    {
                        System.Nullable<System.DateTime> nullable1 = this._boxDate;
                        System.Nullable<System.DateTime> nullable2 = value;
                        if (nullable1.HasValue == nullable2.HasValue && (!nullable1.HasValue || nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault()))
                            return;
                        this._boxDate = value;
                        this.OnPropertyChanged("BoxDate");
                    }
                }

                public bool Drawing
                {
                    get { return this._drawing; }
                    set
                    {
                        if (_drawing == value)
                            return;
                        _drawing = value;
                        OnPropertyChanged("Drawing");
                    }
                }

                public bool IsReadOnly
                {
                    get { return this._isReadOnly; }
                    set
                    {
                        if (_isReadOnly == value)
                            return;
                        _isReadOnly = value;
                        this.OnPropertyChanged("IsReadOnly");
                    }
                }

                public List<string> DropdownValues
                {
                    get { return this._dropdownValues; }
                    set
                    {
                        if ((object)this._dropdownValues == (object)value)
                            return;
                        this._dropdownValues = value;
                        this.OnPropertyChanged("DropdownValues");
                    }
                }

                public PluginCore.RPC.PririLorProperty ToBoxProperty()
                {
                    string text;
                    switch (this.SourceProperty.PropertyType)
                    {
                        case PluginCore.RPC.PropertyTypeEnum.Text:
                        case PluginCore.RPC.PropertyTypeEnum.Note:
                        case PluginCore.RPC.PropertyTypeEnum.Enum:
                            text = DisplayValue;
                            break;
                        case PluginCore.RPC.PropertyTypeEnum.Date:
                        case PluginCore.RPC.PropertyTypeEnum.DateTime:
                            var nullable = this.Date;
                            text = ((nullable != null) ? nullable.GetValueOrDefault().Ticks.ToString() : null);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    return new PluginCore.RPC.PririLorProperty
                    {
                        PropertyDefinitionMasterID = this.SourceProperty.PropertyDefinitionMasterID,
                        DummyString = text
                    };
                }

                public static UploadViewModel.UploadPropertyItem FromBoxProperty(PluginCore.RPC.PririLorProperty x, bool y)
                {
                    UploadViewModel.UploadPropertyItem item = new UploadViewModel.UploadPropertyItem()
                    {
                        DisplayValue = x.DummyString,
                        Date = x.DummyDateTime,
                        DropdownValues = x.DropdownValues
                    };
                    item.SourceProperty = x;
                    item.Drawing = y;
                    item.BoxDisplayValue = x.DummyString;
                    item.BoxDate = x.DummyDateTime;
                    return item;
                }
            }
            public sealed class UploadPackage : NamedItemBase
            {
                public System.Nullable<int> PackageId;

                private string _name;

                public override string Name
                {
                    get { return this._name; }
                    set { this._name = value; }
                }
            }
        }
    }
}

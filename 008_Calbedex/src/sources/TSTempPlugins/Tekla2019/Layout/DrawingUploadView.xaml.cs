/*
 * Builds the drawing-selection page of an upload wizard: which drawings to upload, which viewport
 * each one uses, and which drawing attribute fills the discipline columns. The control creates an
 * UploadViewModel as its DataContext, and every handler reaches it through GetViewModel.
 * ReloadItems runs on a thread-pool thread. It reads the local drawings and the remote change set
 * for the shared DrawingPackage Options, then rebuilds the rows, marking each New or Update and
 * keeping earlier check marks. Check-box and combo events change rows or header values and queue
 * either UpdateNextEnabled or a reload. PrepareUpload turns the checked rows into DrawingEntry
 * records on Options and raises ItemsChanged, so Options must be assigned before a reload or an
 * upload.
 */
namespace ChangeSummary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Tekla.Structures.Drawing;
    using Tekla.Structures.DrawingInternal;

    public partial class DrawingUploadView : UserControl, IDrawingView, IViewModel
    {
        /// <summary>
        /// The view model is set first because GetViewModel only casts DataContext; calling
        /// AddChangeHandler before SetViewModel would dereference null.
        /// </summary>
        public DrawingUploadView()
        {
            this.InitializeComponent();
            this.SetViewModel(new DrawingUploadView.UploadViewModel());
            GetViewModel().AddChangeHandler(new EventHandler(OnViewModelChanged));
        }

        /// <summary>
        /// Raised only at the end of PrepareUpload, after every check has passed; with no
        /// subscriber, PrepareUpload does nothing at all.
        /// </summary>
        public event SavedHandler ItemsChanged;

        /// <summary>
        /// Forwards the view model's change signal, which fires whenever NextEnabled flips, so the
        /// host can re-read NextEnabled.
        /// </summary>
        public event EventHandler Refreshed;

        /// <summary>
        /// The view model invokes its handlers with null sender and null args, so Refreshed
        /// receives those nulls as well.
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            if (this.Refreshed != null)
            {
                this.Refreshed(sender, e);
            }
        }

        /// <summary>
        /// Applies the clicked box's state to every row selected in the grid, not only to the row
        /// that holds the box; an indeterminate (null) state is ignored.
        /// </summary>
        private void OnCheckBoxClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null || !checkBox.IsChecked.HasValue)
            {
                return;
            }
            foreach (object selectedItem in this.ItemsGrid.SelectedItems)
            {
                UploadViewModel.DrawingItem model = selectedItem as UploadViewModel.DrawingItem;
                if (model == null)
                {
                    continue;
                }
                model.IsSelected = checkBox.IsChecked.Value;
                // A newly checked row with no viewports gets a list built from no views, which
                // holds only the whole-drawing entry at index 0. This lets PrepareUpload index
                // ViewPorts[SelectedViewPortIndex] for that row.
                if (model.IsSelected && model.ViewPorts == null)
                {
                    GetViewModel().AssignViewPorts(new List<View>(), ref model);
                }
            }
            // Queued with a null state; UpdateNextEnabled then flips NextEnabled off the UI
            // thread, and the view model posts the resulting change back through its
            // AsyncOperation.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().UpdateNextEnabled));
        }

        /// <summary>
        /// Index 0 of either combo means "none" and becomes null. The discipline combo writes
        /// Header.Source and any other combo routed here writes Header.Date. A reload is queued
        /// only when that header value actually changes. Example: the discipline combo moves from
        /// an attribute to index 0, so str is null, constant-discipline mode turns on, Source
        /// changes from that name to null, and the rows reload.
        /// </summary>
        private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null || e.AddedItems.Count < 1)
            {
                return;
            }
            bool flag = false;
            // Text of the first added item, unless the combo now sits at index 0.
            string str = (e.AddedItems.Count == 0 || comboBox.SelectedIndex == 0 ? null : e.AddedItems[0].ToString());
            DrawingPackage.ExportHeader options = GetViewModel().Options.Header;
            if (comboBox == this.DisciplineCombo)
            {
                if (comboBox.SelectedIndex == 0 || str == null)
                {
                    str = null;
                }
                // Index 0 on the discipline combo switches to a single constant discipline value;
                // leaving index 0 clears that value.
                GetViewModel().ConstantDisciplineVisible = comboBox.SelectedIndex == 0;
                if (!GetViewModel().ConstantDisciplineVisible)
                {
                    GetViewModel().ConstantDisciplineValue = null;
                }
                if (options.Source != str)
                {
                    flag = true;
                }
                options.Source = str;
            }
            else
            {
                if (options.Date != str)
                {
                    flag = true;
                }
                options.Date = str;
                // Only this branch copies the constant discipline value into Header.Target.
                options.Target = GetViewModel().ConstantDisciplineValue;
            }
            if (flag)
            {
                this.ScheduleReload();
            }
        }

        /// <summary>
        /// Reads and writes the view model's DrawingPackage, so the wizard and the view model share
        /// one instance.
        /// </summary>
        public DrawingPackage Options
        {
            get
            {
                return this.GetViewModel().Options;
            }
            set
            {
                this.GetViewModel().Options = value;
            }
        }

        /// <summary>
        /// Nothing runs on load; rows are filled only when ScheduleReload or ReloadItems is called.
        /// </summary>
        public void OnLoaded()
        {
        }

        /// <summary>
        /// Page title taken from the string table by numeric key.
        /// </summary>
        public string Title
        {
            get
            {
                return StringTable.Get(2141021624);
            }
        }

        public bool NextEnabled
        {
            get
            {
                return this.GetViewModel().NextEnabled;
            }
        }

        /// <summary>
        /// Reports a further page while Options.IsValid is false. When IsValid is true,
        /// PrepareUpload instead resolves the upload target itself.
        /// </summary>
        public bool NextPageAvailable
        {
            get
            {
                return !this.GetViewModel().Options.IsValid;
            }
        }

        /// <summary>
        /// Direct cast of DataContext: this throws if DataContext holds another type and returns
        /// null if it was cleared.
        /// </summary>
        public DrawingUploadView.UploadViewModel GetViewModel()
        {
            return (DrawingUploadView.UploadViewModel)this.DataContext;
        }

        public void SetViewModel(DrawingUploadView.UploadViewModel value)
        {
            this.DataContext = value;
        }

        /// <summary>
        /// Loads viewports only for rows that are checked; unchecked selected rows are skipped.
        /// </summary>
        private void LoadViewPorts(IList selectedItems)
        {
            foreach (object selectedItem in selectedItems)
            {
                UploadViewModel.DrawingItem model = selectedItem as UploadViewModel.DrawingItem;
                if (model == null || !model.IsSelected)
                {
                    continue;
                }
                this.LoadViewPorts(model);
            }
        }

        /// <summary>
        /// The combo's DataContext is its row. The row is loaded first when it lies outside the
        /// grid selection, then every checked selected row is loaded. A row that is selected but
        /// unchecked is loaded by neither call.
        /// </summary>
        private void OnViewPortDropDownOpened(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            UploadViewModel.DrawingItem dataContext = comboBox.DataContext as UploadViewModel.DrawingItem;
            if (dataContext == null)
            {
                return;
            }
            if (!this.ItemsGrid.SelectedItems.Contains(dataContext))
            {
                this.LoadViewPorts(dataContext);
            }
            this.LoadViewPorts(this.ItemsGrid.SelectedItems);
        }

        public void OnUnloaded()
        {
        }

        /// <summary>
        /// Stops with a message, before anything is written to Options, when any checked drawing is
        /// locked. Drawings that are not up to date are only reported and do not stop the upload.
        /// It then stores the entries and labels, checks the upload target when Options is valid,
        /// and copies the discipline fields back into the header before raising ItemsChanged.
        /// </summary>
        public void PrepareUpload()
        {
            if (this.ItemsChanged != null)
            {
                List<UploadViewModel.DrawingItem> outdatedItems = new List<UploadViewModel.DrawingItem>();
                List<DrawingPackage.DrawingEntry> list = new List<DrawingPackage.DrawingEntry>();
                IEnumerable<UploadViewModel.DrawingItem> selectedItems = GetViewModel().List.Where(m => m.IsSelected);
                foreach (UploadViewModel.DrawingItem item in selectedItems)
                {
                    if (item.SourceDrawing.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate)
                    {
                        outdatedItems.Add(item);
                    }
                    // Returning here leaves Options.Entries as it was, because the new list is
                    // assigned only after the loop.
                    if (NameValidator.IsLocked(item.Name))
                    {
                        MessageBox.Show("Drawing" + item.Name + "is locked.", "Warning : Drawing locked!");
                        return;
                    }
                    // DrawingView indexes ViewPorts by the row's chosen index. Index 0 is the
                    // whole-drawing entry, whose SourceView is null. The Guid is hashed from the
                    // external id together with the package content bytes.
                    list.Add(new DrawingPackage.DrawingEntry
                    {
                        Index = item.DrawingID,
                        Label = item.ExternalID,
                        Guid = HashCalculator.ComputeGuid(item.ExternalID, Options.GetContentBytes()),
                        DrawingView = item.ViewPorts[item.SelectedViewPortIndex].SourceView,
                        State = item.Action,
                        Name = item.Name,
                        Path = item.SheetNumber,
                        ParentDrawing = item.SourceDrawing
                    });
                }
                if (outdatedItems.Count > 0)
                {
                    StringBuilder report = new StringBuilder();
                    // Each outdated drawing adds "Mark Name;", so marks A1 and B2 with names Plan
                    // and Section give "A1 Plan;B2 Section;".
                    outdatedItems.ForEach(data => report.Append(data.SourceDrawing.Mark + " " + data.Name + ";"));
                    MessageBox.Show(string.Format("Please check if this drawing / drawings was locked\r\n{0}", report));
                    outdatedItems.Clear();
                }
                GetViewModel().Options.Entries = list;
                // Labels are replaced only when the last reload found matching remote uploads;
                // otherwise Labels keeps its earlier value.
                if (GetViewModel().ExistingUploads != null && GetViewModel().ExistingUploads.Count > 0)
                {
                    GetViewModel().Options.Labels = GetViewModel().ExistingUploads;
                }
                if (GetViewModel().Options.IsValid)
                {
                    ExportService exportService = GetViewModel().Options.CreateReference();
                    // The target is looked up with the same sheet and page numbers that
                    // ReloadItems used to fetch the change set. A null result means no folder has
                    // been chosen yet.
                    UploadResult result = exportService.GetUploadTarget(GetViewModel().Options.NextSheetNumber, new int?(GetViewModel().Options.NextPageNumber));
                    if (result == null)
                    {
                        MessageBox.Show("Please select the Folder for upload.");
                        return;
                    }
                    string project;
                    // HasErrors returns its message through the out string, which is shown and
                    // stops the upload.
                    if (ModelUploader.HasErrors(GetViewModel().Options, result, out project))
                    {
                        System.Windows.Forms.MessageBox.Show(project);
                        return;
                    }
                }
                // Header mapping mirrors ReloadItems: ConstantDisciplineValue goes to Target,
                // DisciplineName to Source and SubDisciplineName to Date, so the next reload
                // restores these view-model values from the header.
                DrawingPackage.ExportHeader options = GetViewModel().Options.Header;
                options.Target = GetViewModel().ConstantDisciplineValue;
                options.Source = GetViewModel().DisciplineName;
                options.Date = GetViewModel().SubDisciplineName;
                this.ItemsChanged();
            }
        }

        public void ScheduleReload()
        {
            // ReloadItems runs on a worker thread and receives the Dispatcher as its state. Its
            // property notifications therefore come from that worker thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().ReloadItems), this.Dispatcher);
        }

        /// <summary>
        /// Clearing List first means ReloadItems finds no earlier rows to carry over, so every
        /// drawing comes back unchecked with no viewports.
        /// </summary>
        public void ReloadItems()
        {
            GetViewModel().List = null;
            this.ScheduleReload();
        }

        /// <summary>
        /// Holds the grid rows, discipline settings and Next-button state. It notifies bindings
        /// through NotifyBase and notifies its own subscribers through a separate changed delegate.
        /// </summary>
        public sealed class UploadViewModel : NotifyBase, IViewModel
        {
            private ObservableList<DrawingItem> items;

            private string constantDisciplineValue;

            private string disciplineName;

            private string subDisciplineName;

            private bool constantDisciplineVisible;

            private List<string> drawingParameters;

            private List<string> drawingParametersMain;

            private int disciplineIndex;

            private int subDisciplineIndex;

            private bool nextEnabled;

            /// <summary>
            /// Subscriber list changed only by the compare-and-swap loops below and invoked through
            /// asyncOperation.
            /// </summary>
            private EventHandler changed;

            private int lastBuildingModelId;

            /// <summary>
            /// Shared by every instance. The constructor resets it to -1, so after any new view
            /// model is built the next reload calls LoadFromXml again unless NextPageNumber is -1.
            /// </summary>
            private static int? staticLastBuildingModelId;

            private DrawingPackage options;

            private Dictionary<string, string> existingUploads;

            /// <summary>
            /// Created in the field initializer, so it captures the synchronization context of the
            /// thread that constructs the view model; the control constructor does this on its own
            /// thread.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            /// <summary>
            /// Attribute names of Drawing, refreshed on each reload; entry i lines up with entry i
            /// + 1 of both parameter lists.
            /// </summary>
            internal List<string> DrawingPropertyNames = new List<string>();

            public UploadViewModel()
            {
                StaticLastBuildingModelID = new int?(-1);
            }

            /// <summary>
            /// Lock-free add: if another thread swaps the delegate between the read and the
            /// CompareExchange, the loop retries on the new value, so concurrent adds and removes
            /// lose no handler.
            /// </summary>
            public void AddChangeHandler(EventHandler handler)
            {
                EventHandler eventHandler = this.changed;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            /// <summary>
            /// Same retry loop as AddChangeHandler, using Delegate.Remove; removing a handler that
            /// was never added leaves the list unchanged.
            /// </summary>
            public void RemoveChangeHandler(EventHandler handler)
            {
                EventHandler eventHandler = this.changed;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            /// <summary>
            /// Visible while any checked row has a null, empty or blank name; UpdateNextEnabled
            /// disables Next in that case.
            /// </summary>
            public Visibility WarningTextVisibility
            {
                get
                {
                    if (this.List != null && this.List.Any(m => m.IsSelected && string.IsNullOrWhiteSpace(m.Name)))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
            }

            /// <summary>
            /// Page number used by the last reload of this instance; the static copy below decides
            /// whether the XML is loaded again.
            /// </summary>
            public int LastBuildingModelID
            {
                get
                {
                    return this.lastBuildingModelId;
                }
                set
                {
                    this.lastBuildingModelId = value;
                }
            }

            public static int? StaticLastBuildingModelID
            {
                get
                {
                    return UploadViewModel.staticLastBuildingModelId;
                }
                set
                {
                    UploadViewModel.staticLastBuildingModelId = value;
                }
            }

            public DrawingPackage Options
            {
                get
                {
                    return this.options;
                }
                set
                {
                    this.options = value;
                }
            }

            /// <summary>
            /// Setting the current value does nothing. A real change raises "UploadButtonEnabled"
            /// for bindings and posts the changed handlers to the captured context, so they do not
            /// run on the thread-pool thread that set the value.
            /// </summary>
            public bool NextEnabled
            {
                get
                {
                    return this.nextEnabled;
                }
                set
                {
                    if (this.nextEnabled == value)
                    {
                        return;
                    }
                    this.nextEnabled = value;
                    this.OnPropertyChanged("UploadButtonEnabled");
                    this.asyncOperation.Post(delegate (object state)
                    {
                        EventHandler eventHandler = this.changed;
                        if (eventHandler == null)
                        {
                            return;
                        }
                        eventHandler(null, null);
                    }, null);
                }
            }

            /// <summary>
            /// Replacing the list also re-raises WarningTextVisibility, which is computed from the
            /// rows.
            /// </summary>
            public ObservableList<DrawingItem> List
            {
                get
                {
                    return this.items;
                }
                set
                {
                    this.items = value;
                    this.OnPropertyChanged("List");
                    this.OnPropertyChanged("WarningTextVisibility");
                }
            }

            /// <summary>
            /// DisciplineVisible is the negation of this flag, so both are raised together.
            /// </summary>
            public bool ConstantDisciplineVisible
            {
                get
                {
                    return this.constantDisciplineVisible;
                }
                set
                {
                    this.constantDisciplineVisible = value;
                    this.OnPropertyChanged("ConstantDisciplineVisible");
                    this.OnPropertyChanged("DisciplineVisible");
                }
            }

            public string ConstantDisciplineValue
            {
                get
                {
                    return this.constantDisciplineValue;
                }
                set
                {
                    this.constantDisciplineValue = value;
                    this.OnPropertyChanged("ConstantDisciplineValue");
                }
            }

            public string DisciplineName
            {
                get
                {
                    return this.disciplineName;
                }
                set
                {
                    this.disciplineName = value;
                    this.OnPropertyChanged("DisciplineName");
                }
            }

            public bool DisciplineVisible
            {
                get
                {
                    return !this.ConstantDisciplineVisible;
                }
            }

            /// <summary>
            /// SubDisciplineVisible is derived from this name, so it is raised too; a null or empty
            /// name hides the sub-discipline.
            /// </summary>
            public string SubDisciplineName
            {
                get
                {
                    return this.subDisciplineName;
                }
                set
                {
                    this.subDisciplineName = value;
                    this.OnPropertyChanged("SubDisciplineName");
                    this.OnPropertyChanged("SubDisciplineVisible");
                    this.OnPropertyChanged("SubDisciplineColumnName");
                }
            }

            public bool SubDisciplineVisible
            {
                get
                {
                    return !string.IsNullOrEmpty(this.subDisciplineName);
                }
            }

            /// <summary>
            /// Column headers are fixed string-table entries and do not depend on the chosen
            /// attributes.
            /// </summary>
            public string DisciplineColumnName
            {
                get
                {
                    return StringTable.Get(2140982064);
                }
            }

            public string SubDisciplineColumnName
            {
                get
                {
                    return StringTable.Get(2140982905);
                }
            }

            /// <summary>
            /// Position in DrawingParametersMain used by ReloadItems to choose the discipline
            /// attribute; 0 selects constant-discipline mode. Setting it does not reload the rows.
            /// </summary>
            public int DisciplineIndex
            {
                get
                {
                    return this.disciplineIndex;
                }
                set
                {
                    this.disciplineIndex = value;
                    this.OnPropertyChanged("DisciplineIndex");
                }
            }

            /// <summary>
            /// Position in DrawingParameters used by ReloadItems to choose the sub-discipline
            /// attribute; setting it does not reload the rows.
            /// </summary>
            public int SubDisciplineIndex
            {
                get
                {
                    return this.subDisciplineIndex;
                }
                set
                {
                    this.subDisciplineIndex = value;
                    this.OnPropertyChanged("SubDisciplineIndex");
                }
            }

            /// <summary>
            /// Computed on every read: true when at least one row has a sheet number.
            /// </summary>
            public bool DrawingNumberVisibility
            {
                get
                {
                    return this.List != null && this.List.Any(m => !string.IsNullOrEmpty(m.SheetNumber));
                }
            }

            public List<string> DrawingParameters
            {
                get
                {
                    return this.drawingParameters;
                }
                set
                {
                    this.drawingParameters = value;
                    this.OnPropertyChanged("DrawingParameters");
                }
            }

            public List<string> DrawingParametersMain
            {
                get
                {
                    return this.drawingParametersMain;
                }
                set
                {
                    this.drawingParametersMain = value;
                    this.OnPropertyChanged("DrawingParametersMain");
                }
            }

            /// <summary>
            /// Maps the external id of each remote revision that matched a local drawing to its
            /// file name; set at the end of a successful reload.
            /// </summary>
            public Dictionary<string, string> ExistingUploads
            {
                get
                {
                    return this.existingUploads;
                }
                set
                {
                    this.existingUploads = value;
                }
            }

            /// <summary>
            /// Builds the row's viewport choices: a "Drawing" entry for the whole sheet at index 0,
            /// then each supported view sorted by name. The previous index is saved and written
            /// back after ViewPorts is replaced. Example: views "B", "A" and an unsupported "C"
            /// give ["Drawing", "A", "B"], so index 1 now means "A".
            /// </summary>
            public void AssignViewPorts(List<View> views, ref DrawingItem item)
            {
                int selectedViewPortIndex = item.SelectedViewPortIndex;
                views = views.OrderBy(v => v.Name).ToList();
                ViewItem drawingViewPort = new ViewItem();
                drawingViewPort.Name = "Drawing";
                drawingViewPort.SourceView = null;
                drawingViewPort.Elevation = null;
                List<ViewItem> viewPorts = new List<ViewItem>();
                foreach (View current in views)
                {
                    if (!ModelUploader.IsSupportedView(current))
                    {
                        continue;
                    }
                    // Elevation is the Z of the view's coordinate-system origin.
                    double? number = new double?(current.ViewCoordinateSystem.Origin.Z);
                    // A view with a blank name is labelled from its view type instead.
                    string name = (!string.IsNullOrWhiteSpace(current.Name)) ? current.Name : ("View (" + current.ViewType.ToString());
                    ViewItem viewPort = new ViewItem();
                    viewPort.Name = name;
                    // The view's GUID string identifies this entry.
                    viewPort.Id = current.GetIdentifier().GUID.ToString();
                    viewPort.SourceView = current;
                    viewPort.Elevation = number;
                    viewPorts.Add(viewPort);
                }
                viewPorts = viewPorts.OrderBy(v => v.Name).ToList();
                viewPorts.Insert(0, drawingViewPort);
                item.ViewPorts = viewPorts;
                item.SelectedViewPortIndex = selectedViewPortIndex;
            }

            /// <summary>
            /// Full rebuild of the rows. It reads the local drawings and the remote change set,
            /// keeps only revisions whose external id equals a local drawing GUID, and picks the
            /// newest revision number. When the page number has changed it reloads Options from
            /// XML. It then rebuilds the attribute lists, restores the discipline fields from the
            /// header and creates one row per drawing. Any exception inside the try goes to
            /// ErrorHandler, and List then keeps its old value.
            /// </summary>
            internal override void ReloadItems(object state)
            {
                this.NextEnabled = false;
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                Dictionary<string, RevisionItem> revisions = new Dictionary<string, RevisionItem>();
                string message = string.Empty;
                List<Drawing> drawings = Options.GetDrawings();
                ExportService exportService = Options.CreateReference();
                try
                {
                    ChangeSet changeSet = exportService.GetChangeSet(Options.NextSheetNumber, new int?(Options.NextPageNumber));
                    // dictionary.Add throws on a repeated external id, which ends the reload in
                    // the catch below.
                    foreach (RevisionItem current in changeSet.GetRevisions())
                    {
                        if (drawings.All(d => d.GetIdentifier().GUID.ToString() != current.GetExternalId()))
                        {
                            Logger.Info(StringTable.Get(2141021460) + current.GetFileName() + StringTable.Get(2141021444) + current.GetExternalId() + StringTable.Get(2141021487), null);
                            continue;
                        }
                        dictionary.Add(current.GetExternalId(), current.GetFileName());
                        revisions[current.GetExternalId()] = current;
                    }
                    // The summary's latest revision wins unless the newest revision by creation
                    // time is later. Example: summary at 10:00 and newest revision at 11:00 give
                    // the 11:00 one. With no summary and no revisions, message stays empty.
                    RevisionItem latestUpload = changeSet.GetSummary()?.GetLatest();
                    if (changeSet.GetRevisions().Count > 0)
                    {
                        RevisionItem lastUpload = changeSet.GetRevisions().OrderBy(p => p.GetCreatedAt()).Last();
                        if (latestUpload == null || lastUpload.GetCreatedAt() > latestUpload.GetCreatedAt())
                        {
                            latestUpload = lastUpload;
                        }
                    }
                    if (latestUpload != null)
                    {
                        message = latestUpload.GetRevisionNumber();
                    }
                    // Loads only when the page number differs from the one last loaded by any
                    // instance; the revision number, or an empty string, is passed as the XML
                    // argument.
                    if (StaticLastBuildingModelID != Options.NextPageNumber)
                    {
                        StaticLastBuildingModelID = new int?(Options.NextPageNumber);
                        Options.LoadFromXml(message);
                    }
                    this.LastBuildingModelID = Options.NextPageNumber;
                    DrawingPackage.ExportHeader options = Options.Header;
                    List<DrawingItem> list = new List<DrawingItem>();
                    this.DrawingPropertyNames = HashCalculator.GetAttributeNames(typeof(Drawing));
                    IEnumerable<string> enumerable = from a in this.DrawingPropertyNames
                                                     select ParameterNames.GetDisplayName(a);
                    // Both lists are one leading entry plus the display names, so constant and
                    // mainConstant are both 1. Example: names [P0, P1] give ["Discipline", D(P0),
                    // D(P1)] and ["", D(P0), D(P1)]; DisciplineIndex 2 then reads attribute P1.
                    List<string> list2 = new List<string>
                    {
                        "Discipline"
                    };
                    list2.AddRange(enumerable);
                    this.DrawingParameters = list2;
                    int constant = this.DrawingParameters.Count - this.DrawingPropertyNames.Count;
                    list2 = new List<string>
                    {
                        ""
                    };
                    list2.AddRange(enumerable);
                    this.DrawingParametersMain = list2;
                    int mainConstant = this.DrawingParametersMain.Count - this.DrawingPropertyNames.Count;
                    // Reverse of the mapping in PrepareUpload: Target feeds
                    // ConstantDisciplineValue, Source feeds DisciplineName and Date feeds
                    // SubDisciplineName.
                    this.ConstantDisciplineValue = options.Target;
                    this.DisciplineName = options.Source;
                    this.SubDisciplineName = options.Date;
                    this.ConstantDisciplineVisible = (this.DisciplineIndex == 0);
                    // Checked rows of the old list, keyed by external id, so their check mark,
                    // viewport index and viewport list survive the rebuild. A repeated external id
                    // makes Add throw.
                    Dictionary<string, DrawingItem> viewportPairs = new Dictionary<string, DrawingItem>();
                    if (this.List != null)
                    {
                        foreach (DrawingItem item in this.List)
                        {
                            if (item.IsSelected)
                            {
                                viewportPairs.Add(item.ExternalID, item);
                            }
                        }
                    }
                    foreach (Drawing current in drawings)
                    {
                        Guid gUID = current.GetIdentifier().GUID;
                        string str = gUID.ToString();
                        // Drawings are matched to old rows by their GUID string, the same value
                        // stored as ExternalID.
                        bool isSelected = viewportPairs.ContainsKey(str);
                        DrawingItem drawingItem = new DrawingItem();
                        drawingItem.DrawingID = current.GetIdentifier().ID;
                        drawingItem.Name = current.Name;
                        drawingItem.Title1 = current.Title1;
                        drawingItem.ExternalID = str;
                        drawingItem.Discipline = null;
                        drawingItem.SubDiscipline = null;
                        drawingItem.IsSelected = isSelected;
                        drawingItem.SelectedViewPortIndex = (isSelected ? viewportPairs[str].SelectedViewPortIndex : 0);
                        // The earlier viewport list object is reused rather than rebuilt from the
                        // drawing's views.
                        drawingItem.ViewPorts = (isSelected ? viewportPairs[str].ViewPorts : null);
                        drawingItem.LastUpload = string.Empty;
                        drawingItem.SheetNumber = SheetNumbers.GetSheetNumber(current);
                        drawingItem.SourceDrawing = current;
                        // Second lookup key hashed from the external id and the package content. A
                        // revision stored under either key marks the drawing as Update, but
                        // LastUpload is found only by external id.
                        string key = HashCalculator.ComputeKey(drawingItem.ExternalID, Options.GetContentBytes());
                        RevisionItem upload;
                        if (revisions.TryGetValue(drawingItem.ExternalID, out upload))
                        {
                            DateTime createdAt = upload.GetCreatedAt();
                            createdAt = createdAt.ToLocalTime();
                            // "g" prints the local creation time as short date plus short time in
                            // the current culture.
                            drawingItem.LastUpload = createdAt.ToString("g");
                        }
                        drawingItem.ActionList = new List<ChangeSummary.DrawingPackage.DrawingEntry.UploadAction>();
                        // ActionList holds exactly one action, so Action becomes that action.
                        if (dictionary.ContainsKey(drawingItem.ExternalID) || dictionary.ContainsKey(key))
                        {
                            drawingItem.ActionList.Add(ChangeSummary.DrawingPackage.DrawingEntry.UploadAction.Update);
                        }
                        else
                        {
                            drawingItem.ActionList.Add(ChangeSummary.DrawingPackage.DrawingEntry.UploadAction.New);
                        }
                        drawingItem.Action = drawingItem.ActionList[0];
                        // For assembly drawings, their own numeric sheet number replaces the one
                        // from SheetNumbers.
                        AssemblyDrawing assemblyDrawing = current as AssemblyDrawing;
                        if (assemblyDrawing != null)
                        {
                            int sheetNumber = assemblyDrawing.SheetNumber;
                            drawingItem.SheetNumber = sheetNumber.ToString();
                        }
                        revisions.Remove(drawingItem.ExternalID);
                        revisions.Remove(key);
                        list.Add(drawingItem);
                        // Reads an attribute value when a display name equals the chosen column.
                        // With DisciplineIndex 0 the chosen entry is "", which matches only an
                        // empty display name, so Discipline usually stays null. The index minus
                        // the leading-entry offset gives the attribute name.
                        foreach (string current2 in enumerable)
                        {
                            if (current2 == this.DrawingParametersMain[this.DisciplineIndex])
                            {
                                drawingItem.Discipline = HashCalculator.GetAttributeValue(current, this.DrawingPropertyNames[this.DisciplineIndex - mainConstant]);
                            }
                            if (current2 == this.DrawingParameters[this.SubDisciplineIndex])
                            {
                                drawingItem.SubDiscipline = HashCalculator.GetAttributeValue(current, this.DrawingPropertyNames[this.SubDisciplineIndex - constant]);
                            }
                        }
                    }
                    // Checked rows are moved to the top. List.Sort is not stable, so the order
                    // within each group is not guaranteed.
                    list.Sort((first, second) => second.IsSelected.CompareTo(first.IsSelected));
                    this.List = new ObservableList<DrawingItem>(list);
                    // Runs after List is replaced so that Next is judged on the new rows.
                    this.UpdateNextEnabled(null);
                    this.ExistingUploads = dictionary;
                }
                catch (Exception e)
                {
                    ErrorHandler.Handle(e, exportService);
                }
            }

            /// <summary>
            /// Raises "WarningText" and then sets NextEnabled. Next stays off while any checked row
            /// has a blank name, and otherwise is on when at least one row is checked; with a null
            /// List it is off.
            /// </summary>
            internal void UpdateNextEnabled(object state)
            {
                this.OnPropertyChanged("WarningText");
                if (this.WarningTextVisibility == Visibility.Visible)
                {
                    this.NextEnabled = false;
                }
                else
                {
                    this.NextEnabled = this.List != null && this.List.Any(m => m.IsSelected);
                }
            }

            /// <summary>
            /// One grid row per drawing: the check mark, the chosen viewport and the upload action,
            /// plus the Drawing it came from.
            /// </summary>
            public sealed class DrawingItem : ItemBase
            {
                private bool isSelected;

                public Drawing SourceDrawing;

                private int selectedViewPortIndex;

                private string discipline;

                private string subDiscipline;

                private string name;

                private string title1;

                private string lastUpload;

                private string sheetNumber;

                private List<ViewItem> viewPorts;

                private int drawingId;

                private string externalId;

                private List<ChangeSummary.DrawingPackage.DrawingEntry.UploadAction> actionList;

                private ChangeSummary.DrawingPackage.DrawingEntry.UploadAction action;

                /// <summary>
                /// Setting the current value does nothing. A row with no ActionList and DrawingID 0
                /// cannot become checked, yet the notification still fires. ReloadItems sets this
                /// before ActionList, so there only DrawingID decides.
                /// </summary>
                public bool IsSelected
                {
                    get
                    {
                        return this.isSelected;
                    }
                    set
                    {
                        if (this.isSelected == value)
                        {
                            return;
                        }
                        this.isSelected = value;
                        if (this.ActionList == null && this.DrawingID == 0)
                        {
                            this.isSelected = false;
                        }
                        this.OnPropertyChanged("IsSelected");
                    }
                }

                /// <summary>
                /// This and the following plain properties raise no change notification;
                /// ReloadItems fills them before the row goes into List.
                /// </summary>
                public string Discipline
                {
                    get
                    {
                        return this.discipline;
                    }
                    set
                    {
                        this.discipline = value;
                    }
                }

                public string SubDiscipline
                {
                    get
                    {
                        return this.subDiscipline;
                    }
                    set
                    {
                        this.subDiscipline = value;
                    }
                }

                public override string Name
                {
                    get
                    {
                        return this.name;
                    }
                    set
                    {
                        this.name = value;
                    }
                }

                public string Title1
                {
                    get
                    {
                        return this.title1;
                    }
                    set
                    {
                        this.title1 = value;
                    }
                }

                public string LastUpload
                {
                    get
                    {
                        return this.lastUpload;
                    }
                    set
                    {
                        this.lastUpload = value;
                    }
                }

                public string SheetNumber
                {
                    get
                    {
                        return this.sheetNumber;
                    }
                    set
                    {
                        this.sheetNumber = value;
                    }
                }

                /// <summary>
                /// Position in ViewPorts; 0 is the whole-drawing entry, and PrepareUpload uses it
                /// to choose the DrawingView.
                /// </summary>
                public int SelectedViewPortIndex
                {
                    get
                    {
                        return this.selectedViewPortIndex;
                    }
                    set
                    {
                        if (value == this.selectedViewPortIndex)
                        {
                            return;
                        }
                        this.selectedViewPortIndex = value;
                        this.OnPropertyChanged("SelectedViewPortIndex");
                    }
                }

                /// <summary>
                /// Compared by reference, so assigning the same list instance raises nothing.
                /// </summary>
                public List<ViewItem> ViewPorts
                {
                    get
                    {
                        return this.viewPorts;
                    }
                    set
                    {
                        if (this.viewPorts == value)
                        {
                            return;
                        }
                        this.viewPorts = value;
                        this.OnPropertyChanged("ViewPorts");
                    }
                }

                /// <summary>
                /// Identifier ID of the drawing, passed on as DrawingEntry.Index.
                /// </summary>
                public int DrawingID
                {
                    get
                    {
                        return this.drawingId;
                    }
                    set
                    {
                        this.drawingId = value;
                    }
                }

                /// <summary>
                /// GUID string of the drawing, used to match remote revisions, restore old
                /// selections and compute the upload Guid.
                /// </summary>
                public string ExternalID
                {
                    get
                    {
                        return this.externalId;
                    }
                    set
                    {
                        this.externalId = value;
                    }
                }

                public List<ChangeSummary.DrawingPackage.DrawingEntry.UploadAction> ActionList
                {
                    get
                    {
                        return this.actionList;
                    }
                    set
                    {
                        this.actionList = value;
                    }
                }

                /// <summary>
                /// Passed on as DrawingEntry.State when the row is uploaded.
                /// </summary>
                public ChangeSummary.DrawingPackage.DrawingEntry.UploadAction Action
                {
                    get
                    {
                        return this.action;
                    }
                    set
                    {
                        this.action = value;
                    }
                }
            }

            /// <summary>
            /// One viewport choice: a drawing view with its origin elevation, or the whole-drawing
            /// entry whose SourceView and Elevation are null.
            /// </summary>
            public sealed class ViewItem : ItemBase
            {
                private string name;

                public double? Elevation;

                public View SourceView;

                public override string Name
                {
                    get
                    {
                        return this.name;
                    }
                    set
                    {
                        this.name = value;
                    }
                }
            }
        }
    }
}

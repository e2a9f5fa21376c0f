/*
 * Shows the drawings of the open Tekla model in a grid so the user can pick which to send, choose
 * a view and an action for each, and set discipline columns; on Next it turns the picked rows into
 * upload items on the shared Options. PageModel is the DataContext and holds the rows, the
 * discipline choices and the Next state. Its Refresh runs on a thread-pool thread: it reads the
 * remote drawings for the configured project and building model, matches them to local drawings by
 * GUID, and rebuilds the rows, keeping earlier selections. The checkbox and combo handlers change
 * rows and then queue UpdateNextEnabled or Refresh on the pool. Changes to NextEnabled are posted
 * back through an AsyncOperation and forwarded as this page's OptionCheckedChanged event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace a
{
    public sealed partial class SendInfoPage : UserControl, ICardPageXaml, IOptionsPage
    {
        /// <summary>
        /// Backing delegate for NextEnabledChanged. GoNext returns at once when no handler is
        /// attached, so nothing is collected or checked without a subscriber.
        /// </summary>
        private A360UploaderEventHandler _nextEnabledChanged;
        /// <summary>
        /// Backing delegate for OptionCheckedChanged, raised from the model-event relay set up in
        /// the constructor.
        /// </summary>
        private System.EventHandler _optionCheckedChanged;

        public SendInfoPage()
        {
            // The components must exist before the model is set, so that bindings resolve against
            // the new DataContext.
            this.InitializeComponent();

            // GetModel casts DataContext, so every other member depends on this assignment having
            // happened first.
            this.SetModel(new PageModel());
            // Relays the model's change notification to this page's subscribers. Copying the field
            // into a local first means a handler removed between the null check and the call
            // cannot cause a null dereference.
            this.GetModel().OptionCheckedChanged((EventHandler)((sender, args) =>
            {
                EventHandler optionCheckedChanged = this._optionCheckedChanged;
                if (optionCheckedChanged == null)
                    return;
                optionCheckedChanged((object)sender, args);
            }));
        }
        /// <summary>
        /// Lock-free add and remove: each takes a snapshot, builds the new combined delegate, and
        /// swaps it in only if the field still equals the snapshot. If another thread changed it
        /// meanwhile, the loop retries with the value CompareExchange returned, so no concurrent
        /// subscription is lost.
        /// </summary>
        public event A360UploaderEventHandler NextEnabledChanged
        {
            add
            {
                A360UploaderEventHandler a360UploaderEventHandler = this._nextEnabledChanged;
                A360UploaderEventHandler comparand;
                do
                {
                    comparand = a360UploaderEventHandler;
                    A360UploaderEventHandler obj = (A360UploaderEventHandler)Delegate.Combine((Delegate)comparand, (Delegate)value);
                    a360UploaderEventHandler = Interlocked.CompareExchange<A360UploaderEventHandler>(ref this._nextEnabledChanged, obj, comparand);
                }
                while (a360UploaderEventHandler != comparand);
            }
            // Same retry loop for removal. Delegate.Remove returns the list unchanged when the
            // handler is not in it, so removing twice is harmless.
            remove
            {
                A360UploaderEventHandler a360UploaderEventHandler = this._nextEnabledChanged;
                A360UploaderEventHandler comparand;
                do
                {
                    comparand = a360UploaderEventHandler;
                    A360UploaderEventHandler obj = (A360UploaderEventHandler)Delegate.Remove((Delegate)comparand, (Delegate)value);
                    a360UploaderEventHandler = Interlocked.CompareExchange<A360UploaderEventHandler>(ref this._nextEnabledChanged, obj, comparand);
                }
                while (a360UploaderEventHandler != comparand);
            }
        }
        /// <summary>
        /// Same compare-exchange pattern as NextEnabledChanged, applied to the relayed option
        /// event.
        /// </summary>
        public event EventHandler OptionCheckedChanged
        {
            add
            {
                EventHandler eventHandler = this._optionCheckedChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._optionCheckedChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = this._optionCheckedChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._optionCheckedChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Shared handler for the discipline and sub-discipline combos. The first entry (index 0)
        /// of either combo is stored as a null name, and any other entry is stored as the selected
        /// item's text.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox1 = sender as ComboBox;

            // Events with no added item, such as a cleared selection, leave the stored names
            // untouched.
            if (comboBox1 == null || e.AddedItems.Count < 1) return;

            bool changed = false;
            string str = e.AddedItems.Count == 0 || comboBox1.SelectedIndex == 0 ? (string)null : e.AddedItems[0].ToString();
            Options.DisciplineSelection options = this.GetModel().Options.Disciplines;
            // Discipline combo: index 0 shows the constant-value field, and any other index hides
            // it and clears the constant. For example, picking index 2 "Level" stores
            // DisciplineName "Level", sets ConstantDisciplineVisible to false and sets
            // ConstantDisciplineValue to null.
            if (comboBox1 == this.ConstantDisciplineComboBox)
            {
                if (comboBox1.SelectedIndex == 0 || str == null)
                    str = (string)null;
                this.GetModel().ConstantDisciplineVisible = comboBox1.SelectedIndex == 0;
                if (!this.GetModel().ConstantDisciplineVisible)
                    this.GetModel().ConstantDisciplineValue = (string)null;
                if (options.DisciplineName != str)
                    changed = true;
                options.DisciplineName = str;
            }
            else
            {
                // Any combo other than the discipline one is treated as the sub-discipline
                // selector, and the current constant value is copied into the options along with
                // it.
                if (options.SubDisciplineName != str)
                    changed = true;
                options.SubDisciplineName = str;
                options.ConstantDisciplineValue = this.GetModel().ConstantDisciplineValue;
            }
            // Row discipline values are read from user properties during Refresh, so a rebuild is
            // queued only when a stored name actually changed.
            if (changed)
                UpdateAllCheckBoxes();
        }

        public Options Options
        {
            get
            {
                return this.GetModel().Options;
            }
            set
            {
                this.GetModel().Options = value;
            }
        }

        public void OnShow()
        {
        }

        public string Title => @"Title: Select Sheets »";
        public bool NextEnabled => this.GetModel().NextEnabled;

        /// <summary>
        /// True when the upload flag on the options is off.
        /// </summary>
        public bool SkipUpload
        {
            get
            {
                return !this.GetModel().Options.UploadToCalbedex;
            }
        }

        /// <summary>
        /// A hard cast: it returns null if DataContext is unset and throws if DataContext holds
        /// another type.
        /// </summary>
        public PageModel GetModel()
        {
            return (PageModel)this.DataContext;
        }

        public void SetModel(PageModel model)
        {
            this.DataContext = (object)model;
        }

        /// <summary>
        /// Passes each selected DrawingRow in the list to the single-row overload and skips items
        /// that are not rows.
        /// </summary>
        private void SetCheckBoxes(IList sender)
        {
            foreach (object object1 in sender)
            {
                PageModel.DrawingRow row = object1 as PageModel.DrawingRow;
                if (row == null)
                    continue;

                if (row.IsSelected)
                    this.SetCheckBoxes(row);
            }
        }

        /// <summary>
        /// On opening a row's combo, the clicked row is handled first if it is not part of the grid
        /// selection, and then every selected grid item is handled.
        /// </summary>
        private void RowComboBox_DropDownOpened(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
                return;

            PageModel.DrawingRow clickedRow = comboBox.DataContext as PageModel.DrawingRow;
            if (clickedRow == null)
                return;

            if (!cardDataGrid.SelectedItems.Contains((object)clickedRow))
                this.SetCheckBoxes(clickedRow);
            this.SetCheckBoxes(cardDataGrid.SelectedItems);
        }

        /// <summary>
        /// Applies the clicked checkbox state to every row selected in the grid, not only the
        /// clicked one. The indeterminate (null) state is ignored.
        /// </summary>
        private void SelectionCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null || !checkBox.IsChecked.HasValue)
                return;
            foreach (object selectedItem in cardDataGrid.SelectedItems)
            {
                PageModel.DrawingRow row = selectedItem as PageModel.DrawingRow;
                if (row != null)
                {
                    row.IsSelected = checkBox.IsChecked.Value;
                    // A newly checked row with no view list gets one built from an empty list,
                    // which holds just the "None" entry. This keeps SelectedViewPortIndex 0 usable
                    // when GoNext reads ViewPorts.
                    if (row.IsSelected && row.ViewPorts == null)
                        this.GetModel().UpdateDrawingViewlist(new List<Tekla.Structures.Drawing.View>(), ref row);
                }
            }
            // Recomputed off the UI thread; the NextEnabled setter posts its notification back
            // through the model's AsyncOperation.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetModel().UpdateNextEnabled));
        }

        public void OnHide()
        {
        }

        /// <summary>
        /// Builds one upload item per selected row, warns about out-of-date drawings, runs the
        /// remote checks when uploading, then copies the discipline choices and invokes
        /// NextEnabledChanged. Any early return keeps the wizard on this page.
        /// </summary>
        public void GoNext()
        {
            if (this._nextEnabledChanged == null)
                return;

            List<PageModel.DrawingRow> outdatedRows = new List<PageModel.DrawingRow>();
            List<Options.UploadItem> uploadItems = new List<Options.UploadItem>();
            // Rows are visited in list order. One name with invalid characters aborts the whole
            // step after the message, and the items gathered so far are dropped.
            foreach (PageModel.DrawingRow row in this.GetModel().List.Where<PageModel.DrawingRow>(item => item.IsSelected))
            {
                // Out-of-date drawings are only collected for the warning below; they are still
                // added as upload items.
                if (row.DrawingObject.UpToDateStatus != Tekla.Structures.Drawing.DrawingUpToDateStatus.DrawingIsUpToDate)
                    outdatedRows.Add(row);
                if (NameValidator.HasInvalidCharacters(row.Name))
                {
                    MessageBox.Show(Strings.Get(-995973041) + row.Name + Strings.Get(-995973016), Strings.Get(-995973079));
                    return;
                }
                Options.UploadItem uploadItem = new Options.UploadItem();
                uploadItem.DrawingId = row.DrawingID;
                uploadItem.ExternalId = row.ExternalID;
                uploadItem.UploadKey = DrawingHelper.GetUploadKey(row.ExternalID, this.Options.GetNamingStandard());
                // Requires ViewPorts to be set on every selected row. Index 0 is the "None" entry,
                // whose View is null, so a null View means no view was chosen.
                uploadItem.View = row.ViewPorts[row.SelectedViewPortIndex].View;
                uploadItem.Action = row.Action;
                uploadItem.Name = row.Name;
                uploadItem.SheetNumber = row.SheetNumber;
                uploadItem.Drawing = row.DrawingObject;
                uploadItems.Add(uploadItem);
            }

            // Informational only: each out-of-date drawing is listed as its mark and name on its
            // own line inside the formatted message, and the step continues afterward.
            if (outdatedRows.Count > 0)
            {
                StringBuilder outdatedText = new StringBuilder();
                outdatedRows.ForEach(outdatedRow => outdatedText.Append(outdatedRow.DrawingObject.Mark + " - Name: " + outdatedRow.Name + "\r\n"));
                MessageBox.Show(string.Format(Strings.Get(-995972143), (object)outdatedText));
                outdatedRows.Clear();
            }

            // Upload items are stored before the remote checks below, so they stay on Options even
            // when a check returns early.
            this.GetModel().Options.UploadItems = uploadItems;
            // Existing uploads are copied only when the map has entries; otherwise Options keeps
            // whatever it held before.
            if (this.GetModel().ExistingUploads != null && this.GetModel().ExistingUploads.Count > 0)
                this.GetModel().Options.ExistingUploads = this.GetModel().ExistingUploads;

            // When uploading, the building model is fetched by project and id. A null result or
            // any blocking issue shows a message and stops the step.
            if (this.GetModel().Options.UploadToCalbedex)
            {
                CalbedexApiClient client = this.GetModel().Options.CreateApiClient();
                BuildingModel buildingModel = client.GetBuildingModel(this.GetModel().Options.ProjectId, new int?(this.GetModel().Options.BuildingModelId));
                if (buildingModel == null)
                {
                    MessageBox.Show(Strings.Get(-995975027));
                    return;
                }
                string message;
                if (UploadChecks.HasBlockingIssues(this.GetModel().Options, buildingModel, out message))
                {
                    System.Windows.Forms.MessageBox.Show(message);
                    return;
                }
            }

            // The discipline choices held on the model are written into the options just before
            // the handler runs, so the next page sees the final values.
            Options.DisciplineSelection selection = this.GetModel().Options.Disciplines;
            selection.ConstantDisciplineValue = this.GetModel().ConstantDisciplineValue;
            selection.DisciplineName = this.GetModel().DisciplineName;
            selection.SubDisciplineName = this.GetModel().SubDisciplineName;
            this._nextEnabledChanged();
        }

        /// <summary>
        /// Queues PageModel.Refresh on the thread pool and passes this control's Dispatcher as its
        /// state argument.
        /// </summary>
        public void UpdateAllCheckBoxes()
        {
            WaitCallback waitCallback = new WaitCallback(this.GetModel().Refresh);
            ThreadPool.QueueUserWorkItem(waitCallback, (object)this.Dispatcher);
        }

        public void Refresh()
        {
            // Clearing the list first means Refresh finds no previously selected rows, so the
            // rebuild starts with nothing preselected.
            this.GetModel().List = null;
            this.UpdateAllCheckBoxes();
        }

        /// <summary>
        /// View model behind the page; property changes are announced through the base class's
        /// OnPropertyChanged.
        /// </summary>
        public sealed class PageModel : ViewModelBase, IOptionsPage
        {
            private BindableList<DrawingRow> _list;
            private string constantDisciplineValue;
            private bool constantDisciplineVisible;
            private string disciplineName;
            private string subDisciplineName;
            private int disciplineIndex;
            private int subDisciplineIndex;
            private bool nextEnabled;
            private EventHandler optionCheckedChanged;
            /// <summary>
            /// Per-instance record of the building model used by the last successful Refresh.
            /// </summary>
            private int lastBuildingModelID;
            /// <summary>
            /// Shared by all PageModel instances. Each constructor resets it to -1, so the first
            /// Refresh after a model is created normally records the last published id.
            /// </summary>
            private static int? _staticLastBuildingModelID;
            private Options options;
            private List<string> drawingParameters;
            private List<string> drawingParametersMain;
            private Dictionary<string, string> mExistingUploads;
            /// <summary>
            /// Created while the model is constructed, so it captures that thread's synchronization
            /// context. Post then runs callbacks there even when called from pool threads.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation((object)null);
            /// <summary>
            /// Filled in Refresh with the Drawing user property names. Combo indexes map into this
            /// list after subtracting the one leading entry ("None" or "Automatic").
            /// </summary>
            internal List<string> propertyNames = new List<string>();

            public PageModel()
            {
                _staticLastBuildingModelID = -1;
            }

            /// <summary>
            /// Adds a handler with the same compare-exchange loop as the page's events; it is
            /// exposed as a method instead of an event.
            /// </summary>
            public void OptionCheckedChanged(EventHandler value)
            {
                EventHandler eventHandler = this.optionCheckedChanged;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine((Delegate)comparand, (Delegate)value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.optionCheckedChanged, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            /// <summary>
            /// Removes a handler with the same retry loop.
            /// </summary>
            public void OptionCheckedChangedRemove(EventHandler value)
            {
                EventHandler eventHandler = this.optionCheckedChanged;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove((Delegate)comparand, (Delegate)value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.optionCheckedChanged, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            /// <summary>
            /// Visible when any selected row has a null, empty or whitespace name.
            /// UpdateNextEnabled uses this to block Next.
            /// </summary>
            public Visibility WarningTextVisibility
            {
                get
                {
                    if (this.List != null && this.List.Any<DrawingRow>((Func<DrawingRow, bool>)(rby => rby.IsSelected && string.IsNullOrWhiteSpace(rby.Name))))
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }

            public int LastBuildingModelID
            {
                get
                {
                    return this.lastBuildingModelID;
                }
                set
                {
                    this.lastBuildingModelID = value;
                }
            }

            public static int? StaticLastBuildingModelID
            {
                get
                {
                    return PageModel._staticLastBuildingModelID;
                }
                set
                {
                    PageModel._staticLastBuildingModelID = value;
                }
            }

            public Options Options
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
            /// Notifies only on a real change. The option-changed handlers then run through the
            /// captured AsyncOperation with a null sender and null args, because this setter is
            /// usually called from pool threads.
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
                        return;
                    this.nextEnabled = value;
                    this.OnPropertyChanged(@"NextEnabled");
                    this.asyncOperation.Post((SendOrPostCallback)(sender =>
                    {
                        EventHandler optionCheckedChanged = this.optionCheckedChanged;
                        if (optionCheckedChanged == null)
                            return;
                        optionCheckedChanged((object)null, (EventArgs)null);
                    }), (object)null);
                }
            }

            /// <summary>
            /// Always notifies, even for the same list, and also refreshes the warning visibility,
            /// which depends on the rows.
            /// </summary>
            public BindableList<DrawingRow> List
            {
                get
                {
                    return this._list;
                }
                set
                {
                    this._list = value;
                    this.OnPropertyChanged(@"List");
                    this.OnPropertyChanged(@"WarningTextVisibility");
                }
            }

            /// <summary>
            /// DisciplineVisible is derived from this value, so both names are raised.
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
                    this.OnPropertyChanged(@"ConstantDisciplineVisible");
                    this.OnPropertyChanged(@"DisciplineVisible");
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
                    this.OnPropertyChanged(@"ConstantDisciplineValue");
                }
            }

            /// <summary>
            /// Raises ConstantDisciplineVisible rather than its own property name.
            /// </summary>
            public string DisciplineName
            {
                get
                {
                    return this.disciplineName;
                }
                set
                {
                    this.disciplineName = value;
                    this.OnPropertyChanged(@"ConstantDisciplineVisible");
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
            /// Raises the dependent display properties so the sub-discipline column, sheet-number
            /// column and main parameter list update together.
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
                    this.OnPropertyChanged(@"SubDisciplineVisible");
                    this.OnPropertyChanged(@"DrawingNumberVisibility");
                    this.OnPropertyChanged(@"DrawingParametersMain");
                }
            }

            /// <summary>
            /// False for a null or empty sub-discipline name.
            /// </summary>
            public bool SubDisciplineVisible
            {
                get
                {
                    return !string.IsNullOrEmpty(this.subDisciplineName);
                }
            }

            public string DisciplineColumnName
            {
                get
                {
                    return @"Disciplines";
                }
            }

            public string SubDisciplineColumnName
            {
                get
                {
                    return @"Sub Disciplines";
                }
            }

            /// <summary>
            /// Index into DrawingParametersMain, where 0 is "Automatic"; Refresh also uses it to
            /// decide ConstantDisciplineVisible.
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
                    this.OnPropertyChanged(@"DisciplineIndex");
                }
            }

            /// <summary>
            /// Index into DrawingParameters, where 0 is "None".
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
                    this.OnPropertyChanged(@"SubDisciplineIndex");
                }
            }

            /// <summary>
            /// True when at least one row has a non-empty sheet number.
            /// </summary>
            public bool DrawingNumberVisibility
            {
                get
                {
                    if (this.List != null)
                        return this.List.Any<DrawingRow>((Func<DrawingRow, bool>)(rbv => !string.IsNullOrEmpty(rbv.SheetNumber)));
                    return false;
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
                    this.OnPropertyChanged(@"DrawingParameters");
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
                    this.OnPropertyChanged(@"DrawingParametersMain");
                }
            }

            /// <summary>
            /// Maps a remote drawing's external id (the local drawing GUID text) to its remote file
            /// id; replaced at the end of each successful Refresh.
            /// </summary>
            public Dictionary<string, string> ExistingUploads
            {
                get
                {
                    return this.mExistingUploads;
                }
                set
                {
                    this.mExistingUploads = value;
                }
            }

            /// <summary>
            /// Builds a row's view choices from the given views: only views that UploadChecks
            /// accepts are kept, each named by its Name or, when that is blank, "ViewType - " plus
            /// its view type, with its GUID and origin Z as height. The list is sorted by display
            /// name with "None" put first. For example, views "B" and an unnamed FrontView give
            /// None, B, ViewType - FrontView. The previous selected index is written back but is
            /// not adjusted to the new list length.
            /// </summary>
            public void UpdateDrawingViewlist(List<Tekla.Structures.Drawing.View> _ViewList, ref DrawingRow _DrawingItem)
            {
                int selectedViewPortIndex = _DrawingItem.SelectedViewPortIndex;
                List<Tekla.Structures.Drawing.View> source = _ViewList.OrderBy<Tekla.Structures.Drawing.View, string>((Func<Tekla.Structures.Drawing.View, string>)(_ViewItem => _ViewItem.Name)).ToList<Tekla.Structures.Drawing.View>();
                ViewPortItem noneItem = new ViewPortItem();
                noneItem.Name = "None";
                noneItem.View = null;
                noneItem.Height = new double?();
                List<ViewPortItem> viewPortList = new List<ViewPortItem>();
                foreach (Tekla.Structures.Drawing.View view in source)
                {
                    if (UploadChecks.IsUploadableView(view))
                    {
                        // The Z coordinate of the view's origin becomes the item's height.
                        double? nullable = new double?(view.ViewCoordinateSystem.Origin.Z);
                        Tekla.Structures.Drawing.View.ViewTypes viewType;
                        string str;
                        if (string.IsNullOrWhiteSpace(view.Name))
                        {
                            string str1 = "ViewType - ";
                            viewType = view.ViewType;
                            str = str1 + viewType.ToString();
                        }
                        else
                            str = view.Name;
                        string str2 = str;
                        List<ViewPortItem> objList1 = viewPortList;
                        ViewPortItem obj1 = new ViewPortItem();
                        obj1.Name = str2;
                        obj1.Identifier = Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier((Tekla.Structures.Drawing.DatabaseObject)view).GUID.ToString();
                        obj1.View = view;
                        obj1.Height = nullable;
                        ViewPortItem obj = obj1;
                        objList1.Add(obj);
                    }
                }
                List<ViewPortItem> list = viewPortList.OrderBy<ViewPortItem, string>((Func<ViewPortItem, string>)(_ViewItem => _ViewItem.Name)).ToList<ViewPortItem>();
                // The "None" entry at index 0 has no view and no height, so the default index 0
                // means no view is chosen.
                list.Insert(0, noneItem);
                _DrawingItem.ViewPorts = list;
                _DrawingItem.SelectedViewPortIndex = selectedViewPortIndex;
            }

            /// <summary>
            /// Runs on a pool thread. NextEnabled is forced off while the rows are rebuilt, and
            /// only a full successful pass re-enables it.
            /// </summary>
            internal override void Refresh(object state)
            {
                this.NextEnabled = false;
                Dictionary<string, string> mExistingUploads = new Dictionary<string, string>();
                Dictionary<string, RemoteDrawing> dictionary1 = new Dictionary<string, RemoteDrawing>();
                string str1 = string.Empty;
                // Local drawings chosen in the options; every row and all remote matching come
                // from this list.
                List<Tekla.Structures.Drawing.Drawing> list1 = this.Options.GetSelectedDrawings();

                CalbedexApiClient service = this.Options.CreateApiClient();

                try
                {
                    // Remote drawings registered for the configured project and building model.
                    BuildingModelDrawings buildingModelsDrawings = service.GetBuildingModelDrawings(this.Options.ProjectId, new int?(this.Options.BuildingModelId));

                    foreach (RemoteDrawing remoteDrawing in buildingModelsDrawings.GetDrawings())
                    {
                        string externalFileId = remoteDrawing.GetExternalFileId();
                        // A remote drawing whose external id matches no local drawing GUID is
                        // reported and skipped, so both maps hold only matched drawings.
                        if (list1.All<Tekla.Structures.Drawing.Drawing>((Func<Tekla.Structures.Drawing.Drawing, bool>)(agf => Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier((Tekla.Structures.Drawing.DatabaseObject)agf).GUID.ToString() != externalFileId)))
                        {
                            Notifier.Show("The drawing '" + remoteDrawing.GetFileId() + "' [" + remoteDrawing.GetExternalFileId() + "] has not been found in the model and won't be matched against existing drawings on A360.", null);
                            continue;
                        }

                        // If two remote drawings share an external id, the later one overwrites
                        // the earlier.
                        mExistingUploads[remoteDrawing.GetExternalFileId()] = remoteDrawing.GetFileId();
                        dictionary1[remoteDrawing.GetExternalFileId()] = remoteDrawing;
                    }

                    // Publish info may be missing, in which case this starts as null.
                    RemoteDrawing latestPublished = buildingModelsDrawings.GetPublishInfo()?.GetPublished();

                    RemoteDrawing newestDrawing;
                    // The most recently published drawing wins if it is newer than the published
                    // entry. For example, publish info at 10:00 and a drawing published at 11:00
                    // give that drawing's id.
                    if (buildingModelsDrawings.GetDrawings().Count > 0)
                    {
                        newestDrawing = Enumerable.Last<RemoteDrawing>((IEnumerable<RemoteDrawing>)Enumerable.OrderBy<RemoteDrawing, DateTime>((IEnumerable<RemoteDrawing>)buildingModelsDrawings.GetDrawings(), (Func<RemoteDrawing, DateTime>)(to => to.GetPublishedAt())));
                        if (latestPublished == null || newestDrawing.GetPublishedAt() > latestPublished.GetPublishedAt())
                            latestPublished = newestDrawing;
                    }

                    if (latestPublished != null)
                        str1 = latestPublished.GetId();

                    int? lastId = PageModel.StaticLastBuildingModelID;
                    int bimId = this.Options.BuildingModelId;
                    // A null last id counts as different. For example, after the constructor sets
                    // -1, building model 42 differs, so 42 is stored and the published id is
                    // saved; a later Refresh for 42 skips this.
                    if (!(lastId.GetValueOrDefault() == bimId & lastId.HasValue))
                    {
                        PageModel.StaticLastBuildingModelID = new int?(this.Options.BuildingModelId);
                        this.Options.SetLastPublishedId(str1);
                    }

                    this.LastBuildingModelID = this.Options.BuildingModelId;

                    Options.DisciplineSelection options = this.Options.Disciplines;
                    List<DrawingRow> list2 = new List<DrawingRow>();

                    // Both combo lists are the display names of the user properties with one
                    // leading entry, so num1 and num2 are each 1. For example, with names [P0,
                    // P1], DisciplineIndex 2 reads propertyNames[1].
                    this.propertyNames = DrawingHelper.GetUserPropertyNames(typeof(Tekla.Structures.Drawing.Drawing));
                    IEnumerable<string> source1 = Enumerable.Select<string, string>((IEnumerable<string>)this.propertyNames, new Func<string, string>(UserPropertyNames.ToDisplayName));
                    List<string> stringList1 = new List<string>();
                    stringList1.Add("None");
                    stringList1.AddRange(source1);
                    this.DrawingParameters = stringList1;
                    int num1 = this.DrawingParameters.Count - this.propertyNames.Count;
                    List<string> stringList3 = new List<string>();
                    stringList3.Add("Automatic");
                    stringList3.AddRange(source1);
                    this.DrawingParametersMain = stringList3;
                    int num2 = this.DrawingParametersMain.Count - this.propertyNames.Count;
                    this.ConstantDisciplineValue = options.ConstantDisciplineValue;
                    this.DisciplineName = options.DisciplineName;
                    this.SubDisciplineName = options.SubDisciplineName;
                    this.ConstantDisciplineVisible = this.DisciplineIndex == 0;
                    // Selected rows of the current list, keyed by external id, so their selection,
                    // view index and view list survive the rebuild. A duplicate external id makes
                    // Add throw, and the outer catch then ends the refresh.
                    Dictionary<string, DrawingRow> dictionary2 = new Dictionary<string, DrawingRow>();
                    if (this.List != null)
                    {
                        foreach (DrawingRow obj in this.List)
                        {
                            if (obj.IsSelected)
                                dictionary2.Add(obj.ExternalID, obj);
                        }
                    }

                    foreach (Tekla.Structures.Drawing.Drawing drawing in list1)
                    {
                        Guid guid = Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier((Tekla.Structures.Drawing.DatabaseObject)drawing).GUID;
                        string externalID = guid.ToString();

                        bool isPreselected = dictionary2.ContainsKey(externalID);
                        DrawingRow drawingTable = new DrawingRow();
                        drawingTable.DrawingID = Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier((Tekla.Structures.Drawing.DatabaseObject)drawing).ID;
                        drawingTable.Name = drawing.Name;
                        drawingTable.Title1 = drawing.Title1;
                        drawingTable.ExternalID = externalID;
                        drawingTable.Discipline = null;
                        drawingTable.SubDiscipline = null;
                        drawingTable.IsSelected = isPreselected;
                        // Rows that were not preselected start at the "None" index with no view
                        // list; checking them later builds one.
                        drawingTable.SelectedViewPortIndex = isPreselected ? dictionary2[externalID].SelectedViewPortIndex : 0;
                        drawingTable.ViewPorts = isPreselected ? dictionary2[externalID].ViewPorts : null;
                        drawingTable.LastUpload = string.Empty;
                        drawingTable.SheetNumber = SheetNumbers.GetSheetNumber(drawing);
                        drawingTable.DrawingObject = drawing;
                        DrawingRow table = drawingTable;
                        // Lookup key derived from the external id and the naming standard, checked
                        // alongside the raw id when deciding Update versus New.
                        string key1 = DrawingHelper.GetLookupKey(table.ExternalID, this.Options.GetNamingStandard());
                        RemoteDrawing remote;
                        // LastUpload shows the matched remote publish time converted to local time
                        // as "yyyy-MM-dd HH:mm"; unmatched rows keep an empty string.
                        if (dictionary1.TryGetValue(table.ExternalID, out remote))
                        {
                            DrawingRow table1 = table;
                            DateTime uploadedAt = remote.GetPublishedAt();
                            uploadedAt = uploadedAt.ToLocalTime();
                            table1.LastUpload = uploadedAt.ToString(@"yyyy-MM-dd HH:mm");
                        }

                        table.ActionList = new List<Options.UploadItem.UploadAction>();

                        // Each row offers exactly one action: Update when an existing upload is
                        // known under the raw id or the lookup key, otherwise New.
                        if (mExistingUploads.ContainsKey(table.ExternalID) || mExistingUploads.ContainsKey(key1))
                            table.ActionList.Add(Options.UploadItem.UploadAction.Update);
                        else
                            table.ActionList.Add(Options.UploadItem.UploadAction.New);

                        table.Action = table.ActionList[0];

                        // Assembly drawings replace the sheet-number text with their numeric
                        // SheetNumber.
                        Tekla.Structures.Drawing.AssemblyDrawing assemblyDrawing = drawing as Tekla.Structures.Drawing.AssemblyDrawing;
                        if (assemblyDrawing != null)
                        {
                            DrawingRow assemblyRow = table;
                            bimId = assemblyDrawing.SheetNumber;
                            assemblyRow.SheetNumber = bimId.ToString();
                        }

                        dictionary1.Remove(table.ExternalID);
                        dictionary1.Remove(key1);

                        list2.Add(table);

                        // Fills Discipline and SubDiscipline from the user property whose display
                        // name is chosen. The "Automatic" and "None" entries are not among the
                        // display names, so index 0 normally leaves these columns null.
                        foreach (string index in source1)
                        {
                            if (index == this.DrawingParametersMain[this.DisciplineIndex])
                                table.Discipline = DrawingHelper.GetUserProperty(drawing, this.propertyNames[this.DisciplineIndex - num2]);
                            if (index == this.DrawingParameters[this.SubDisciplineIndex])
                                table.SubDiscipline = DrawingHelper.GetUserProperty(drawing, this.propertyNames[this.SubDisciplineIndex - num1]);
                        }
                    }

                    // Puts selected rows first. List.Sort is not stable, so the order among equal
                    // rows may change.
                    list2.Sort((first, second) => second.IsSelected.CompareTo(first.IsSelected));
                    this.List = new BindableList<DrawingRow>(list2);
                    this.UpdateNextEnabled((object)null);
                    this.ExistingUploads = mExistingUploads;
                }
                catch (Exception ex)
                {
                    // Any failure is logged with the client and leaves the previous list in place
                    // with NextEnabled still false.
                    DiagnosticsLogger.LogError(ex, service);
                }
            }

            /// <summary>
            /// Next is blocked while any selected row lacks a name; otherwise it is enabled when at
            /// least one row is selected and there is a list.
            /// </summary>
            internal void UpdateNextEnabled(object state)
            {
                this.OnPropertyChanged(@"WarningTextVisibility");

                if (this.WarningTextVisibility == Visibility.Visible)
                {
                    this.NextEnabled = false;
                    return;
                }

                this.NextEnabled = this.List != null && this.List.Any<DrawingRow>((Func<DrawingRow, bool>)(rby => rby.IsSelected));
            }

            /// <summary>
            /// One entry in a row's view combo. View and Height are null for the "None" entry.
            /// </summary>
            public sealed class ViewPortItem : NamedItem
            {
                private string name;
                public double? Height;
                public Tekla.Structures.Drawing.View View;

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

            /// <summary>
            /// One grid row per local drawing, holding the user's choices and the values GoNext
            /// copies into an upload item.
            /// </summary>
            public sealed class DrawingRow : NamedItem
            {
                private bool IsChecked;
                public Tekla.Structures.Drawing.Drawing DrawingObject;
                private int selectedViewPortIndex;
                private string discipline;
                private string subDiscipline;
                private string name;
                private string title1;
                private string lastUpload;
                private string sheetNumber;
                private List<ViewPortItem> viewPorts;
                private int drawingID;
                private string externalID;
                private List<Options.UploadItem.UploadAction> actionList;
                private Options.UploadItem.UploadAction action;

                /// <summary>
                /// When a row has no action list and a DrawingID of 0, a check is reverted to
                /// false. The change is still raised so the checkbox resyncs.
                /// </summary>
                public bool IsSelected
                {
                    get
                    {
                        return this.IsChecked;
                    }
                    set
                    {
                        if (this.IsChecked == value)
                            return;
                        this.IsChecked = value;
                        if (this.ActionList == null)
                        {
                            if (this.DrawingID == 0)
                                this.IsChecked = false;
                        }
                        this.OnPropertyChanged(@"IsSelected");
                    }
                }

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
                /// Notifies only when the index changes; UpdateDrawingViewlist relies on this to
                /// keep the selection after replacing the list.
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
                            return;

                        this.selectedViewPortIndex = value;
                        this.OnPropertyChanged(@"SelectedViewPortIndex");
                    }
                }

                /// <summary>
                /// The reference check means assigning the same list instance does not notify.
                /// </summary>
                public List<ViewPortItem> ViewPorts
                {
                    get
                    {
                        return this.viewPorts;
                    }
                    set
                    {
                        if (this.viewPorts == value)
                            return;
                        this.viewPorts = value;
                        this.OnPropertyChanged(@"ViewPorts");
                    }
                }

                public int DrawingID
                {
                    get
                    {
                        return this.drawingID;
                    }
                    set
                    {
                        this.drawingID = value;
                    }
                }

                public string ExternalID
                {
                    get
                    {
                        return this.externalID;
                    }
                    set
                    {
                        this.externalID = value;
                    }
                }

                /// <summary>
                /// Filled in Refresh with a single entry, whose value also becomes Action.
                /// </summary>
                public List<Options.UploadItem.UploadAction> ActionList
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

                public Options.UploadItem.UploadAction Action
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
        }
    }
}

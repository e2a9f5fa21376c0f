/*
 * Drives a three-step site, building and model picker for exporting a model, and turns the chosen
 * items into export options before raising ExportRequested. Outside design mode the control
 * creates an ExportViewModel as its DataContext and subscribes to its change notifications, which
 * it re-raises as ContentChanged. Choosing a site, building or model clears the lists below it and
 * queues the matching loader on the thread pool. Each loader asks the ExportClient built from
 * Options for lists and saved settings, adds a prompt or status entry, preselects an item and
 * enables its list. ExportSelected then reads the three selections, checks ownership and the
 * server's answers, fills Options, plans an upload when an access token exists and fires the
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.RPC;

namespace a
{
    public sealed partial class PublishUI : UserControl, IExportHost, IPropertyNotifier
    {
        #region Properties

        /// <summary>
        /// Raised at the very end of ExportSelected, after every Options value has been written; if
        /// nobody subscribes, ExportSelected does nothing at all.
        /// </summary>
        public event ExportCompletedHandler ExportRequested;

        /// <summary>
        /// Re-raised from the view model's change listener, so subscribers receive the view model's
        /// null sender and null arguments.
        /// </summary>
        public event EventHandler ContentChanged;

        private readonly bool isPreview;

        /// <summary>
        /// A public delegate field rather than an event, invoked through OnMessageRaised with this
        /// control as the sender.
        /// </summary>
        public EventHandler<ExportMessageEventArgs> MessageRaised;

        /// <summary>
        /// Passes through to the view model's Options. The setter silently does nothing when there
        /// is no view model, for example in design mode, but the getter dereferences the view model
        /// and needs one.
        /// </summary>
        public ExportOptions Options
        {
            get => this.GetViewModel().Options;
            set
            {
                if (this.GetViewModel() != null)
                    this.GetViewModel().Options = value;
            }
        }

        #endregion

        #region Constructor

        public PublishUI()
        {
            // The view model is only created outside the designer, so at design time DataContext
            // stays unset and members that call GetViewModel must not be used.
            InitializeComponent();

            bool isDesignTime = System.ComponentModel.DesignerProperties.GetIsInDesignMode(this);
            if (!isDesignTime)
            {
                var model = new ExportViewModel();
                this.DataContext = model;
                // Registers the forwarding handler so that NextEnabled changes in the view model
                // reach ContentChanged listeners.
                this.GetViewModel().AddChangeListener(HandleSomethingFinished);
            }
        }

        #endregion

        public void ResetPresentation()
        {
        }

        public string Title => StringTable.Get(258916796);

        /// <summary>
        /// A hard cast of DataContext: it returns null when DataContext is unset and throws if
        /// something other than an ExportViewModel was assigned.
        /// </summary>
        public ExportViewModel GetViewModel() => (ExportViewModel)this.DataContext;
        public void SetViewModel(ExportViewModel viewModel) => this.DataContext = viewModel;

        /// <summary>
        /// Boolean used to define if the "Next" button should be enabled or not. The value is read
        /// from the view model property
        /// </summary>
        public bool NextEnabled { get => GetViewModel().NextEnabled; }

        public bool IsPreview() => this.isPreview;

        public void OnUnloaded()
        {
        }

        /// <summary>
        /// Expects the selected site, building and model to be real ViewSite, ViewBuilding and
        /// BuildingModelItem entries; the prompt and status entries in the lists would fail these
        /// casts.
        /// </summary>
        public void ExportSelected()
        {
            if (ExportRequested == null)
                return;

            ExportViewModel viewModel = GetViewModel();
            ViewSite site = (ViewSite)viewModel.SelectedSite;
            int siteId = site.ID;
            string proxyUrl = site.ProxyUrl;
            int adminSiteRightsId = site.AdminSiteRightsID;
            ViewBuilding building = (ViewBuilding)viewModel.SelectedBuilding;
            int buildingId = building.BuildingID;
            int baseId = building.BaseID;
            ExportViewModel.BuildingModelItem modelItem = (ExportViewModel.BuildingModelItem)viewModel.SelectedModelItem;
            // The placeholder model entry carries no Model, so it exports with model ID 0 and no
            // upload ID.
            int modelId = modelItem.Model?.ID ?? 0;
            string uploadExternalId = modelItem.Model?.MainUpload?.ExternalID;

            // An existing upload whose ExternalID differs from the current user's ID stops the
            // export with a message. A model with no upload, where the ID is null, passes this
            // check.
            if (uploadExternalId != null && uploadExternalId != viewModel.UserId)
            {
                MessageBox.Show(StringTable.Get(258916757));
                return;
            }

            ExportClient communicator = viewModel.Options.CreateGetExportSettingsCommand();
            BuildingModelSelection selection = communicator.SelectBuildingModel(siteId, buildingId, modelId, viewModel.UserId, viewModel.UserLabel);
            // A null selection is treated as an unknown server failure: it is logged and reported
            // through Diagnostics2, and nothing in Options has been changed yet.
            if (selection == null)
            {
                Diagnostics2.LogEntry entry = Diagnostics2.Instance().AddEntry("Couldn't export model to zip file, unknown error.", null, false, true);
                Diagnostics2.Instance().Report(entry, null);
                return;
            }

            string modelExternalId = selection.BuildingModelExternalId;
            // A blank ID is normalized to null, so "   " becomes null and the export falls back to
            // a fresh GUID while Options.BuildingModelExternalId is stored as null.
            if (modelExternalId != null && modelExternalId.Trim() == string.Empty)
                modelExternalId = null;
            string exportExternalId = modelExternalId ?? Guid.NewGuid().ToString();

            DrawingExportSettings drawingSettings = communicator.GetDrawingExportSettings(buildingId, modelId);
            // The geometry selection is applied before the confirmation prompt, so answering No
            // below still leaves this change in Options.
            if (drawingSettings.BuildingModel?.MainUpload?.GeometrySelection != null)
                Options.SetGeometrySelection(drawingSettings.BuildingModel.MainUpload.GeometrySelection);

            // Only when the server asks for it, a Yes/No box shows its message; No abandons the
            // export before any IDs are written to Options.
            if (selection.ShowMsgBox)
            {
                MessageBoxResult result = MessageBox.Show(selection.DisplayMessage, selection.Title, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No)
                    return;
            }

            Options.SiteId = siteId;
            // The site's proxy address is stored as resolved by SessionState, not as the raw value
            // taken from the site.
            Options.ProxyUrl = SessionState.ResolveProxyUrl(proxyUrl);
            Options.AdminSiteRightsId = adminSiteRightsId;
            Options.BuildingId = buildingId;
            Options.BaseId = baseId;
            Options.BuildingModelId = modelId;
            Options.BuildingModelExternalId = modelExternalId;
            Options.MainUploadExternalId = uploadExternalId;
            Options.ModelName = modelItem.ModelName;

            // A failure to select rights or fetch a token is logged but does not stop the export;
            // the access token simply keeps whatever value it already had.
            try
            {
                if (SessionState.Current != null)
                {
                    SessionState.Current.SelectSiteRights(adminSiteRightsId);
                    Options.AccessToken = SessionState.Current.GetAccessToken();
                }
            }
            catch (Exception ex)
            {
                Diagnostics2.Instance().AddEntry(StringTable.Get(258916561), ex, false, true);
            }

            // Upload planning runs only when an access token is present; without one the export
            // continues and UploadPlan keeps its previous value.
            if (!string.IsNullOrWhiteSpace(Options.AccessToken))
            {
                try
                {
                    BoxUploader uploader = new BoxUploader(Options.ExportFolder, default(PropertyDefinitionId), Options.AccessToken);
                    Options.UploadPlan = uploader.PlanUpload(adminSiteRightsId, modelId);
                }
                catch (Exception ex)
                {
                    // Each planning failure shows a message and aborts the export, so
                    // ExportRequested is not raised and ExportExternalId is left unchanged.
                    if (ex is BoxUploader.UploadFailedException)
                        MessageBox.Show(ex.Message);
                    else if (ex is BoxUploader.UploadConflictException)
                        MessageBox.Show("Couldn't export model to zip file, unable to find Integratedx64.dll.");
                    else
                        MessageBox.Show("Couldn't export model to zip file, unknown error.");
                    return;
                }
            }

            // Written last, just before raising the event: either the server's model external ID
            // or the GUID generated above.
            Options.ExportExternalId = exportExternalId;
            ExportRequested();
        }

        /// <summary>
        /// Clears and disables the site list on the calling thread before the background load
        /// starts, so the list cannot be used while it refills.
        /// </summary>
        public void BeginLoadSites()
        {
            GetViewModel().Sites = new List<object>();
            GetViewModel().SitesEnabled = false;

            System.Threading.ThreadPool.QueueUserWorkItem(GetViewModel().LoadSites, this.Dispatcher);
        }

        /// <summary>
        /// Simple method to forward the event
        /// </summary>
        protected void OnMessageRaised(object sender, ExportMessageEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null dereference.
            EventHandler<ExportMessageEventArgs> handler = this.MessageRaised;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The event handler passed onto the view model used to propagate its changes
        /// to the listeners of this control.
        /// </summary>
        private void HandleSomethingFinished(object sender, EventArgs e)
        {
            if (ContentChanged != null)
                ContentChanged(sender, e);
        }

        /// <summary>
        /// Hands a fixed address to Process.Start so that the system's default handler opens it.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.vendor.example/pages/viewpage.action?spaceKey=ST&title=Tekla+Structures");
        }

        /// <summary>
        /// A new site invalidates everything below it: buildings, models and the Next state are
        /// cleared and disabled before LoadBuildings runs on a pool thread.
        /// </summary>
        private void SiteInformationBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetViewModel().Buildings = new List<object>();
            GetViewModel().BuildingsEnabled = false;
            GetViewModel().BuildingModels = new List<object>();
            GetViewModel().BuildingModelsEnabled = false;
            GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildings);
        }

        /// <summary>
        /// A new building clears only the model list, marks the model as not ready and disables
        /// Next, then LoadBuildingModels refills the list on a pool thread.
        /// </summary>
        private void BuildingInformationBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetViewModel().BuildingModels = new List<object>();
            GetViewModel().BuildingModelsEnabled = false;
            Options.IsModelReady = false;
            GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildingModels);
        }

        private void ModelInformationBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection events with no added item are ignored, so clearing the model list does
            // not trigger a settings request.
            bool isSelected = e.AddedItems.Count > 0;
            if (isSelected)
                ThreadPool.QueueUserWorkItem(GetViewModel().RefreshExportSettings);
        }

        #region ViewModel class

        /// <summary>
        /// Class which handles the logic for the UI code.
        /// </summary>
        public sealed class ExportViewModel : AsyncLoaderBase, IPropertyNotifier
        {
            private List<object> _sites = new List<object>();
            private List<object> _buildings = new List<object>();
            private List<object> _buildingModels = new List<object>();
            /// <summary>
            /// The three selection fields hold either real view items or the MessageItem or
            /// NoticeItem entries used as prompts and status lines.
            /// </summary>
            private object _selectedSite;
            private object _selectedBuilding;
            private object _selectedModelItem;

            private bool sitesEnabled;
            private bool buildingsEnabled;
            private bool buildingModelsEnabled;

            private bool nextEnabled = false;
            private string message;

            private string accountRestrictions;

            private ExportSettings _exportSettings;

            private EventHandler _changed;

            private ExportOptions _options;

            /// <summary>
            /// Set by LoadSites from Options and reused by every later settings call and by the
            /// upload ownership check in ExportSelected.
            /// </summary>
            public string UserId;

            public string UserLabel;

            /// <summary>
            /// Captures the synchronization context that is current when the view model is built.
            /// PublishUI builds it on the UI thread, so RaiseChanged is posted back there even when
            /// NextEnabled changes on a pool thread.
            /// </summary>
            private readonly AsyncOperation _asyncOperation = AsyncOperationManager.CreateOperation(null);

            public void AddChangeListener(EventHandler handler) { _changed += handler; }

            public void RemoveChangeListener(EventHandler handler) { _changed -= handler; }

            public ExportOptions Options { get { return _options; } set { _options = value; } }

            public List<object> Sites { get { return _sites; } set { if (this._sites != value) { this._sites = value; this.OnPropertyChanged(); } } }

            public string AccountRestrictions { get { return accountRestrictions; } set { if (accountRestrictions != value) { accountRestrictions = value; this.OnPropertyChanged(); } } }
            public List<object> Buildings { get { return _buildings; } set { if (this._buildings != value) { this._buildings = value; this.OnPropertyChanged(); } } }
            public List<object> BuildingModels { get { return _buildingModels; } set { if (this._buildingModels != value) { this._buildingModels = value; this.OnPropertyChanged(); } } }

            public bool SitesEnabled { get { return sitesEnabled; } set { if (sitesEnabled != value) { sitesEnabled = value; OnPropertyChanged(); } } }
            public bool BuildingsEnabled { get { return buildingsEnabled; } set { if (buildingsEnabled != value) { buildingsEnabled = value; OnPropertyChanged(); } } }
            public bool BuildingModelsEnabled { get { return buildingModelsEnabled; } set { if (buildingModelsEnabled != value) { buildingModelsEnabled = value; OnPropertyChanged(); } } }

            public ExportSettings ExportSettings { get { return this._exportSettings; } set { if (this._exportSettings != value) { this._exportSettings = value; this.OnPropertyChanged(); } } }

            /// <summary>
            /// Besides the property notification, a change here posts RaiseChanged through the
            /// captured operation, which is how PublishUI learns that Next became usable or
            /// unusable.
            /// </summary>
            public bool NextEnabled { get { return nextEnabled; } set { if (nextEnabled != value) { nextEnabled = value; OnPropertyChanged(); OnPropertyChanged(nameof(NextEnabled)); _asyncOperation.Post(RaiseChanged, null); } } }

            public Object SelectedSite { get { return _selectedSite; } set { if (_selectedSite != value) { _selectedSite = value; OnPropertyChanged(); } } }
            public Object SelectedBuilding { get { return _selectedBuilding; } set { if (_selectedBuilding != value) { _selectedBuilding = value; OnPropertyChanged(); } } }
            /// <summary>
            /// A new model selection also raises a notification for NextEnabled, so bindings
            /// re-read it even before RefreshExportSettings recomputes it.
            /// </summary>
            public Object SelectedModelItem { get { return _selectedModelItem; } set { if (_selectedModelItem != value) { _selectedModelItem = value; OnPropertyChanged(); OnPropertyChanged(nameof(NextEnabled)); } } }

            public string Message { get { return message; } set { if (message != value) { message = value; OnPropertyChanged(); } } }

            /// <summary>
            /// One row of the model list: the Model from the server, or null for the placeholder
            /// row, plus the display file name built by UpdateFileName.
            /// </summary>
            public sealed class BuildingModelItem
            {
                public string FileName { get; set; }
                public bool HasSurroundings;
                public string ModelName;
                public ViewBuildingModel Model;
            }

            /// <summary>
            /// Fetches the account-wide saved settings and the site list, then publishes the
            /// selection, the list and any restriction message. SitesEnabled is set true at the end
            /// even when loading failed, so the list always becomes usable again.
            /// </summary>
            internal override void LoadSites(object o)
            {
                ExportSettings exportSettings = null;
                this.UserId = Options.AccountExternalId;
                this.UserLabel = Formatter.Format(Options.AccountProxyUrl);

                ExportClient communicator = Options.CreateGetExportSettingsCommand();
                try
                {
                    exportSettings = null;
                    // A failed settings request is swallowed, leaving exportSettings null, so
                    // there is simply no saved selection and no restriction message.
                    try
                    {
                        exportSettings = communicator.ExecuteExportSettingsCommand(0, UserId, UserLabel, 0);
                    }
                    catch (Exception)
                    {
                    }
                    this.ExportSettings = exportSettings;

                    List<object> objectList = new List<object>();
                    List<object> list;
                    try
                    {
                        list = communicator.GetSites().Cast<object>().ToList<object>();
                        // With two or more sites a prompt entry goes first, so entry zero is the
                        // prompt. With exactly one site that site is entry zero and becomes the
                        // default. With none, a status entry is the only item. For example, three
                        // sites give [prompt, s1, s2, s3].
                        if (list.Count > 1)
                            objectList.Add(new MessageItem<string>("-- Select site or project --"));
                        else if (list.Count == 0)
                            objectList.Add(new MessageItem<string>("No sites available"));
                        objectList.AddRange((IEnumerable<object>)list);
                    }
                    catch (Exception)
                    {
                        // If fetching the sites throws, the list holds just this status entry, so
                        // the objectList[0] read below always finds an item.
                        objectList.Add(new MessageItem<string>("Not Connected"));
                    }
                    object obj = objectList[0];
                    // A saved site ID of 0 means no saved choice; otherwise the matching site
                    // replaces the default entry, and an ID that matches no site keeps the
                    // default.
                    if (exportSettings != null && exportSettings.SelectedSiteID != 0)
                    {
                        foreach (object o2 in objectList)
                        {
                            if (o2 is ViewSite)
                            {
                                ViewSite viewSite = o2 as ViewSite;
                                if (viewSite.ID == exportSettings.SelectedSiteID)
                                {
                                    obj = (object)viewSite;
                                    break;
                                }
                            }
                        }
                    }
                    foreach (object o2 in objectList)
                    {
                        ViewSite viewSite = o2 as ViewSite;
                        if (viewSite != null)
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            foreach (ViewSiteApplicationTypeEnum application in ((IEnumerable<ViewSiteApplicationTypeEnum>)viewSite.Applications).Distinct<ViewSiteApplicationTypeEnum>())
                            {
                                if (stringBuilder.Length > 0)
                                    stringBuilder.Append(",");
                                // Prefixes each site name with its distinct application codes.
                                // Applications ProjectApp, ModelMgt and ProjectApp turn "North"
                                // into "PLN,ASB: North"; names of other enum values are used
                                // unchanged.
                                string str = application.ToString().Replace("ProjectApp", "PLN").Replace("SiteManagementApp", "SML").Replace("ModelMgt", "ASB");
                                stringBuilder.Append(str);
                            }
                            if (stringBuilder.Length > 0)
                                viewSite.Name = stringBuilder.ToString() + ": " + viewSite.Name;
                        }
                    }
                    // The selection is assigned before the list that contains it is published.
                    this.SelectedSite = obj;
                    this.Sites = objectList;
                    if (exportSettings != null)
                        this.AccountRestrictions = exportSettings.ModelConflictMessage;
                }
                catch (Exception ex)
                {
                    ErrorReporter.Report(ex, communicator);
                }
                this.SitesEnabled = true;
            }

            /// <summary>
            /// Returns at once when the selected site is a prompt or status entry, so
            /// BuildingsEnabled stays false after the reset done by the site handler.
            /// </summary>
            internal void LoadBuildings(object state)
            {
                if (!(this.SelectedSite is ViewSite))
                    return;
                ViewSite selectedSite = (ViewSite)this.SelectedSite;

                var communicator = Options.CreateGetExportSettingsCommand();
                ExportSettings exportSettings = null;
                try
                {
                    // Refreshes the saved settings for the chosen site. A failure sets
                    // ExportSettings to null, discarding the settings fetched for the previous
                    // level.
                    exportSettings = communicator.ExecuteExportSettingsCommand(selectedSite.ID, UserId, UserLabel, 0);
                }
                catch
                {
                }
                this.ExportSettings = exportSettings;
                if (this.ExportSettings != null)
                    this.AccountRestrictions = this.ExportSettings.ModelConflictMessage;
                ViewBuilding[] viewBuildings;
                try
                {
                    viewBuildings = communicator.GetBuildings(selectedSite.ID).ToArray();
                }
                catch
                {
                    viewBuildings = (ViewBuilding[])null;
                }
                List<object> objectList = new List<object>();
                if (viewBuildings == null)
                {
                    objectList.Add(new MessageItem<string>("Not Connected"));
                }
                else
                {
                    // Uses the same rule as the site list: a prompt entry for two or more
                    // buildings, the lone building first when there is one, and a status entry
                    // when there are none.
                    if (viewBuildings.Length > 1)
                        objectList.Add(new MessageItem<string>("-- Select building or area --"));
                    else if (viewBuildings.Length == 0)
                        objectList.Add(new MessageItem<string>("No buildings available"));
                    objectList.AddRange((IEnumerable<object>)viewBuildings);
                }
                object obj = objectList[0];
                // Prefers the building saved on the server; 0 or an ID that matches nothing keeps
                // entry zero.
                if (exportSettings != null && exportSettings.SelectedBuildingID != 0)
                {
                    foreach (object o in objectList)
                    {
                        if (o is ViewBuilding)
                        {
                            ViewBuilding viewBuilding = o as ViewBuilding;
                            if (viewBuilding.BuildingID == exportSettings.SelectedBuildingID)
                            {
                                obj = (object)viewBuilding;
                                break;
                            }
                        }
                    }
                }
                this.SelectedBuilding = obj;
                this.Buildings = objectList;
                this.BuildingsEnabled = true;
            }

            /// <summary>
            /// Next is enabled exactly when the selection is a BuildingModelItem, including the
            /// placeholder row whose Model is null. Settings are then requested with 0 for a
            /// missing site or model.
            /// </summary>
            internal void RefreshExportSettings(object state)
            {
                var communicator = Options.CreateGetExportSettingsCommand();
                if (this.SelectedModelItem is BuildingModelItem)
                    this.NextEnabled = true;
                else
                    this.NextEnabled = false;

                ViewBuildingModel model = null;

                if (NextEnabled)
                    model = ((BuildingModelItem)this.SelectedModelItem).Model;

                ViewSite viewSite = this.SelectedSite as ViewSite;
                ExportSettings exportSettings = null;
                try
                {
                    exportSettings = communicator.ExecuteExportSettingsCommand(viewSite?.ID ?? 0, UserId, UserLabel,
                        model?.ID ?? 0);
                }
                catch
                {
                    // A failed request shows a fixed error text as the restriction message and
                    // leaves ExportSettings null.
                    this.AccountRestrictions = "Something went wrong trying to contact server";
                }
                this.ExportSettings = exportSettings;
                if (exportSettings != null)
                {
                    this.AccountRestrictions = exportSettings.ModelConflictMessage;
                }
            }

            /// <summary>
            /// Loads the list of models for a selected building, and determines which model should be selected based on last selection in a previous settings.
            /// </summary>
            /// <param name="state"></param>
            internal void LoadBuildingModels(object state)
            {
                // Returns without loading when the building selection is a prompt or status entry,
                // leaving the model list disabled.
                bool notSelectingABuilding = !(this.SelectedBuilding is ViewBuilding);
                if (notSelectingABuilding)
                    return;
                ViewBuilding selectedBuilding = (ViewBuilding)this.SelectedBuilding;

                var communicator = Options.CreateGetExportSettingsCommand();
                List<ViewBuildingModel> viewBuildingModelList;
                try
                {
                    viewBuildingModelList = communicator.GetBuildingModels(selectedBuilding.BuildingID);
                }
                catch
                {
                    viewBuildingModelList = (List<ViewBuildingModel>)null;
                }

                try
                {
                    // Level limits come from a separate building request; if it fails, Options
                    // keeps its previous limits.
                    Options.SetLevelsAllowed(communicator.GetBuilding(selectedBuilding.BuildingID, null).LevelsAllowed);
                }
                catch
                {
                }

                List<object> objectList1 = new List<object>();
                object newly_selected_item = null;
                if (viewBuildingModelList == null)
                {
                    objectList1.Add(new NoticeItem<string>("Not Connected"));
                }
                else
                {
                    List<BuildingModelItem> modelObjectList = new List<BuildingModelItem>();

                    foreach (ViewBuildingModel model in viewBuildingModelList)
                    {
                        BuildingModelItem mComplex = new BuildingModelItem();
                        mComplex.Model = model;
                        mComplex.FileName = model.MainUpload != null ? model.MainUpload.FileName : null;
                        mComplex.ModelName = model.Name;
                        mComplex.HasSurroundings = model.Surroundings;

                        // A model with no uploaded file gets a fixed label, and the first such
                        // model becomes the preferred default selection.
                        if (string.IsNullOrEmpty(mComplex.FileName))
                        {
                            mComplex.FileName = "Nothing uploaded (Space)";
                            if (newly_selected_item == null)
                                newly_selected_item = mComplex;
                        }

                        // Called with false, so this only appends the model-name suffix to the
                        // file label and never strips an existing one.
                        UpdateFileName(mComplex, false);

                        modelObjectList.Add(mComplex);
                    }
                    if (modelObjectList.Count > 0)
                        objectList1.Add(new NoticeItem<string>("-- Select architectural model and level --"));

                    // The extra placeholder row is added only when no model's file label equals
                    // UserLabel. All returns true on an empty list, so a building with no models
                    // gets just the placeholder row, which then becomes entry zero.
                    bool noneIsSelectedFile = modelObjectList.All(IsntSelectedFile);

                    if (noneIsSelectedFile)
                    {
                        BuildingModelItem srItem = new BuildingModelItem();
                        srItem.FileName = StringTable.Get(258893708);
                        srItem.ModelName = null;
                        srItem.HasSurroundings = false;
                        srItem.Model = null;

                        objectList1.Add(srItem);
                    }

                    objectList1.AddRange((IEnumerable<object>)modelObjectList);
                }

                // Without an unuploaded model, entry zero is the default: the prompt, the
                // placeholder row or the status entry, depending on the cases above.
                if (newly_selected_item == null)
                    newly_selected_item = objectList1[0];
                // The saved model ID in the current ExportSettings, loaded at the site or building
                // level, overrides the default when it matches a row's Model.
                if (this.ExportSettings != null && this.ExportSettings.SelectedModelID != 0)
                {
                    foreach (object o in objectList1)
                    {
                        ViewBuildingModel model = (o as BuildingModelItem)?.Model;
                        if (model != null && model.ID == ExportSettings.SelectedModelID)
                        {
                            newly_selected_item = o;
                            break;
                        }
                    }
                }
                this.SelectedModelItem = (object)newly_selected_item;
                this.BuildingModels = objectList1;
                this.BuildingModelsEnabled = true;

                // Runs synchronously on this pool thread once the list is published, so Next and
                // the settings reflect the row selected here.
                RefreshExportSettings(null);
            }

            /// <summary>
            /// Builds the display label as file name plus "_Other" plus model name. With
            /// addSurrounding true, any existing suffix from the first "_Other" onward is removed
            /// first, so "a.ifc_OtherTower" with ModelName "Tower" stays "a.ifc_OtherTower". A null
            /// ModelName passes both checks and yields "a.ifc_Other".
            /// </summary>
            internal static void UpdateFileName(BuildingModelItem mComplex, bool addSurrounding)
            {
                string SurroundingString = "_Other";

                //Reset filename
                if (mComplex.FileName.Contains(SurroundingString) && addSurrounding)
                    mComplex.FileName = mComplex.FileName.Substring(0, mComplex.FileName.IndexOf(SurroundingString));

                if (mComplex.ModelName != "-- Not in use --" && mComplex.ModelName != string.Empty)
                    mComplex.FileName = mComplex.FileName + SurroundingString + mComplex.ModelName;
            }

            /// <summary>
            /// Invoked through the captured AsyncOperation, and calls the listeners with a null
            /// sender and null arguments.
            /// </summary>
            private void RaiseChanged(object state)
            {
                EventHandler handler = _changed;
                if (handler != null)
                    handler(null, null);
            }

            /// <summary>
            /// Compares the row's display label with the account label that LoadSites formatted
            /// from the proxy URL.
            /// </summary>
            private bool IsntSelectedFile(BuildingModelItem x)
            {
                return x.FileName != this.UserLabel;
            }
        }
        #endregion

        /// <summary>
        /// The event data passed to the message event
        /// </summary>
        public sealed class ExportMessageEventArgs : EventArgs
        {
            public String Message { get; set; }
        }
    }
}

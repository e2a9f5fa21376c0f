/*
 * Drives a WPF wizard step where the user picks a site, then a building, then a building model,
 * and then starts an export. ExportPage holds an ExportViewModel as its DataContext. Each
 * selection handler clears the lists below it and queues the next load on the thread pool. There
 * the view model calls the request object from Options.CreateRequest and fills each list, adding a
 * leading message entry when there is not exactly one result. ProjectName and ProjectCode, set by
 * LoadSitesAsync, are shared by all later loads and by RunExport, so Options must be assigned and
 * LoadSites called first. RunExport reads the three selections, checks them against the server,
 * copies the chosen values into Options and raises ExportRequested.
 */
namespace App.ExportWizard {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Wizard page for choosing the site, building and building model to export to.
    /// </summary>
    public sealed class ExportPage : System.Windows.Controls.UserControl, IExportView, IViewModel, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Backing delegate for ExportRequested. Only the lock-free accessors below write it, and
        /// RunExport invokes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private RefreshHandler exportRequested;
        
        /// <summary>
        /// Backing delegate for Refreshed. The constructor feeds it from the view model's changed
        /// callback.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler refreshed;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool busy;

        /// <summary>
        /// Raised by OnMessage, which passes this page as sender in place of the sender it
        /// received.
        /// </summary>
        public System.EventHandler<MessageEventArgs> message;

        /// <summary>
        /// Set once the XAML content has been loaded, so InitializeComponent performs the load only
        /// once.
        /// </summary>
        private bool contentLoaded;

        /// <summary>
        ///  Initializes a new instance of the <see cref="ExportPage" /> class.
        /// </summary>
        public ExportPage() {
            InitializeComponent();
            // In the designer no view model is created, so DataContext stays unset and
            // GetViewModel returns null there; the Options setter guards for that case.
            var designerProp = DesignerProperties.GetIsInDesignMode(this);
            if (!designerProp) {
                var d = new ExportViewModel();
                DataContext = d;
                // Forwards the view model's changed callback to Refreshed. The view model posts
                // that callback through an AsyncOperation, which targets the synchronization
                // context that was current when the view model was constructed here.
                GetViewModel().AddChangedHandler(delegate (object x, EventArgs y) {
                    if (refreshed != null) refreshed.Invoke(x, y);
                });
            }
        }

        /// <summary>
        ///  Occurs when the export is confirmed.
        /// </summary>
        public event RefreshHandler ExportRequested {
            #pragma warning disable 420
            add {
                // Lock-free subscribe: read the current delegate, build the combined one, and
                // store it only if the field still holds what was read. If another thread changed
                // the field meanwhile, CompareExchange returns the newer value and the loop
                // retries with it.
                var d = exportRequested;
                RefreshHandler x;
                do {
                    x = d;
                    var t = (RefreshHandler)Delegate.Combine(x, value);
                    d = Interlocked.CompareExchange(ref exportRequested, t, x);
                }
                while (d != x);
            }

            remove {
                // Same retry loop as add, using Delegate.Remove; removing a handler that is not
                // subscribed leaves the delegate unchanged.
                var d = exportRequested;
                RefreshHandler x;
                do {
                    x = d;
                    var t = (RefreshHandler)Delegate.Remove(x, value);
                    d = Interlocked.CompareExchange(ref exportRequested, t, x);
                }
                while (d != x);
            }
            #pragma warning restore 420
        }

        /// <summary>
        ///  Occurs when the page state changes.
        /// </summary>
        public event System.EventHandler Refreshed {
            #pragma warning disable 420
            add {
                // Same compare-and-swap subscribe loop as ExportRequested, so handlers can be
                // added from any thread.
                var d = refreshed;
                System.EventHandler x;
                do {
                    x = d;
                    var t = (System.EventHandler)Delegate.Combine(x, value);
                    d = Interlocked.CompareExchange(ref refreshed, t, x);
                }
                while (d != x);
            }

            remove {
                var d = refreshed;
                System.EventHandler x;
                do {
                    x = d;
                    var t = (System.EventHandler)Delegate.Remove(x, value);
                    d = Interlocked.CompareExchange(ref refreshed, t, x);
                }
                while (d != x);
            }
            #pragma warning restore 420
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public DrawingExportModel Options {
            get {
                // Options lives on the view model. LoadSitesAsync and every later load read it, so
                // it must be assigned before LoadSites is called.
                return GetViewModel().Options;
            }

            set {
                // Skipped when there is no view model, as in the designer.
                if (GetViewModel() != null) GetViewModel().Options = value;
            }
        }

        /// <summary>
        /// Nothing is done on entry; loading starts when LoadSites is called.
        /// </summary>
        public void OnEnter() {
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title {
            get {
                return StringTable.GetString(522404197);
            }
        }

        /// <summary>
        /// Gets the <see cref="FrameworkElement.DataContext"/> as <see cref="ExportViewModel"/>.
        /// </summary>
        public ExportViewModel GetViewModel() {
            // A DataContext of any other type throws InvalidCastException here, while a null
            // DataContext gives null.
            return ((ExportViewModel)(this.DataContext));
        }

        /// <summary>
        /// Sets the <see cref="FrameworkElement.DataContext"/> to the specified value.
        /// </summary>
        /// <param name="x">The value to set.</param>
        public void SetViewModel(ExportViewModel x) {
            this.DataContext = x;
        }

        /// <summary>
        /// Gets or sets a value indicating whether next button is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if [next button enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool NextEnabled {
            get {
                // Mirrors the view model flag, which UpdateExportSettings sets true only while a
                // BuildingModelItem is selected.
                return GetViewModel().NextEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the page is busy.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public bool IsBusy() {
            ExportPage x = this;
            return x.busy;
        }

        public void OnLeave() {
        }

        /// <summary>
        /// Validates the page.
        /// </summary>
        public void RunExport() {
            // Nothing happens without a subscriber. The casts below expect a real site, building
            // and model entry to be selected. Next is enabled only once a BuildingModelItem is
            // selected; models load only under a ViewBuilding, and buildings load only under a
            // ViewSite.
            if (exportRequested != null) {
                var siteID = ((PluginCore.RPC.ViewSite)GetViewModel().SelectedSite).ID;
                var url = ((PluginCore.RPC.ViewSite)GetViewModel().SelectedSite).ProxyUrl;
                var siteAccID = ((PluginCore.RPC.ViewSite)GetViewModel().SelectedSite).AdminSiteRightsID;
                var bID = ((PluginCore.RPC.ViewBuilding)GetViewModel().SelectedBuilding).BuildingID;
                var baseID = ((PluginCore.RPC.ViewBuilding)GetViewModel().SelectedBuilding).BaseID;
                var modItem = ((ExportViewModel.BuildingModelItem)(GetViewModel().SelectedModelItem));
                // The added new-model entry has no BuildingModel, so it yields model ID 0 and a
                // null external ID.
                var modID = modItem.BuildingModel?.ID ?? 0;
                var devExtID = modItem.BuildingModel?.MainUpload?.ExternalID;
                // An existing model whose main upload carries an external ID other than the
                // current ProjectName is refused with a message, and the export stops. A null
                // external ID skips this check.
                if (devExtID != null && devExtID != GetViewModel().ProjectName) {
                    MessageBox.Show(StringTable.GetString(522404220));
                    return;
                }
                // A fresh request object built from Options; the ijk result decides whether the
                // export goes on.
                var qX = GetViewModel().Options.CreateRequest();
                var mss = qX.ijk(siteID, bID, modID, GetViewModel().ProjectName, GetViewModel().ProjectCode);
                // A null result shows an error dialog through DialogService and stops before
                // Options is changed.
                if (mss == null) {
                    var mms = DialogService.ccd().cch(StringTable.GetString(522404054), null, false, false);
                    DialogService.ccd().ccm(mms, null);
                    return;
                }

                var extID = mss.BuildingModelExternalId;
                // A blank or whitespace external ID is treated as none. For example, "  " becomes
                // null, so newExternalGUID gets a fresh Guid.NewGuid() string.
                if (extID is string ex && ex.Trim() == string.Empty) extID = null;
                var newExternalGUID = extID ?? Guid.NewGuid().ToString();
                // Any stored geometry selection for this building and model is loaded into Options
                // before the selection values are copied in.
                var es = qX.ija(bID, modID);
                if (es.BuildingModel?.MainUpload?.GeometrySelection != null) Options.LoadFromXml(es.BuildingModel.MainUpload.GeometrySelection); // Update Settings
                // When the server asks for it, the user confirms with Yes/No. No stops the export
                // after the XML settings were loaded but before any IDs are copied.
                if (mss.ShowMsgBox) {
                    var boxResult = MessageBox.Show(mss.DisplayMessage, mss.Title, MessageBoxButton.YesNo);
                    if (boxResult == MessageBoxResult.No) return;
                }

                // Assign Data to Options for transfer
                Options.TotalCount = siteID;
                // Each assignment places one selection value into an Options property for the
                // ExportRequested handlers to read back. ProjectPath receives extID, which may be
                // null, while the GUID goes to XmlContent further down.
                Options.ParentId = url;
                Options.PageCount = siteAccID;
                Options.DrawingIdCounter = bID;
                Options.ViewIdCounter = baseID;
                Options.ItemIdCounter = modID;
                Options.ProjectPath = extID;
                Options.ProjectOwner = devExtID;
                Options.DrawingTitle = modItem.Name;
                // CAD settings are fetched through an UploadClient for the site rights ID and
                // model ID only when a ProjectGuid is set; otherwise CadSettings is not assigned
                // here.
                if (!string.IsNullOrWhiteSpace(Options.ProjectGuid)) {
                    try {
                        var dOwner = new UploadClient(Options.ProjectId, 0, Options.ProjectGuid);
                        Options.CadSettings = dOwner.jkf(siteAccID, modID);
                    } catch (Exception x) {
                        // Every failure here returns before XmlContent is set and before
                        // ExportRequested fires. An UploadFailedException first shows its own
                        // text; aborted uploads get their own message, and anything else gets a
                        // general one.
                        if (x is UploadClient.UploadFailedException) {
                            MessageBox.Show(x.Message);
                        }

                        if (x is UploadClient.UploadAbortedException) {
                            MessageBox.Show(StringTable.GetString(522404806));
                        } else {
                            MessageBox.Show(StringTable.GetString(522404054));
                        }

                        return;
                    }
                }

                // Set last, after all checks have passed: either the server's external ID or the
                // newly generated GUID.
                Options.XmlContent = newExternalGUID;

                // Handlers run synchronously on this thread and read the values placed in Options
                // above.
                exportRequested.Invoke();
            }
        }

        /// <summary>
        /// Starts loading the sites in the background.
        /// </summary>
        public void LoadSites() {
            // Empties and disables the site list before the background load, so no stale site can
            // be picked. LoadSitesAsync re-enables it when done, even after an error. The
            // Dispatcher is passed as the work item state.
            GetViewModel().Sites = new List<object>();
            GetViewModel().SitesEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadSitesAsync, Dispatcher);
        }

        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe on another thread between the
        /// check and the call cannot leave it null.
        /// </summary>
        protected void OnMessage(object x, MessageEventArgs y) {
            var z = message;
            if (z == null) return;
            z(this, y);
        }

        /// <summary>
        /// Site selection changed.
        /// </summary>
        /// <param name="x">The sender.</param>
        /// <param name="y">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void SiteSelectionChanged(object x, SelectionChangedEventArgs y) {
            // A new site invalidates everything below it. Buildings, models and the Next button
            // are cleared and disabled before LoadBuildings runs on the thread pool.
            GetViewModel().Buildings = new List<object>();
            GetViewModel().BuildingsEnabled = false;
            GetViewModel().BuildingModels = new List<object>();
            GetViewModel().BuildingModelsEnabled = false;
            GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildings);
        }

        /// <summary>
        /// Building model selection changed.
        /// </summary>
        /// <param name="x">The sender.</param>
        /// <param name="y">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void BuildingModelSelectionChanged(object x, SelectionChangedEventArgs y) {
            // When the event carries no added item, for example when the selection is cleared, no
            // settings are fetched.
            if (y.AddedItems.Count > 0) ThreadPool.QueueUserWorkItem(GetViewModel().UpdateExportSettings);
        }

        /// <summary>
        ///  InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (contentLoaded) return;
            contentLoaded = true;
            var s = new System.Uri(StringTable.GetString(522404678), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, s);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type x, string y) {
            // Binds a delegate of type x to the instance method named y on this page;
            // Delegate.CreateDelegate throws if no matching method exists.
            return System.Delegate.CreateDelegate(x, this, y);
        }

        /// <summary>
        /// Connects this instance.
        /// </summary>
        /// <param name="x">The connection id.</param>
        /// <param name="y">The target.</param>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int x, object y) {
            // Wires XAML elements by connection id. 1 opens a link target through Process.Start, 2
            // is the site box, 3 the building box and 4 the model box. Any other id only marks the
            // content as loaded.
            switch (x) {
                default:
                    this.contentLoaded = true;
                    break;
                case 1:
                    ((System.Windows.Documents.Hyperlink)(y)).Click += delegate (object sender, RoutedEventArgs e) {
                            Process.Start(StringTable.GetString(522404748));
                        };
                    break;
                case 2:
                    ((System.Windows.Controls.ComboBox)(y)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(SiteSelectionChanged);
                    break;
                case 3:
                    ((System.Windows.Controls.ComboBox)(y)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(delegate (object sender, SelectionChangedEventArgs e) {
                            // A new building clears and disables the model list and Next and
                            // resets IsGuidOverridden, then loads models on the thread pool.
                            GetViewModel().BuildingModels = new List<object>();
                            GetViewModel().BuildingModelsEnabled = false;
                            Options.IsGuidOverridden = false;
                            GetViewModel().NextEnabled = false;
                            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildingModels);
                        });
                    break;
                case 4:
                    ((System.Windows.Controls.ComboBox)(y)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(BuildingModelSelectionChanged);
                    break;
            }
        }
        
        /// <summary>
        /// Carries a single text for the page's message event.
        /// </summary>
        public sealed class MessageEventArgs : System.EventArgs {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private string message;

            public string Message {
                get {
                    MessageEventArgs x = this;
                    return x.message;
                }
                set {
                    this.message = value;
                }
            }
        }
        
        /// <summary>
        /// View model of the export page.
        /// </summary>
        public sealed class ExportViewModel : ViewModelBase, IViewModel {
            /// <summary>
            /// The site, building and model lists hold mixed entries: message or list items next to
            /// server objects. Code therefore checks an entry's type before using it.
            /// </summary>
            private System.Collections.Generic.List<object> sites;

            private System.Collections.Generic.List<object> buildings;

            private System.Collections.Generic.List<object> buildingModels;

            /// <summary>
            /// Selections are typed as object because a message entry can be selected too;
            /// LoadBuildings, LoadBuildingModels and RunExport test or cast them.
            /// </summary>
            private object selectedSite;

            private object selectedBuilding;

            private object selectedModelItem;

            private bool sitesEnabled;

            private bool buildingsEnabled;

            private bool buildingModelsEnabled;

            private bool nextEnabled;

            private string accountRestrictions;

            private string message;

            /// <summary>
            /// Created together with the view model, it captures the synchronization context
            /// current at that moment. NextEnabled posts the changed callback through it, so the
            /// callback runs there and not on the pool thread that set the flag.
            /// </summary>
            private System.ComponentModel.AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private System.EventHandler changed;

            /// <summary>
            /// The last settings returned by ijb for the current selection; its stored site,
            /// building and model IDs choose the default entry in each list.
            /// </summary>
            private PluginCore.RPC.ExportSettings exportSettings;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private DrawingExportModel options;

            public ExportViewModel() {
                sites = new System.Collections.Generic.List<object>();
                buildings = new System.Collections.Generic.List<object>();
                buildingModels = new System.Collections.Generic.List<object>();
            }

            /// <summary>
            /// Same compare-and-swap loop as the page's event accessors, so handlers can be added
            /// from any thread.
            /// </summary>
            public void AddChangedHandler(System.EventHandler x) {
                var d = changed;
                System.EventHandler y;
                do {
                    y = d;
                    var t = (System.EventHandler)Delegate.Combine(y, x);
                    #pragma warning disable 420
                    d = Interlocked.CompareExchange(ref changed, t, y);
                    #pragma warning restore 420
                }
                while (d != y);
            }

            public void RemoveChangedHandler(System.EventHandler x) {
                var d = changed;
                System.EventHandler y;
                do {
                    y = d;
                    var t = (System.EventHandler)Delegate.Remove(y, x);
                    #pragma warning disable 420
                    d = Interlocked.CompareExchange(ref changed, t, y);
                    #pragma warning restore 420
                }
                while (d != y);
            }

            public DrawingExportModel Options {
                get {
                    ExportViewModel x = this;
                    return x.options;
                }
                set {
                    this.options = value;
                }
            }

            /// <summary>
            /// Set in LoadSitesAsync from Options.SourcePath; read by the later loads, by
            /// DiffersFromProjectCode and by RunExport.
            /// </summary>
            public string ProjectName;

            /// <summary>
            /// Set in LoadSitesAsync from DrawingMetadataService.jdx applied to Options.TeklaModel;
            /// sent with every settings request.
            /// </summary>
            public string ProjectCode;

            /// <summary>
            /// Gets or sets the sites.
            /// </summary>
            /// <value>The sites.</value>
            public System.Collections.Generic.List<object> Sites {
                get {
                    ExportViewModel x = this;
                    return x.sites;
                }

                set {
                    // Compares references, so a new list instance always notifies even when its
                    // contents are equal; each load builds a fresh list and therefore always
                    // notifies.
                    if (sites == value) return;
                    sites = value;
                    RaisePropertyChanged(StringTable.GetString(522406932));
                }
            }

            /// <summary>
            /// Gets or sets the account restrictions.
            /// </summary>
            /// <value>The account restrictions.</value>
            public string AccountRestrictions {
                get {
                    ExportViewModel x = this;
                    return x.accountRestrictions;
                }

                set {
                    if (this.accountRestrictions == value) return;
                    this.accountRestrictions = value;
                    RaisePropertyChanged(StringTable.GetString(522406936));
                }
            }

            /// <summary>
            /// Gets or sets the buildings.
            /// </summary>
            /// <value>The buildings.</value>
            public System.Collections.Generic.List<object> Buildings {
                get {
                    ExportViewModel x = this;
                    return x.buildings;
                }

                set {
                    if (buildings == value) return;
                    buildings = value;
                    RaisePropertyChanged(StringTable.GetString(522407934));
                }
            }

            /// <summary>
            /// Gets or sets the building models.
            /// </summary>
            /// <value>The building models.</value>
            public System.Collections.Generic.List<object> BuildingModels {
                get {
                    ExportViewModel x = this;
                    return x.buildingModels;
                }

                set {
                    if (buildingModels == value) return;
                    buildingModels = value;
                    RaisePropertyChanged(StringTable.GetString(522407886));
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [sites enabled].
            /// </summary>
            /// <value><c>true</c> if [sites enabled]; otherwise, <c>false</c>.</value>
            public bool SitesEnabled {
                get {
                    ExportViewModel x = this;
                    return x.sitesEnabled;
                }

                set {
                    if (sitesEnabled == value) return;
                    sitesEnabled = value;
                    RaisePropertyChanged(StringTable.GetString(522407897));
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [buildings enabled].
            /// </summary>
            /// <value><c>true</c> if [buildings enabled]; otherwise, <c>false</c>.</value>
            public bool BuildingsEnabled {
                get {
                    ExportViewModel x = this;
                    return x.buildingsEnabled;
                }

                set {
                    if (buildingsEnabled == value) return;
                    buildingsEnabled = value;
                    RaisePropertyChanged(StringTable.GetString(522407862));
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [building models enabled].
            /// </summary>
            /// <value><c>true</c> if [building models enabled]; otherwise, <c>false</c>.</value>
            public bool BuildingModelsEnabled {
                get {
                    ExportViewModel x = this;
                    return x.buildingModelsEnabled;
                }

                set {
                    if (buildingModelsEnabled == value) return;
                    buildingModelsEnabled = value;
                    RaisePropertyChanged(StringTable.GetString(522407823));
                }
            }

            /// <summary>
            /// Gets or sets the export settings.
            /// </summary>
            /// <value>The export settings.</value>
            public PluginCore.RPC.ExportSettings ExportSettings {
                get {
                    ExportViewModel x = this;
                    return x.exportSettings;
                }

                set {
                    if (exportSettings == value) return;
                    exportSettings = value;
                    RaisePropertyChanged(StringTable.GetString(522407779));
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [next button enabled].
            /// </summary>
            /// <value><c>true</c> if [next button enabled]; otherwise, <c>false</c>.</value>
            public bool NextEnabled {
                get {
                    return nextEnabled;
                }

                set {
                    // Notifies only on a real change. It then raises two property notifications
                    // and posts the changed callback with null sender and arguments, which
                    // ExportPage turns into Refreshed.
                    if (nextEnabled == value) return;
                    nextEnabled = value;
                    RaisePropertyChanged(StringTable.GetString(522407806));
                    RaisePropertyChanged(StringTable.GetString(522407746));
                    asyncOperation.Post(delegate (object x) {
                            ExportViewModel y = this;
                            var d = y.changed;
                            if (d == null) return;
                            d(null, null);
                        }, null);
                }
            }

            /// <summary>
            /// Gets or sets the selected site.
            /// </summary>
            /// <value>The selected site.</value>
            public object SelectedSite {
                get {
                    ExportViewModel x = this;
                    return x.selectedSite;
                }

                set {
                    if (selectedSite == value) return;
                    selectedSite = value;
                    RaisePropertyChanged(StringTable.GetString(522407760));
                }
            }

            /// <summary>
            /// Gets or sets the selected building.
            /// </summary>
            /// <value>The selected building.</value>
            public object SelectedBuilding {
                get {
                    ExportViewModel x = this;
                    return x.selectedBuilding;
                }

                set {
                    if (selectedBuilding == value) return;
                    selectedBuilding = value;
                    RaisePropertyChanged(StringTable.GetString(522407725));
                }
            }

            /// <summary>
            /// Gets or sets the selected model item.
            /// </summary>
            /// <value>The selected model item.</value>
            public object SelectedModelItem {
                get {
                    ExportViewModel x = this;
                    return x.selectedModelItem;
                }

                set {
                    if (selectedModelItem == value) return;
                    selectedModelItem = value;
                    RaisePropertyChanged(StringTable.GetString(522407686));
                    RaisePropertyChanged(StringTable.GetString(522407710));
                }
            }

            /// <summary>
            /// Gets or sets the message.
            /// </summary>
            /// <value>The message.</value>
            public string Message {
                get {
                    ExportViewModel x = this;
                    return x.message;
                }

                set {
                    if (message == value) return;
                    message = value;
                    RaisePropertyChanged(StringTable.GetString(522407660));
                }
            }
            
            /// <inheritdoc />
            internal override void LoadSitesAsync(object x) {
                // Runs on a pool thread. ProjectName and ProjectCode are set first, because every
                // later load and RunExport depend on them.
                PluginCore.RPC.ExportSettings y = default(PluginCore.RPC.ExportSettings);
                ProjectName = Options.SourcePath;
                ProjectCode = DrawingMetadataService.jdx(Options.TeklaModel);
                var bK = Options.CreateRequest();
                try {
                    try {
                        // A failed settings call is swallowed and leaves y null, so no stored site
                        // is preselected and AccountRestrictions is left unchanged.
                        y = bK.ijb(0, ProjectName, ProjectCode, 0);
                    } catch (Exception) {
                    }

                    var val = this;
                    val.ExportSettings = y;
                    var dD = new System.Collections.Generic.List<object>();
                    System.Collections.Generic.List<PluginCore.RPC.ViewSite> dJ;
                    try {
                        dJ = bK.ijg();
                        // Multiple sites get a prompt entry first, none gets a notice entry, and
                        // exactly one gets no header; a failed call gives a single error entry. dD
                        // is therefore never empty, and dD[0] is always valid. For example, three
                        // sites give four entries with the prompt at index 0, while one site makes
                        // the site itself the default.
                        if (dJ.Count > 1) dD.Add(new MessageItem<string>(StringTable.GetString(522407678))); else if (dJ.Count == 0) dD.Add(new MessageItem<string>(StringTable.GetString(522407626)));
                        dD.AddRange(dJ);
                    } catch (Exception) {
                        dD.Add(new MessageItem<string>(StringTable.GetString(522407604)));
                    }

                    var dF = dD[0];
                    // A stored SelectedSiteID overrides the default when it matches a listed site;
                    // an ID of 0 means none is stored.
                    if (y != null && y.SelectedSiteID != 0) foreach (var dE in dD) {
                        if (!(dE is PluginCore.RPC.ViewSite)) continue;
                        var dU = dE as PluginCore.RPC.ViewSite;
                        if (dU.ID != y.SelectedSiteID) continue;
                        dF = dU; break;
                    }

                    foreach (var dG in dD) {
                        var dF2 = dG as PluginCore.RPC.ViewSite;
                        if (dF2 == null) continue;
                        var sb = new System.Text.StringBuilder();
                        // Each site's name is prefixed with its distinct applications. Each
                        // application text passes through three substring replacements, and they
                        // are joined by a separator. Sites without applications keep their name.
                        foreach (var dD2 in dF2.Applications.Distinct()) {
                            if (sb.Length > 0) sb.Append(StringTable.GetString(522414483));
                            var dC = dD2.ToString()
                                .Replace(StringTable.GetString(522407574), StringTable.GetString(522407576))
                                .Replace(StringTable.GetString(522407542), StringTable.GetString(522407544))
                                .Replace(StringTable.GetString(522407508), StringTable.GetString(522407457));
                            sb.Append(dC);
                        }

                        if (sb.Length > 0) dF2.Name = sb.ToString() + StringTable.GetString(522412645) + dF2.Name;
                    }

                    val.SelectedSite = dF;
                    val.Sites = dD;
                    if (y != null) val.AccountRestrictions = y.ModelConflictMessage;
                } catch (Exception ex) {
                    // Other failures go to ErrorHandler.fho with the request. SitesEnabled below
                    // is still set, so the list is not left disabled.
                    ErrorHandler.fho(ex, bK);
                }

                SitesEnabled = true;
            }

            internal void LoadBuildings(object x) {
                // Returns when a message entry is selected, so buildings, models and Next stay
                // cleared and disabled after SiteSelectionChanged.
                if (!(SelectedSite is PluginCore.RPC.ViewSite)) return;
                var y = ((PluginCore.RPC.ViewSite)SelectedSite);
                var bK = Options.CreateRequest();
                PluginCore.RPC.ExportSettings bF = null;
                // Settings are read again for the chosen site. A failure leaves ExportSettings
                // null, so no building is preselected and AccountRestrictions keeps its previous
                // text.
                try { bF = bK.ijb(y.ID, ProjectName, ProjectCode, 0); } catch { }

                ExportSettings = bF;
                if (ExportSettings != null) AccountRestrictions = ExportSettings.ModelConflictMessage;

                PluginCore.RPC.ViewBuilding[] bQ;
                // A failed building call becomes null and produces a single error entry.
                try { bQ = bK.ije(y.ID).ToArray(); } catch { bQ = null; }

                var dA = new System.Collections.Generic.List<object>();
                if (bQ == null) dA.Add(new MessageItem<string>(StringTable.GetString(522407604))); else {
                    // Same list shape as the sites: a prompt entry for several buildings, a notice
                    // for none, no header for exactly one. dA is never empty, so dA[0] is valid.
                    if (bQ.Length > 1) dA.Add(new MessageItem<string>(StringTable.GetString(522407482))); else if (bQ.Length == 0) dA.Add(new MessageItem<string>(StringTable.GetString(522407442)));
                    dA.AddRange(bQ);
                }

                var dE = dA[0];
                // A stored SelectedBuildingID that matches a listed building replaces the default;
                // 0 means none is stored.
                if (bF != null && bF.SelectedBuildingID != 0) foreach (var dD in dA) {
                    if (!(dD is PluginCore.RPC.ViewBuilding)) continue;
                    var dO = dD as PluginCore.RPC.ViewBuilding;
                    if (dO.BuildingID != bF.SelectedBuildingID) continue;
                    dE = dO; break;
                }

                SelectedBuilding = dE;
                Buildings = dA;
                BuildingsEnabled = true;
            }

            internal void UpdateExportSettings(object x) {
                // Next is enabled for any BuildingModelItem, including the new-model entry, and
                // disabled for headers and error entries. The model ID sent is 0 for those entries
                // and for the new-model entry.
                var bK = Options.CreateRequest();
                NextEnabled = SelectedModelItem is BuildingModelItem;
                PluginCore.RPC.ViewBuildingModel bH = NextEnabled ? ((BuildingModelItem)SelectedModelItem).BuildingModel : null;
                var y1 = SelectedSite as PluginCore.RPC.ViewSite;
                PluginCore.RPC.ExportSettings bI = null;
                try { bI = bK.ijb(y1?.ID ?? 0, ProjectName, ProjectCode, bH?.ID ?? 0); }
                catch { AccountRestrictions = StringTable.GetString(522404344); }
                ExportSettings = bI;
                if (bI != null) {
                    AccountRestrictions = bI.ModelConflictMessage;
                }
            }

            /// <summary>
            /// When y is true, FileName is cut at the first separator. Then the separator and Name
            /// are appended unless Name is empty or equals one fixed text. Example with y false:
            /// FileName "a" and Name "b" give "a", the separator, then "b".
            /// </summary>
            internal static void NormalizeFileName(BuildingModelItem x, bool y) {
                var bk = StringTable.GetString(522419219);
                if (x.FileName.Contains(bk) && y) x.FileName = x.FileName.Substring(0, x.FileName.IndexOf(bk));
                if (x.Name != StringTable.GetString(522404313) && x.Name != string.Empty) x.FileName += bk + x.Name;
            }

            internal void LoadBuildingModels(object x) {
                if (!(SelectedBuilding is PluginCore.RPC.ViewBuilding)) return;
                var z = ((PluginCore.RPC.ViewBuilding)SelectedBuilding);
                var bK = Options.CreateRequest();
                System.Collections.Generic.List<PluginCore.RPC.ViewBuildingModel> bP;
                // A failed model call yields null and produces a single error entry.
                try { bP = bK.iiy(z.BuildingID); } catch { bP = null; }

                // Published levels from ijf are passed to Options.SetPublished; any failure skips
                // that call and loading continues.
                try { Options.SetPublished(bK.ijf(z.BuildingID, null).LevelsAllowed); } catch { }
                var eD = new System.Collections.Generic.List<object>();
                object AF = null;
                if (bP == null) eD.Add(new ListItem<string>(StringTable.GetString(522407604))); else {
                    var cW = new System.Collections.Generic.List<BuildingModelItem>();
                    foreach (var cV in bP) {
                        var eB = new BuildingModelItem() { BuildingModel = cV, FileName = cV.MainUpload != null ? cV.MainUpload.FileName : null, Name = cV.Name, Surroundings = cV.Surroundings };
                        // Models without a main upload file name get a fixed file name text, and
                        // the first such model becomes the default selection.
                        if (string.IsNullOrEmpty(eB.FileName)) { eB.FileName = StringTable.GetString(522404264); if (AF == null) AF = eB; }
                        // Called with false, so nothing is cut; only the Name suffix is appended.
                        NormalizeFileName(eB, false);
                        cW.Add(eB);
                    }

                    // A header entry is added only when there is at least one model.
                    if (cW.Count > 0) eD.Add(new ListItem<string>(StringTable.GetString(522404229)));
                    // The new-model entry is added unless some model's normalized FileName equals
                    // ProjectCode. All returns true for an empty list, so a building with no
                    // models still gets this entry. Example: two models with other names give the
                    // header, the new entry, then both models.
                    if (cW.All(DiffersFromProjectCode)) eD.Add(new BuildingModelItem() { FileName = StringTable.GetString(522404246), Name = null, Surroundings = false, BuildingModel = null });
                    eD.AddRange(cW);
                }

                // With no file-less model, the first entry becomes the default: the header when
                // models exist, else the new-model entry or the error entry.
                if (AF == null) AF = eD[0];
                // A stored SelectedModelID matching a listed model overrides the default; message
                // entries and the new-model entry have no BuildingModel and are skipped.
                if (ExportSettings != null && ExportSettings.SelectedModelID != 0) foreach (var dc in eD) {
                    PluginCore.RPC.ViewBuildingModel cY = ((dc as BuildingModelItem)?.BuildingModel);
                    if (cY == null || cY.ID != ExportSettings.SelectedModelID) continue;
                    AF = dc; break;
                }

                // The selection is assigned before the list. UpdateExportSettings then runs
                // directly on this pool thread, so Next and the settings follow the default chosen
                // here.
                SelectedModelItem = AF;
                BuildingModels = eD;
                BuildingModelsEnabled = true;

                UpdateExportSettings(null);
            }

            /// <summary>
            /// Ordinal string comparison of the normalized FileName with ProjectCode;
            /// LoadBuildingModels uses it to decide whether to offer the new-model entry.
            /// </summary>
            private bool DiffersFromProjectCode(BuildingModelItem x) {
                var bN = x.FileName;
                return bN != ProjectCode;
            }

            /// <summary>
            /// One entry of the model list. BuildingModel is null for the new-model entry, which
            /// RunExport turns into model ID 0.
            /// </summary>
            public sealed class BuildingModelItem {
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                private string fileName;

                public string FileName {
                    get {
                        BuildingModelItem x = this;
                        return x.fileName;
                    }
                    set {
                        this.fileName = value;
                    }
                }

                /// <summary>
                /// Copied from the server model; false for the new-model entry.
                /// </summary>
                public bool Surroundings;

                public string Name;

                public PluginCore.RPC.ViewBuildingModel BuildingModel;
            }
        }
    }
}

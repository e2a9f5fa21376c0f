/*
 * Runs a wizard step in which the user picks a site, then a building, then a model from three
 * cascading combo boxes, and then writes that choice into the shared AppState. The page uses a
 * BuildingSelectionViewModel as its DataContext. Each combo change clears the lists below it and
 * queues a loader on the thread pool; the loader fetches data through the LevelMappingService
 * returned by Options.men() and sets properties that raise change notifications. Options must be
 * assigned before any loader runs, because every loader calls Options.men().
 * __neecff2408c1c02ec767de5cc checks the selection, copies its ids into Options and raises
 * dje_qM6VGEZUEBL6AXXFH6XPZLNHYZZ_ejd to move on.
 */
namespace ExportWizard;

using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

public sealed partial class
    BuildingSelectionPage : UserControl, IWizardPage, IWizardStep {
    /// <summary>
    /// Raised with no arguments as the last step of __neecff2408c1c02ec767de5cc, after every
    /// Options field for the selection has been written. If nothing subscribes, that method does
    /// nothing at all.
    /// </summary>
    public event LevelChangedHandler dje_qM6VGEZUEBL6AXXFH6XPZLNHYZZ_ejd;

    /// <summary>
    /// Relays the view model's next-enabled notifications to whoever hosts the page. The relay is
    /// wired once, in the constructor.
    /// </summary>
    public event EventHandler dje_qGDGQD27FZ782Q26ELMCEZA9X6X_ejd;

    private readonly bool stateFlag;

    /// <summary>
    /// A public delegate field rather than an event, so outside code can also assign or clear it
    /// directly. OnMessageRaised invokes it with the page as sender.
    /// </summary>
    public EventHandler<BuildingSelectionPage.MessageEventArgs> MessageRaised;

    public BuildingSelectionPage() {
        this.InitializeComponent();
        // In design mode no view model is created and no relay is wired, so DataContext stays
        // unset there.
        if (!DesignerProperties.GetIsInDesignMode(this)) {
            BuildingSelectionViewModel viewModel = new BuildingSelectionViewModel();
            this.DataContext = viewModel;
            // The handler copies the event into a local before the null check, so an unsubscribe
            // on another thread between the check and the call cannot lead to invoking null.
            // Sender and args are passed through unchanged; RaiseNextEnabledChanged sends null for
            // both.
            GetViewModel().AddNextEnabledChangedHandler(delegate (object sender, EventArgs args) {
                EventHandler eventHandler = this.dje_qGDGQD27FZ782Q26ELMCEZA9X6X_ejd;
                if (eventHandler != null) {
                    eventHandler(sender, args);
                }
            });
        }
    }

    /// <summary>
    /// Both accessors forward to the view model's Options. The setter is skipped when DataContext
    /// is null, as in design mode.
    /// </summary>
    public AppState Options {
        get {
            return GetViewModel().Options;
        }
        set {
            if (GetViewModel() != null) {
                GetViewModel().Options = value;
            }
        }
    }

    public void __nf9b560d66a00005ebab79be9() {
    }

    public string Title {
        get {
            return "Source selection";
        }
    }

    /// <summary>
    /// A direct cast: it returns null when DataContext is null and throws InvalidCastException when
    /// DataContext holds any other type.
    /// </summary>
    public BuildingSelectionViewModel GetViewModel() {
        return (BuildingSelectionViewModel)this.DataContext;
    }

    /// <summary>
    /// The next-enabled relay wired in the constructor stays attached to the first view model, so a
    /// model set here has its NextEnabled changes relayed only if a handler is added to it
    /// separately.
    /// </summary>
    public void SetViewModel(BuildingSelectionViewModel viewModel) {
        this.DataContext = viewModel;
    }

    public bool NextEnabled {
        get {
            return GetViewModel().NextEnabled;
        }
    }

    public bool __nd1e0ab159088c724f0baf382() {
        return this.stateFlag;
    }

    public void __ne68bacf2f715a275bbfc2aa2() {
    }

    /// <summary>
    /// Commits the current selection. The casts below require a ViewSite, a ViewBuilding and a
    /// ModelItem to be selected; if a message row is selected instead, an InvalidCastException is
    /// thrown.
    /// </summary>
    public void __neecff2408c1c02ec767de5cc() {
        if (this.dje_qM6VGEZUEBL6AXXFH6XPZLNHYZZ_ejd != null) {
            int siteId = ((ViewSite)this.GetViewModel().SelectedSite).ID;
            string proxyUrl = ((ViewSite)this.GetViewModel().SelectedSite).ProxyUrl;
            int adminSiteRightsID = ((ViewSite)this.GetViewModel().SelectedSite).AdminSiteRightsID;
            int buildingId = ((ViewBuilding)this.GetViewModel().SelectedBuilding).BuildingID;
            int baseId = ((ViewBuilding)this.GetViewModel().SelectedBuilding).BaseID;
            BuildingSelectionViewModel.ModelItem modelItem
                = (BuildingSelectionViewModel.ModelItem)this.GetViewModel().SelectedModelItem;
            // The "Create new" row has a null BuildingModel, so it yields modelId 0 and a null
            // externalID.
            int modelId = modelItem.BuildingModel?.ID ?? 0;
            string externalID = modelItem.BuildingModel?.MainUpload?.ExternalID;
            // A model whose main upload carries an external id different from the current source
            // identifier is refused. A null id means there is no upload, and the selection is
            // allowed.
            if (externalID != null && externalID != this.GetViewModel().SourceIdentifier) {
                MessageBox.Show(
                    "Selected model was exported using different source identifier: \nThis model was exported using original Calbedex solution. Please provide same source identifier or select different model.");
                return;
            }
            LevelMappingService service = this.GetViewModel().Options.men();
            BuildingModelSelection buildingModelSelection = service.azz(siteId,
                buildingId, modelId, this.GetViewModel().SourceIdentifier, this.GetViewModel().ModelKey);
            // When azz returns null, only a notification keyed as "sourceIdentifier|modelKey" is
            // posted. Options is left untouched and the step does not advance.
            if (buildingModelSelection == null) {
                var entry = NotificationHub.dpw().dqb($"{this.GetViewModel().SourceIdentifier}|{this.GetViewModel().ModelKey}",
                    null, false, true);
                NotificationHub.dpw().dqj(entry, null);
            } else {
                string buildingModelExternalId
                    = buildingModelSelection.BuildingModelExternalId;
                // A blank id such as "  " is treated as missing. It becomes null here, so the line
                // below falls back to a new GUID string.
                if (buildingModelExternalId != null
                    && buildingModelExternalId.Trim() == string.Empty) {
                    buildingModelExternalId = null;
                }
                string uniqueIdSelectionName = (buildingModelExternalId
                                                ?? Guid.NewGuid().ToString());
                DrawingExportSettings drawingExportSettings
                    = service.azp(buildingId, modelId);
                // The geometry selection is applied through mfa only when the whole chain of
                // objects is present.
                if (drawingExportSettings.BuildingModel != null
                    && drawingExportSettings.BuildingModel.MainUpload != null
                    && drawingExportSettings.BuildingModel.MainUpload
                           .GeometrySelection != null) {
                    Options.mfa(drawingExportSettings.BuildingModel
                                   .MainUpload.GeometrySelection);
                }
                // Answering No stops the commit before any id below is written. The mfa call above
                // has already been applied by then.
                if (buildingModelSelection.ShowMsgBox) {
                    MessageBoxResult messageBoxResult = MessageBox.Show(
                        buildingModelSelection.DisplayMessage,
                        buildingModelSelection.Title,
                        MessageBoxButton.YesNo);
                    if (messageBoxResult == MessageBoxResult.No) {
                        return;
                    }
                }

                // The selection ids are copied into Options in this order. The proxy URL first
                // passes through ViewChecks.cbg.
                Options.mdt = siteId;
                Options.mdz = ViewChecks.cbg(proxyUrl);
                Options.mdu = adminSiteRightsID;
                Options.mdv = buildingId;
                Options.mdw = baseId;
                Options.mdx = modelId;
                Options.mdg = buildingModelExternalId;
                Options.mdh = externalID;
                Options.mcs = modelItem.ModelName;
                // The sign-in step runs only when ViewChecks.cau is set: it is told the admin
                // rights id and its gwl() result is stored in mdf. A failure is reported as a
                // notification and the commit continues, with mdf keeping whatever value it had.
                try {
                    if (ViewChecks.cau != null) {
                        ViewChecks.cau.gwp(adminSiteRightsID);
                        Options.mdf = ViewChecks.cau.gwl();
                    }
                } catch (Exception ex) {
                    NotificationHub.dpw().dqb(
                        "Can't connect sign-in service\nSkipping connecting to TRIMBLE CONNECT",
                        ex, false, true);
                }
                // The upload lookup runs only when mdf holds a non-blank value. Any failure shows
                // a message box and returns without raising the level-changed event, even though
                // the ids above are already stored in Options.
                if (!string.IsNullOrWhiteSpace(Options.mdf)) {
                    try {
                        Options.mdi = new UploadService(
                            Options.mde, (EntityId)0L,
                            Options.mdf).eap(
                            adminSiteRightsID,
                            modelId);
                    } catch (Exception ex2) {
                        // An UploadException shows its own message. Unless it is also an
                        // UploadLimitException, it then gets the "sourceIdentifier|modelKey" box
                        // as well, because the second check is separate from the first.
                        if (ex2 is UploadService.UploadException) {
                            MessageBox.Show(ex2.Message);
                        }
                        if (ex2 is UploadService.UploadLimitException) {
                            MessageBox.Show(
                                "File service is not available, please contact Tekla Administrator");
                        } else {
                            MessageBox.Show($"{this.GetViewModel().SourceIdentifier}|{this.GetViewModel().ModelKey}");
                        }
                        return;
                    }
                }
                // mea is set just before the event is raised, so it holds either the stored
                // external id or a fresh GUID.
                Options.mea = uniqueIdSelectionName;
                this.dje_qM6VGEZUEBL6AXXFH6XPZLNHYZZ_ejd();
            }
        }
    }

    /// <summary>
    /// Empties the site list and disables the combo, then loads sites on a pool thread. The
    /// Dispatcher is passed as state, but the loader does not read it.
    /// </summary>
    public void __n9a1feff9b42ce89e9deaa0c0() {
        this.GetViewModel().Sites = new List<object>();
        this.GetViewModel().SitesEnabled = false;
        ThreadPool.QueueUserWorkItem(
            new WaitCallback(this.GetViewModel().__n9a1feff9b42ce89e9deaa0c0),
            base.Dispatcher);
    }

    /// <summary>
    /// The sender argument is ignored; subscribers always receive the page as sender.
    /// </summary>
    protected void
        OnMessageRaised(object sender, MessageEventArgs args) {
        EventHandler<MessageEventArgs> eventHandler = this.MessageRaised;
        if (eventHandler == null) {
            return;
        }
        eventHandler(this, args);
    }

    /// <summary>
    /// Opens the service status page with the system's default handler for the address.
    /// </summary>
    private void StatusLink_Click(object sender, RoutedEventArgs e) {
        Process.Start("https://status.connect.trimble.com");
    }

    /// <summary>
    /// Everything below the site level is cleared and Next is disabled before the reload, so stale
    /// buildings or models can't be committed while LoadBuildings runs.
    /// </summary>
    private void SitesComboBox_SelectionChanged(object sender,
        SelectionChangedEventArgs e) {
        GetViewModel().Buildings = new List<object>();
        GetViewModel().BuildingsEnabled = false;
        GetViewModel().BuildingModels = new List<object>();
        GetViewModel().BuildingModelsEnabled = false;
        GetViewModel().NextEnabled = false;
        ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildings);
    }

    /// <summary>
    /// Besides clearing the model list, this resets the mem flag in Options whenever the building
    /// changes.
    /// </summary>
    private void BuildingsComboBox_SelectionChanged(object sender,
        SelectionChangedEventArgs e) {
        this.GetViewModel().BuildingModels = new List<object>();
        this.GetViewModel().BuildingModelsEnabled = false;
        Options.mem = false;
        this.GetViewModel().NextEnabled = false;
        ThreadPool.QueueUserWorkItem(this.GetViewModel().LoadBuildingModels);
    }

    private void ModelsComboBox_SelectionChanged(object sender,
        SelectionChangedEventArgs e) {
        // A change that only removes the selection adds no items, so it does not trigger a
        // refresh.
        if (e.AddedItems.Count > 0) {
            ThreadPool.QueueUserWorkItem(
                this.GetViewModel().UpdateModelSelection);
        }
    }

    public sealed class
        MessageEventArgs : EventArgs {
        private string message;
        public string Message {
            get {
                return this.message;
            }
            set {
                this.message = value;
            }
        }
    }

    /// <summary>
    /// Holds the lists and selections behind the three combos. Each property raises a change
    /// notification through __nded27e413e61f5ab1c834246 only when its value actually changes; for
    /// the lists this is a reference comparison, so assigning a new List instance always notifies.
    /// </summary>
    public sealed class BuildingSelectionViewModel : ViewModelBase, IWizardStep {
        private List<object> sites = new List<object>();
        private List<object> buildings = new List<object>();
        private List<object> buildingModels = new List<object>();
        /// <summary>
        /// Captures the synchronization context that is current when the view model is constructed,
        /// which is the UI thread when the page creates it. NextEnabled posts through it, so
        /// handlers run there even when a pool-thread loader changes the value.
        /// </summary>
        private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(
            null);
        private object selectedSite;
        private object selectedBuilding;
        private object selectedModelItem;
        /// <summary>
        /// SourceIdentifier and ModelKey are filled by the site loader from Options and then read
        /// by every later loader and by the page. They are plain fields, so changing them raises no
        /// notification.
        /// </summary>
        public string SourceIdentifier;
        public string ModelKey;
        private bool sitesEnabled;
        private bool buildingsEnabled;
        private bool buildingModelsEnabled;
        private bool nextEnabled;
        private string accountRestrictions;
        private string message;
        private ExportSettings exportSettings;

        /// <summary>
        /// Adds the handler without a lock. The compare-exchange loop retries whenever another
        /// thread has changed the delegate between the read and the swap, so no concurrent add or
        /// remove is lost.
        /// </summary>
        public void AddNextEnabledChangedHandler(EventHandler eventHandler) {
            EventHandler eventHandler2 = this.nextEnabledChanged;
            EventHandler eventHandler3;
            do {
                eventHandler3 = eventHandler2;
                EventHandler value = (EventHandler)Delegate.Combine(
                    eventHandler3, eventHandler);
                eventHandler2 = Interlocked.CompareExchange(
                    ref this.nextEnabledChanged, value, eventHandler3);
            } while (eventHandler2 != eventHandler3);
        }

        /// <summary>
        /// The same retry loop as the add. Removing a handler that is not present leaves the
        /// delegate unchanged.
        /// </summary>
        public void RemoveNextEnabledChangedHandler(EventHandler eventHandler) {
            EventHandler eventHandler2 = this.nextEnabledChanged;
            EventHandler eventHandler3;
            do {
                eventHandler3 = eventHandler2;
                EventHandler value
                    = (EventHandler)Delegate.Remove(eventHandler3,
                eventHandler);
                eventHandler2 = Interlocked.CompareExchange(
                    ref this.nextEnabledChanged, value, eventHandler3);
            } while (eventHandler2 != eventHandler3);
        }

        private EventHandler nextEnabledChanged;
        private AppState
            options;
        public AppState
            Options {
            get {
                return this.options;
            }
            set {
                this.options = value;
            }
        }

        public List<object> Sites {
            get {
                return this.sites;
            }
            set {
                if (this.sites == value) {
                    return;
                }
                this.sites = value;
                __nded27e413e61f5ab1c834246("Sites");
            }
        }

        public string AccountRestrictions {
            get {
                return this.accountRestrictions;
            }
            set {
                if (this.accountRestrictions == value) {
                    return;
                }
                this.accountRestrictions = value;
                __nded27e413e61f5ab1c834246("AccountRestrictions");
            }
        }

        public List<object> Buildings {
            get {
                return this.buildings;
            }
            set {
                if (this.buildings == value) {
                    return;
                }
                this.buildings = value;
                __nded27e413e61f5ab1c834246("Buildings");
            }
        }

        public List<object> BuildingModels {
            get {
                return this.buildingModels;
            }
            set {
                if (this.buildingModels == value) {
                    return;
                }
                this.buildingModels = value;
                __nded27e413e61f5ab1c834246("BuildingModels");
            }
        }

        public bool SitesEnabled {
            get {
                return this.sitesEnabled;
            }
            set {
                if (this.sitesEnabled == value) {
                    return;
                }
                this.sitesEnabled = value;
                __nded27e413e61f5ab1c834246("SitesEnabled");
            }
        }

        public bool BuildingsEnabled {
            get {
                return this.buildingsEnabled;
            }
            set {
                if (this.buildingsEnabled == value) {
                    return;
                }
                this.buildingsEnabled = value;
                __nded27e413e61f5ab1c834246("BuildingsEnabled");
            }
        }

        public bool BuildingModelsEnabled {
            get {
                return this.buildingModelsEnabled;
            }
            set {
                if (this.buildingModelsEnabled == value) {
                    return;
                }
                this.buildingModelsEnabled = value;
                __nded27e413e61f5ab1c834246("BuildingModelsEnabled");
            }
        }

        public ExportSettings ExportSettings {
            get {
                return this.exportSettings;
            }
            set {
                if (this.exportSettings == value) {
                    return;
                }
                this.exportSettings = value;
                __nded27e413e61f5ab1c834246("ExportSettings");
            }
        }

        /// <summary>
        /// A real change notifies both NextEnabled and NextDisabled, so bindings to either property
        /// refresh. It then posts RaiseNextEnabledChanged to the captured context; assigning the
        /// same value does nothing.
        /// </summary>
        public bool NextEnabled {
            get {
                return this.nextEnabled;
            }
            set {
                if (this.nextEnabled == value) {
                    return;
                }
                this.nextEnabled = value;
                __nded27e413e61f5ab1c834246("NextEnabled");
                __nded27e413e61f5ab1c834246("NextDisabled");
                this.asyncOperation.Post(new SendOrPostCallback(this.RaiseNextEnabledChanged), null);
            }
        }

        public object SelectedSite {
            get {
                return this.selectedSite;
            }
            set {
                if (this.selectedSite == value) {
                    return;
                }
                this.selectedSite = value;
                __nded27e413e61f5ab1c834246("SelectedSite");
            }
        }

        public object SelectedBuilding {
            get {
                return this.selectedBuilding;
            }
            set {
                if (this.selectedBuilding == value) {
                    return;
                }
                this.selectedBuilding = value;
                __nded27e413e61f5ab1c834246("SelectedBuilding");
            }
        }

        public object SelectedModelItem {
            get {
                return this.selectedModelItem;
            }
            set {
                if (this.selectedModelItem == value) {
                    return;
                }
                this.selectedModelItem = value;
                __nded27e413e61f5ab1c834246("SelectedModelItem");
                // SelectedModelItemExported is notified together with the selection so that
                // bindings to it refresh as well.
                __nded27e413e61f5ab1c834246("SelectedModelItemExported");
            }
        }

        public string Message {
            get {
                return this.message;
            }
            set {
                if (this.message == value) {
                    return;
                }
                this.message = value;
                __nded27e413e61f5ab1c834246("Message");
            }
        }

        /// <summary>
        /// Loads sites. It first reads export settings for site 0 and model 0, and a failure there
        /// just leaves them null. It then builds the list shown in the combo, preselects an entry
        /// and finally enables the combo even when the load failed.
        /// </summary>
        internal override void __n9a1feff9b42ce89e9deaa0c0(
            object state) {
            ExportSettings exportSettings = null;
            this.SourceIdentifier = Options.mcp;
            this.ModelKey = KeyBuilder.fpl(Options.mco);
            LevelMappingService service = Options.men();
            try {
                try {
                    ExportSettings exportSettings2 = service
                        .azq(0, this.SourceIdentifier,
                        this.ModelKey, 0);
                    exportSettings = exportSettings2;
                } catch (Exception) {
                }
                this.ExportSettings = exportSettings;
                List<object> list = new List<object>();
                List<ViewSite> list2;
                try {
                    list2 = service.azv();
                    // A header row is added for more than one site and an explanatory row for
                    // none; a single site gets no extra row. A connection failure yields only an
                    // error row, so the list is never empty.
                    if (list2.Count > 1) {
                        list.Add(
                            new MessageItem<string>(
                                "Select project name (please note - in case of multiple access rights, we will choose Open first, If none is present, 1st in any other order in with highest right):"));
                    } else if (list2.Count == 0) {
                        list.Add(
                            new MessageItem<string>(
                                "No projects available. You will not be able to use Source selection view, \nbut if you close this plugin and restart it, Solution will export your model to default location."));
                    }
                    list.AddRange(list2);
                } catch (Exception) {
                    list.Add(
                        new MessageItem<string>(
                            "Error connecting to Calbedex. Make sure Calbedex proxy service is running."));
                }
                // The default is the first row. With one site that is the site itself; with
                // several it is the header. A saved SelectedSiteID overrides this when a matching
                // site is found.
                object selectedSite = list[0];
                if (exportSettings != null
                    && exportSettings.SelectedSiteID != 0) {
                    foreach (object obj in list) {
                        if (obj is ViewSite) {
                            ViewSite viewSite = obj as ViewSite;
                            if (viewSite.ID == exportSettings.SelectedSiteID) {
                                selectedSite = viewSite;
                                break;
                            }
                        }
                    }
                }
                // Each site name is prefixed with its distinct application types, with one prefix
                // removed and two names rewritten. For example, types FLOORPLAN and CUSTOM turn
                // the name "Tower" into "floorplans, app_] Tower". The ViewSite name is changed in
                // place.
                foreach (object obj2 in list) {
                    ViewSite viewSite2 = obj2 as ViewSite;
                    if (viewSite2 != null) {
                        StringBuilder stringBuilder = new StringBuilder();
                        IEnumerable<ViewSiteApplicationTypeEnum> enumerable
                            = viewSite2.Applications.Distinct<
                            ViewSiteApplicationTypeEnum>();
                        foreach (ViewSiteApplicationTypeEnum viewSiteApplicationTypeEnum
                            in enumerable) {
                            if (stringBuilder.Length > 0) {
                                stringBuilder.Append(", ");
                            }
                            string value = viewSiteApplicationTypeEnum
                                .ToString().Replace("DALUXSERVICE_", string.Empty)
                                        .Replace("CUSTOM", "app_")
                                        .Replace("FLOORPLAN",
                                "floorplans");
                            stringBuilder.Append(value);
                        }
                        if (stringBuilder.Length > 0) {
                            viewSite2.Name = $"{stringBuilder}] {viewSite2.Name}";
                        }
                    }
                }
                this.SelectedSite = selectedSite;
                this.Sites = list;
                if (exportSettings != null) {
                    this.AccountRestrictions = exportSettings
                                                   .ModelConflictMessage;
                }
            } catch (Exception ex3) {
                // Unexpected failures are logged with the service. SitesEnabled is still set
                // below, so the combo becomes usable either way.
                ErrorLogger.jfs(ex3, service);
            }
            this.SitesEnabled = true;
        }

        /// <summary>
        /// Loads buildings for the selected site. If a message row is selected instead of a
        /// ViewSite, it returns and the building list stays empty and disabled. It refreshes
        /// ExportSettings and AccountRestrictions for the site first, then fills the list with the
        /// same header rules as the site loader.
        /// </summary>
        internal void LoadBuildings(object state) {
            if (!(this.SelectedSite is ViewSite)) {
                return;
            }
            ViewSite viewSite = (ViewSite)this.SelectedSite;
            LevelMappingService service = Options.men();
            ExportSettings exportSettings = null;
            try {
                exportSettings
                    = service.azq(viewSite.ID,
                    this.SourceIdentifier,
                    this.ModelKey, 0);
            } catch {
            }
            this.ExportSettings = exportSettings;
            if (this.ExportSettings != null) {
                this.AccountRestrictions = this.ExportSettings
                                               .ModelConflictMessage;
            }
            ViewBuilding[] array;
            try {
                array = service.azt(viewSite.ID)
                    .ToArray();
            } catch {
                array = null;
            }
            List<object> list = new List<object>();
            // A null array marks a failed call, which gets an error row. Otherwise a header, an
            // empty-list notice or neither is added, so list[0] always exists.
            if (array == null) {
                list.Add(
                    new MessageItem<string>(
                        "Error connecting to Calbedex. Make sure Calbedex proxy service is running."));
            } else {
                if (array.Length > 1) {
                    list.Add(
                        new MessageItem<string>(
                            "Select building name (if more than one option is available):"));
                } else if (array.Length == 0) {
                    list.Add(
                        new MessageItem<string>(
                            "No buildings available on project. You will not be able to use Source \nselection view, but if you close this plugin and restart it, Solution will export your \nmodel to default location."));
                }
                list.AddRange(array);
            }
            object selectedBuilding = list[0];
            // A saved SelectedBuildingID replaces the default first row when a building with that
            // id is in the list.
            if (exportSettings != null
                && exportSettings.SelectedBuildingID != 0) {
                foreach (object obj in list) {
                    if (obj is ViewBuilding) {
                        ViewBuilding viewBuilding = obj as ViewBuilding;
                        if (viewBuilding.BuildingID
                            == exportSettings.SelectedBuildingID) {
                            selectedBuilding = viewBuilding;
                            break;
                        }
                    }
                }
            }
            this.SelectedBuilding = selectedBuilding;
            this.Buildings = list;
            this.BuildingsEnabled = true;
        }

        /// <summary>
        /// Next is enabled for any ModelItem, including "Create new". The settings are then re-read
        /// for the site and model, using 0 where there is none.
        /// </summary>
        internal void UpdateModelSelection(object state) {
            LevelMappingService service = Options.men();
            this.NextEnabled = this.SelectedModelItem is ModelItem;
            ViewBuildingModel viewBuildingModel = this.NextEnabled
                ? ((ModelItem)this.SelectedModelItem).BuildingModel
                : null;
            ViewSite viewSite = this.SelectedSite as ViewSite;
            ExportSettings exportSettings = null;
            try {
                exportSettings = service
                    .azq(viewSite?.ID ?? 0,
                    this.SourceIdentifier, this.ModelKey,
                    viewBuildingModel?.ID ?? 0);
            } catch {
                this.AccountRestrictions
                    = "Error connecting to Calbedex. Make sure Calbedex proxy service is running.";
            }
            this.ExportSettings = exportSettings;
            if (exportSettings != null) {
                this.AccountRestrictions = exportSettings.ModelConflictMessage;
            }
        }

        /// <summary>
        /// Requires a non-null FileName. With stripExisting set, the name is cut at its first
        /// underscore. An underscore and ModelName are then appended unless ModelName is empty or
        /// the placeholder text. For example, "Tower_North_B" with ModelName "North" becomes
        /// "Tower" and then "Tower_North".
        /// </summary>
        internal static void ApplySurroundingsSuffix(ModelItem item, bool stripExisting)
        {
            string text = "_";
            if (item.FileName.Contains(text) & stripExisting) {
                item.FileName = item.FileName.Substring(0,
                    item.FileName.IndexOf(text));
            }
            if (item.ModelName != "No surroundings request value available from Calbedex."
                && item.ModelName != string.Empty) {
                item.FileName = item.FileName + text + item.ModelName;
            }
        }

        /// <summary>
        /// Loads the models of the selected building and builds the model rows. It picks a default
        /// and runs UpdateModelSelection synchronously on the same pool thread. It returns early
        /// when a message row is selected instead of a building.
        /// </summary>
        internal void LoadBuildingModels(object state) {
            if (!(this.SelectedBuilding is ViewBuilding)) {
                return;
            }
            ViewBuilding viewBuilding = (ViewBuilding)this.SelectedBuilding;
            LevelMappingService service = Options.men();
            List<ViewBuildingModel> list;
            try {
                List<ViewBuildingModel> list2
                    = service.azn(viewBuilding
                    .BuildingID);
                list = list2;
            } catch {
                list = null;
            }
            // Stores the building's allowed levels through meu; a failure leaves Options
            // unchanged.
            try {
                Options.meu(service.azu(viewBuilding.BuildingID, null).LevelsAllowed);
            } catch {
            }
            List<object> list3 = new List<object>();
            object obj = null;
            if (list == null) {
                list3.Add(
                    new LabelItem<string>(
                        "Error connecting to Calbedex. Make sure Calbedex proxy service is running."));
            } else {
                List<ModelItem> list4 = new List<ModelItem>();
                foreach (ViewBuildingModel viewBuildingModel in list) {
                    ModelItem item = new ModelItem {
                        BuildingModel = viewBuildingModel,
                        FileName = ((viewBuildingModel.MainUpload != null)
                            ? viewBuildingModel.MainUpload.FileName
                            : null),
                        ModelName = viewBuildingModel.Name,
                        Surroundings = viewBuildingModel.Surroundings
                    };
                    // A model with no uploaded file name is shown as "Draft", and the first such
                    // draft becomes the default selection.
                    if (string.IsNullOrEmpty(item.FileName)) {
                        item.FileName = "Draft";
                        if (obj == null) {
                            obj = item;
                        }
                    }
                    // Existing suffixes are kept (stripExisting is false), and "_ModelName" is
                    // appended.
                    BuildingSelectionViewModel
                        .ApplySurroundingsSuffix(item, false);
                    list4.Add(item);
                }
                if (list4.Count > 0) {
                    list3.Add(
                        new LabelItem<string>("Select model to export as:"));
                }
                // "Create new" is offered only when no model's file name equals ModelKey. With no
                // models at all, All() is true, so the list is just ["Create new"].
                if (list4.All(modelItem => modelItem.FileName != this.ModelKey)) {
                    list3.Add(
                        new ModelItem { FileName = "Create new",
                                        ModelName = null,
                                        Surroundings = false,
                                        BuildingModel = null });
                }
                list3.AddRange(
                    list4);
            }
            // Without a draft, the default is the first row: the label, the error label or "Create
            // new". A saved SelectedModelID below then wins when it matches a model's id. This
            // relies on ExportSettings having been set by an earlier loader.
            if (obj == null) {
                obj = list3[0];
            }
            if (this.ExportSettings != null
                && this.ExportSettings.SelectedModelID != 0) {
                foreach (object obj2 in list3) {
                    ViewBuildingModel buildingModel = (obj2 as ModelItem)?.BuildingModel;
                    if (buildingModel != null
                        && buildingModel.ID
                            == this.ExportSettings.SelectedModelID) {
                        obj = obj2;
                        break;
                    }
                }
            }
            this.SelectedModelItem
                = obj;
            this.BuildingModels = list3;
            this.BuildingModelsEnabled = true;
            // Refreshes NextEnabled and the settings for the new default selection, because
            // setting SelectedModelItem here does not go through the combo's change handler.
            this.UpdateModelSelection(null);
        }

        /// <summary>
        /// Runs on the context captured by asyncOperation and passes null for both sender and args.
        /// </summary>
        private void RaiseNextEnabledChanged(object state) {
            EventHandler eventHandler = this.nextEnabledChanged;
            if (eventHandler == null) {
                return;
            }
            eventHandler(null, null);
        }

        /// <summary>
        /// One row of the model combo. A null BuildingModel marks the "Create new" row, which the
        /// commit turns into model id 0.
        /// </summary>
        public sealed class
            ModelItem {
            private string fileName;

            public bool Surroundings;

            public string ModelName;

            public ViewBuildingModel BuildingModel;

            public string FileName {
                get {
                    return this.fileName;
                }
                set {
                    this.fileName = value;
                }
            }
        }
    }
}

/*
 * Runs the quick export settings page: the user picks a site, then a building, then a model. The
 * nested SettingsVM loads each list on a thread-pool worker, and Apply checks the choice, copies
 * it into the shared Options and raises OnValueChanged. Changing the site or building combo box
 * clears and disables the lists below it and queues the next load. Each load adds a placeholder
 * entry when the user has to choose and preselects the entry that matches the last export settings
 * from the service manager. In clash mode the building list is built another way and no models are
 * loaded. Apply casts the selections directly, so it needs a Site and a model view model to be
 * selected, and it stops without raising OnValueChanged when the ownership, confirmation, shard or
 * model-details step fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Calbedex.Plugins.Core.Config;
using DalFileType = Calbedex.ShardDiscoveryService.ApiClient.V1.Client.DalFileType;

namespace Calbedex.Plugins.Core.Submittals.Views
{
    /// <summary>
    /// Interaction logic for QuickExportSettingsPage.xaml
    /// </summary>
    public partial class QuickExportSettingsPage : UserControl, ISettingsPage, IHasOptions
    {
        /// <summary>
        /// Raised by Apply only after every check has passed and all the chosen values, FileGuid
        /// last, have been written to Options.
        /// </summary>
        public event ValueChangedHandler OnValueChanged;
        /// <summary>
        /// Forwarded from the view model each time its NextEnabled value changes; it arrives
        /// through the view model's AsyncOperation.
        /// </summary>
        public event EventHandler OnNextEnabledChanged;

        private readonly bool prevEnabled;

        public EventHandler<MessageEventArgs> MessageReceived;

        public QuickExportSettingsPage()
        {
            InitializeComponent();
            // The view model is created only at run time, so in the designer DataContext stays
            // unset and VM() returns null.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var vm = new SettingsVM();
                DataContext = vm;
                // This subscription is made only on the view model created here; SetVM replaces
                // DataContext but does not subscribe the new view model.
                VM().AddOnNextEnabledChanged(ViewModel_OnNextEnabledChanged);
            }
        }

        /// <summary>
        /// Options belongs to the view model, so the page and the background loaders read and write
        /// the same instance. Only the setter checks for a missing view model.
        /// </summary>
        public Options Options
        {
            get => VM().Options;
            set
            {
                if (VM() != null)
                    VM().Options = value;
            }
        }

        public void Activate()
        {
        }

        public string Title => "Quick export";

        public SettingsVM VM()
        {
            // Direct cast: throws if DataContext has been set to anything other than a SettingsVM.
            return (SettingsVM)DataContext;
        }

        public void SetVM(SettingsVM vm)
        {
            DataContext = vm;
        }

        public bool NextEnabled => VM().NextEnabled;

        public bool PrevEnabled => prevEnabled;

        public void Deactivate()
        {
        }

        /// <summary>
        /// Returns early when nothing listens to OnValueChanged. The direct casts below need
        /// SelectedSite to be a Site, SelectedBuilding a Building and SelectedModelItem an
        /// IBuildingModelViewModel.
        /// </summary>
        public void Apply()
        {
            if (OnValueChanged == null)
                return;

            var site = (Site)VM().SelectedSite;
            int siteId = site.SiteId;
            string siteKey = site.SiteKey;
            int projectId = site.ProjectId;
            var building = (Building)VM().SelectedBuilding;
            int buildingId = building.GetBuildingId();
            int modelId = building.GetModelId();
            var selectedModel = (IBuildingModelViewModel)VM().SelectedModelItem;
            // The "[New model]" and placeholder entries carry no BuildingModelItem, so for them
            // the id falls back to 0.
            int buildingModelItemId = selectedModel.GetBuildingModelItem()?.GetBuildingModelItemId() ?? 0;
            string fileOwner = selectedModel.GetBuildingModelItem()?.GetFile()?.GetOwner();

            // A model whose file has a recorded owner other than the current ClientId is refused.
            // A model with no owner passes.
            if (fileOwner != null && fileOwner != VM().ClientId)
            {
                MessageBox.Show("The selected model belongs to another user.");
                return;
            }

            var db = VM().Options.GetServiceManager();
            ExportCheckResult check;
            // In clash mode no server check is made; an empty result is built instead. Its empty
            // file GUID becomes null below, so a new GUID is always generated.
            if (VM().Options.IsClashing)
            {
                check = new ExportCheckResult();
                check.SetFileGuid(string.Empty);
                check.SetRequiresConfirmation(false);
                check.SetMessage(string.Empty);
                check.Title = string.Empty;
            }
            else
            {
                check = db.CheckExport(siteId, buildingId, buildingModelItemId, VM().ClientId, VM().CompanyId);
            }

            // A null result from CheckExport aborts before Options is changed.
            if (check == null)
            {
                var dialog = MessageDialog.Create("The export could not be prepared.", null);
                MessageDialog.Show(dialog, null);
                return;
            }

            string existingFileGuid = check.GetFileGuid();
            // A blank or whitespace-only GUID counts as no existing file. For example "  " becomes
            // null, and a fresh Guid.NewGuid() value is used.
            if (existingFileGuid != null && existingFileGuid.Trim() == string.Empty)
                existingFileGuid = null;

            string fileGuid = existingFileGuid ?? Guid.NewGuid().ToString();

            // This runs before the confirmation prompt, so the file URL is stored on Options even
            // when the user then answers No.
            var buildingModel = db.GetBuildingModel(buildingId, buildingModelItemId);
            if (buildingModel.GetItem()?.GetFile()?.GetUrl() != null)
                Options.SetFileUrl(buildingModel.GetItem().GetFile().GetUrl());

            // When the service asks for confirmation, the user sees its message and title;
            // answering No ends Apply without writing the selection.
            if (check.GetRequiresConfirmation())
            {
                var answer = MessageBox.Show(check.GetMessage(), check.Title, MessageBoxButton.YesNo);
                if (answer == MessageBoxResult.No)
                    return;
            }

            // These values are written before the shard and model-details lookups. If either
            // lookup fails, Options keeps them, but FileGuid is not set and OnValueChanged is not
            // raised.
            Options.SiteId = siteId;
            Options.SiteKey = siteKey;
            Options.ProjectId = projectId;
            Options.BuildingId = buildingId;
            Options.ModelId = modelId;
            Options.BuildingModelItemId = buildingModelItemId;
            Options.ExistingFileGuid = existingFileGuid;
            Options.FileOwner = fileOwner;
            Options.FileName = selectedModel.GetFileName();

            // The project has to be selected on the discovery client before GetBaseUrl returns
            // that project's server. Any exception here aborts Apply.
            if (ShardDiscovery.Client != null)
            {
                try
                {
                    ShardDiscovery.Client.SelectProject(projectId);
                    Options.ShardUrl = ShardDiscovery.Client.GetBaseUrl();
                }
                catch (Exception)
                {
                    MessageBox.Show("The server of the project could not be found.");
                    return;
                }
            }

            // With no shard URL, model details are not fetched and Options.ModelDetails keeps
            // whatever value it already had.
            if (!string.IsNullOrWhiteSpace(Options.ShardUrl))
            {
                try
                {
                    var client = new ModelApiClient(Options.AccessToken, ApiEnvironment.Default, Options.ShardUrl);
                    Options.ModelDetails = client.GetModelDetails(projectId, buildingModelItemId);
                }
                catch (Exception ex)
                {
                    // API errors show the server's own message; other failures get a fixed text.
                    // In every case Apply stops here.
                    if (ex is ModelApiClient.ApiException)
                        MessageBox.Show(ex.Message);
                    else if (ex is ModelApiClient.NotFoundException)
                        MessageBox.Show("The selected model was not found.");
                    else
                        MessageBox.Show("The export could not be prepared.");
                    return;
                }
            }

            Options.FileGuid = fileGuid;
            // Null-checked at the top of Apply, so a plain Invoke is enough here.
            OnValueChanged.Invoke();
        }

        public void LoadSites()
        {
            // The list is emptied and the combo box disabled before the worker starts; the view
            // model's LoadSites sets SitesEnabled back to true when it finishes.
            VM().Sites = new List<object>();
            VM().SitesEnabled = false;
            // The Dispatcher is passed as the work item's state argument.
            ThreadPool.QueueUserWorkItem(VM().LoadSites, Dispatcher);
        }

        protected void OnMessageReceived(object sender, MessageEventArgs e)
        {
            // Re-raised with the page as sender rather than the original sender.
            MessageReceived?.Invoke(this, e);
        }

        private void ViewModel_OnNextEnabledChanged(object sender, EventArgs e)
        {
            // Arrives on the context the view model was created on, because the view model posts
            // it through an AsyncOperation.
            OnNextEnabledChanged?.Invoke(sender, e);
        }

        private void ModelsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selections that add an item trigger a reload; clearing the selection does not.
            // LoadExportSettings also recomputes NextEnabled.
            if (e.AddedItems.Count > 0)
                ThreadPool.QueueUserWorkItem(VM().LoadExportSettings);
        }

        private void UseNewUploadLink_Click(object sender, RoutedEventArgs e)
        {
            // Stores the preference in the user configuration, then notifies the SettingsSaved
            // callback if one is set.
            UserConfig.SetProperty(c => c.UseNewUpload, true);
            SettingsSaved?.Invoke();
        }

        private void HelpLink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the help page with the system's default handler for the address.
            Process.Start("https://help.example/quick-export");
        }

        /// <summary>
        /// A new site makes the building and model lists out of date, so both are emptied and
        /// disabled, and Next is turned off, before the buildings are loaded on a worker.
        /// </summary>
        private void SitesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VM().Buildings = new List<Building>();
            VM().BuildingsEnabled = false;
            VM().BuildingModels = new List<IBuildingModelViewModel>();
            VM().BuildingModelsEnabled = false;
            VM().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(VM().LoadBuildings);
        }

        private void BuildingsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VM().BuildingModels = new List<IBuildingModelViewModel>();
            VM().BuildingModelsEnabled = false;
            // Clears HasBuildingModel on Options until a model list for the new building has been
            // loaded.
            Options.HasBuildingModel = false;
            VM().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(VM().LoadBuildingModels);
        }

        #region SettingsVM
        /// <summary>
        /// View model behind the page. Each property setter returns early when the new value equals
        /// the old one, so only real changes raise Notify. For lists this is a reference check, so
        /// assigning a new list always notifies. The Load methods run on thread-pool workers and
        /// update these properties there.
        /// </summary>
        public sealed class SettingsVM : PropertyChangedClass, IHasOptions
        {
            #region Constructors

            #endregion

            #region Public Methods
            /// <summary>
            /// The handler is stored in a private delegate and called through
            /// NotifyOnNextEnabledChanged, never directly from the setter.
            /// </summary>
            public void AddOnNextEnabledChanged(EventHandler handler)
            {
                OnNextEnabledChanged += handler;
            }

            public void RemoveOnNextEnabledChanged(EventHandler handler)
            {
                OnNextEnabledChanged -= handler;
            }

            public Options Options { get; set; }
            #endregion

            #region Properties 
            public List<object> Sites
            {
                get => sites;

                set
                {
                    if (sites == value) 
                        return;
                    sites = value;

                    Notify(nameof(Sites));
                }
            }

            public string AccountRestrictions
            {
                get => accountRestrictions;

                set
                {
                    if (accountRestrictions == value) 
                        return;
                    accountRestrictions = value;

                    Notify(nameof(AccountRestrictions));
                }
            }

            public List<Building> Buildings
            {
                get
                {
                    return buildings;
                }
                set
                {
                    if (buildings == value)
                        return;

                    buildings = value;
                    Notify(nameof(Buildings));
                }
            }

            public List<IBuildingModelViewModel> BuildingModels
            {
                get => buildingModels;
                set
                {
                    if (buildingModels == value)
                        return;

                    buildingModels = value;
                    Notify(nameof(BuildingModels));
                }
            }

            public bool SitesEnabled
            {
                get => sitesEnabled;

                set
                {
                    if (sitesEnabled == value) 
                        return;
                    sitesEnabled = value;

                    Notify(nameof(SitesEnabled));
                }
            }

            public bool BuildingsEnabled
            {
                get => buildingsEnabled;
                set
                {
                    if (buildingsEnabled == value)
                        return;

                    buildingsEnabled = value;
                    Notify(nameof(BuildingsEnabled));
                }
            }

            public bool BuildingModelsEnabled
            {
                get => buildingModelsEnabled;
                set
                {
                    if (buildingModelsEnabled == value)
                        return;

                    buildingModelsEnabled = value;
                    Notify(nameof(BuildingModelsEnabled));
                }
            }
            public ExportSettings ExportSettings
            {
                get => exportSettings;
                set
                {
                    if (exportSettings == value)
                        return;

                    exportSettings = value;
                    Notify(nameof(ExportSettings));

                }
            }

            /// <summary>
            /// The setter is reached from worker threads. It also notifies BuildingModels so
            /// bindings that depend on the model list refresh. The event is posted through the
            /// AsyncOperation, which runs it on the synchronization context captured when the view
            /// model was constructed.
            /// </summary>
            public bool NextEnabled
            {
                get => nextEnabled; 
                set
                {
                    if (nextEnabled == value)
                        return;

                    nextEnabled = value;
                    Notify(nameof(NextEnabled));
                    Notify(nameof(BuildingModels));

                    notifyOnNextEnabledChanged.Post(NotifyOnNextEnabledChanged, null);
                }
            }

            public object SelectedSite
            {
                get => selectedSite;
                set
                {
                    if (selectedSite == value)
                        return;

                    selectedSite = value;
                    Notify(nameof(SelectedSite));
                }
            }

            public object SelectedBuilding
            {
                get => selectedBuilding;
                set
                {
                    if (selectedBuilding == value)
                        return;

                    selectedBuilding = value;
                    Notify(nameof(SelectedBuilding));
                }
            }

            /// <summary>
            /// Also notifies NextEnabled so bindings re-read it when the model changes. The stored
            /// value is only recomputed by LoadExportSettings.
            /// </summary>
            public object SelectedModelItem
            {
                get => selectedModelItem;
                set
                {
                    if (selectedModelItem == value)
                        return;

                    selectedModelItem = value;
                    Notify(nameof(SelectedModelItem));
                    Notify(nameof(NextEnabled));
                }
            }
            public string Message
            {
                get => message;
                set
                {
                    if (message == value)
                        return;

                    message = value;
                    Notify(nameof(Message));
                }
            }
            #endregion

            #region Private Methods

            /// <summary>
            /// Runs on a worker thread. Sets ClientId and CompanyId, which every later load and
            /// Apply use, so it must run before the other loaders.
            /// </summary>
            internal override void LoadSites(object o)
            {
                ClientId = Options.ClientId;
                CompanyId = SettingsHelper.GetValue(Options.CompanyId);
                var db = Options.GetServiceManager();

                try
                {
                    ExportSettings exportSettings = null;
                    try
                    {
                        // Zero site and model-item ids ask for the account's last export settings
                        // in general. A failure is ignored and leaves the settings null.
                        exportSettings = db.GetLastExportSettings(0, ClientId, CompanyId, 0);
                    }
                    catch { }
                    ExportSettings = exportSettings;

                    var sitesResult = new List<object>();

                    List<Site> sites = null;
                    try
                    {
                        sites = db.GetSites();
                        // More than one site gets a "Please select site" placeholder first; no
                        // sites gets a message entry. A single site is added alone, so it becomes
                        // the default. For example 3 sites give 4 entries with the placeholder at
                        // index 0. A null result from GetSites throws on Count and falls into the
                        // catch below.
                        if (sites.Count > 1)
                        {
                            sitesResult.Add(new DisplayItem<string>("Please select site"));
                        }
                        else if (sites.Count == 0)
                        {
                            sitesResult.Add(new DisplayItem<string>("No sites found for current account"));
                        }

                        sitesResult.AddRange(sites);
                    }
                    catch
                    {
                        sitesResult.Add(new DisplayItem<string>("Failed to read site"));
                    }

                    // Each branch above adds at least one entry, so index 0 always exists. It
                    // stays the default unless the last export used a site that is still in the
                    // list.
                    object defaultSiteObject = sitesResult[0];

                    if (exportSettings != null && exportSettings.GetSiteId() != 0)
                    {
                        foreach (var obj in sitesResult)
                        {
                            if (obj is Site site)
                            {
                                if (site.SiteId == exportSettings.GetSiteId())
                                {
                                    defaultSiteObject = site;
                                    break;
                                }
                            }
                        }
                    }

                    // Puts the account's restriction descriptions in front of each site name.
                    // Distinct runs before the text replacements, so two different descriptions
                    // that map to the same word both appear. Descriptions that name upload and
                    // download restrictions produce a name like "Upload, Download - Site A". The
                    // Site objects are changed in place.
                    foreach (var obj in sitesResult)
                    {
                        if (obj is Site site)
                        {
                            var sb = new System.Text.StringBuilder();
                            foreach (var v in site.Restrictions.Select(r => EnumHelper.GetDescription(r)).Distinct())
                            {
                                if (sb.Length > 0)
                                    sb.Append(", ");

                                var parsed = v.ToString()
                                    .Replace("FILTERED_CLIENT_TPL_UPLOAD", "Upload")
                                    .Replace("FILTERED_CLIENT_UPLOAD", "Upload")
                                    .Replace("FILTERED_CLIENT_DOWNLOAD", "Download");
                                sb.Append(parsed);
                            }
                            if (sb.Length > 0)
                                site.Name = sb + " - " + site.Name;
                        }
                    }

                    SelectedSite = defaultSiteObject;
                    Sites = sitesResult;

                    if (exportSettings != null)
                        AccountRestrictions = exportSettings.GetAccountRestrictions();
                }
                catch (Exception ex)
                {
                    // Any unexpected failure is reported, and the combo box is enabled again
                    // anyway on the next line.
                    ErrorReporter.Report(ex, db);
                }
                SitesEnabled = true;
            }

            /// <summary>
            /// A selection that is not a Site, such as a placeholder, loads nothing in either mode.
            /// In clash mode it returns here, and otherwise LoadBuilding makes the same check.
            /// </summary>
            internal void LoadBuildings(object o)
            {
                if (!(SelectedSite is Site))
                {
                    if (Options.IsClashing)
                        return;
                }



                if (Options.IsClashing)
                {
                    LoadBuildingClash();
                    return;
                }

                LoadBuilding();
            }

            internal void LoadBuilding()
            {
                if (!(SelectedSite is Site site))
                    return;

                var db = Options.GetServiceManager();

                ExportSettings exportSettings = null;
                try
                {
                    // Settings are looked up per site, with model-item id 0. AccountRestrictions
                    // is only overwritten when settings come back.
                    exportSettings = db.GetLastExportSettings(site.SiteId, ClientId, CompanyId, 0);
                }
                catch {}

                ExportSettings = exportSettings;

                if (ExportSettings != null)
                    AccountRestrictions = ExportSettings.GetAccountRestrictions();

                // Stays null when the request fails, and that selects the single "Failed to read
                // buildings" entry below.
                Building[] buildingsArray;

                try
                {
                    buildingsArray = db.GetBuildings(site.SiteId).ToArray();
                }
                catch
                {
                    buildingsArray = null;
                }

                var buildingsResult = new List<Building>();
                if (buildingsArray == null)
                {
                    // Placeholder and message entries are Building instances that have only a
                    // Name, so they fit in the typed list. LoadBuildingModels skips them through
                    // their model id.
                    buildingsResult.Add(new Building 
                    { 
                        Name = "Failed to read buildings" 
                    });
                }
                else
                {
                    if (buildingsArray.Length > 1)
                    {
                        buildingsResult.Add(new Building
                        {
                            Name = "Please select building"
                        });
                    }
                    else if (buildingsArray.Length == 0)
                    {
                        buildingsResult.Add(new Building
                        {
                            Name = "No buildings found"
                        });
                    }

                    buildingsResult.AddRange(buildingsArray);
                }

                // The first entry is the default, and it is replaced by the building whose id
                // matches the last export's building id, if one is listed.
                object defaultBuildingObject = buildingsResult[0];

                if (ExportSettings != null && ExportSettings.GetBuildingId() != 0)
                {
                    foreach (var obj in buildingsResult)
                    {
                        if (obj is Building building)
                        {
                            if (building.GetBuildingId() == ExportSettings.GetBuildingId())
                            {
                                defaultBuildingObject = building;
                                break;
                            }
                        }
                    }
                }

                SelectedBuilding = defaultBuildingObject;
                Buildings = buildingsResult;

                BuildingsEnabled = true;
            }

            /// <summary>
            /// Clash-mode loader. It does not read export settings. A single building is listed and
            /// selected with no placeholder. Several buildings get a placeholder, and the selection
            /// goes to the building the client is drafting when there is exactly one such building.
            /// </summary>
            private void LoadBuildingClash()
            {
                if (!(SelectedSite is Site site))
                    return;
                List<Building> buildingsArray;
                var db = Options.GetServiceManager();

                try
                {
                    buildingsArray = db.GetBuildings(site.SiteId).ToList();
                }
                catch
                {
                    buildingsArray = null;
                }

                var buildingsResult = new List<Building>();

                if (buildingsArray == null)
                {
                    buildingsResult.Add(new Building
                    {
                        Name = "Failed to read buildings"
                    });

                    // On failure, the message entry is published and selected, and the drafting
                    // lookup is skipped.
                    SelectedBuilding = buildingsResult[0];
                    Buildings = buildingsResult;
                    BuildingsEnabled = true;
                    return;
                }


                switch (buildingsArray.Count)
                {
                    case 0:
                        buildingsResult.Add(new Building
                        {
                            Name = "No buildings found"
                        });
                        break;
                    case 1:
                        buildingsResult.AddRange(buildingsArray);
                        SelectedBuilding = buildingsArray.First();
                        Buildings = buildingsResult;
                        BuildingsEnabled = true;
                        return;
                    default:
                        buildingsResult.Add(new Building
                        {
                            Name = "Please select building"
                        });
                        buildingsResult.AddRange(buildingsArray);
                        break;
                }

                // Cleared first so the fallback below uses the drafting building or the first
                // entry. With no buildings at all the drafting lookup still runs, and the
                // selection falls back to "No buildings found".
                SelectedBuilding = null;

                var buildingIamDrafting = db.GetBuildingsIamDrafting(site.SiteId, ClientId);
                if (buildingIamDrafting?.Count == 1)
                {
                    SelectedBuilding = buildingIamDrafting.FirstOrDefault();
                }
                SelectedBuilding = SelectedBuilding ?? buildingsResult[0];

                Buildings = buildingsResult;
                BuildingsEnabled = true;
            }

            /// <summary>
            /// Decides NextEnabled and refreshes the export settings for the chosen model. It is
            /// called on a worker, either from the model combo box or at the end of
            /// LoadBuildingModels.
            /// </summary>
            internal void LoadExportSettings(object o)
            {
                var db = Options.GetServiceManager();
                // Next is allowed for a real building model or the "[New model]" entry. The
                // "Please Select Model", "[Empty]"-less placeholder and failure entries have no
                // item and a different file name, so they give false.
                NextEnabled = SelectedModelItem is IBuildingModelViewModel selectedVm && (selectedVm.IsBuildingModel() || selectedVm.GetFileName() == "[New model]");
                // For "[New model]" GetBuildingModelItem returns null, so the lookup below uses
                // model-item id 0. A non-Site selection uses site id 0.
                var buildingModelItem = NextEnabled ? ((IBuildingModelViewModel)SelectedModelItem).GetBuildingModelItem() : null;

                ExportSettings exportSettings = null;
                try { exportSettings = db.GetLastExportSettings((SelectedSite as Site)?.SiteId ?? 0, ClientId, CompanyId, buildingModelItem?.GetBuildingModelItemId() ?? 0); }
                catch { AccountRestrictions = "Failed to read account restrictions"; }

                ExportSettings = exportSettings;

                if (ExportSettings != null)
                    AccountRestrictions = ExportSettings.GetAccountRestrictions();
            }

            internal void LoadBuildingModels(object o)
            {
                if (!(SelectedBuilding is Building building)) // return if no building is selected
                    return;
                if (building.GetModelId() == 0) return; // return if fetching of buildings failed

                // In clash mode the model list stays as the building handler left it, empty and
                // disabled.
                if (Options.IsClashing)
                {
                    return;
                }

                // do not load icf model files in clash mode
                var modelsHelpTuple = GetBuildingModelViewModels(building);
                var models = modelsHelpTuple.Item1;
                var selectedModel = modelsHelpTuple.Item2;

                // The selection is assigned before the list is published, and NextEnabled is then
                // derived from it synchronously on this worker.
                SelectedModelItem = selectedModel;
                BuildingModels = models;
                BuildingModelsEnabled = true;

                LoadExportSettings(null);
            }

            /// <summary>
            /// Returns the model entries and the entry to preselect. The list always has at least
            /// one entry, so its first entry can always be the fallback.
            /// </summary>
            private ValueTuple<List<IBuildingModelViewModel>, IBuildingModelViewModel> GetBuildingModelViewModels(Building building)
            {
                List<BuildingModelItem> buildingModels = null;
                var db = Options.GetServiceManager();
                try { buildingModels = db.GetBuildingModels(building.GetBuildingId()).Cast<BuildingModelItem>().ToList(); }
                catch { buildingModels = null; }

                // Also stores the building's model server URL on Options. Any failure here is
                // ignored.
                try { Options.SetModelServerUrl(db.GetModel(building.GetBuildingId(), null).GetModelServerUrl()); }
                catch { }

                var result = new List<IBuildingModelViewModel>();
                IBuildingModelViewModel selectedModel = null;
                if (buildingModels == null)
                {
                    result.Add(new BuildingModelViewModel
                    {
                        FileName = "Failed to read BuildingModels"
                    });
                }
                else
                {
                    var bvmList = new List<BuildingModelViewModel>();
                    foreach (var buildingModelItem in buildingModels)
                    {
                        var bvm = new BuildingModelViewModel
                        {
                            BuildingModelItem = buildingModelItem,
                            FileName = buildingModelItem.GetFile()?.FileName,
                            Name = buildingModelItem.Name,
                            Active = buildingModelItem.GetActive()
                        };

                        var buildingModel = bvm;

                        // Models without a file name are shown as "[Empty]".
                        if (string.IsNullOrEmpty(buildingModel.FileName))
                        {
                            buildingModel.FileName = "[Empty]";
                            if (selectedModel == null)
                                selectedModel = buildingModel;
                        }

                        bvmList.Add(buildingModel);
                    }

                    // A "Please Select Model" placeholder comes first only when the building has
                    // models.
                    if (bvmList.Count > 0)
                    {
                        result.Add(new BuildingModelViewModel
                        {
                            FileName = "Please Select Model"
                        });
                    }

                    // "[New model]" is offered unless a listed model's file name equals CompanyId.
                    // All is true on an empty list, so a building with no models gives just ["[New
                    // model]"]. That entry is then selected by default, which makes NextEnabled
                    // true.
                    if (bvmList.All(x => x.FileName != CompanyId))
                    {
                        result.Add(new BuildingModelViewModel
                        {
                            FileName = "[New model]",
                            Name = null,
                            Active = false,
                            BuildingModelItem = null
                        });
                    }

                    result.AddRange(bvmList);
                }

                // The selection is the first real model whose item id string equals the last
                // export's id. For example, settings id 42 picks the model with item id "42". With
                // no settings or no match it falls back to the first entry, which replaces any
                // choice made in the loop above.
                selectedModel = result.FirstOrDefault(bmvm => bmvm.IsBuildingModel() && bmvm.GetBuildingModelItemId() == ExportSettings?.GetBuildingModelItemId().ToString()) ?? result[0];

                return new ValueTuple<List<IBuildingModelViewModel>, IBuildingModelViewModel>(result, selectedModel);
            }

            private void NotifyOnNextEnabledChanged(object _)
            {
                if (OnNextEnabledChanged == null)
                    return;

                // Both sender and arguments are null. The page forwards them unchanged.
                OnNextEnabledChanged?.Invoke(null, null);
            }
            #endregion

            #region Private Fields

            private List<object> sites = new List<object>();
            private List<Building> buildings = new List<Building>();
            private List<IBuildingModelViewModel> buildingModels = new List<IBuildingModelViewModel>();
            private bool sitesEnabled;
            private bool buildingsEnabled;
            private bool buildingModelsEnabled;
            private ExportSettings exportSettings;
            private string accountRestrictions;
            private object selectedSite;
            private object selectedBuilding;
            private object selectedModelItem;
            private bool nextEnabled;
            private string message;
            /// <summary>
            /// Created when the view model is constructed, so it captures the synchronization
            /// context current at that point, which is the page constructor's thread when the page
            /// builds it.
            /// </summary>
            private AsyncOperation notifyOnNextEnabledChanged = AsyncOperationManager.CreateOperation(null);

            private EventHandler OnNextEnabledChanged;
            /// <summary>
            /// Set by LoadSites from Options and used by every later lookup, by the ownership check
            /// in Apply and by the "[New model]" rule.
            /// </summary>
            public string ClientId;
            public string CompanyId;
            #endregion

            /// <summary>
            /// List entry for one model. Placeholders have a null BuildingModelItem, so
            /// IsBuildingModel is false and the id is null for them.
            /// </summary>
            public sealed class BuildingModelViewModel : IBuildingModelViewModel, IEquatable<IBuildingModelViewModel>
            {
                private string fileName;
                public bool Active;
                public string Name;
                public BuildingModelItem BuildingModelItem;

                public string FileName
                {
                    get => fileName;
                    set => fileName = value;
                }

                public string GetFileName()
                {
                    return FileName;
                }

                public string GetBuildingModelItemId()
                {
                    if (BuildingModelItem == null)
                        return null;
                    return BuildingModelItem.GetBuildingModelItemId().ToString();
                }

                public BuildingModelItem GetBuildingModelItem()
                {
                    return BuildingModelItem;
                }

                public bool IsBuildingModel()
                {
                    return BuildingModelItem != null;
                }

                public bool Equals(IBuildingModelViewModel other)
                {
                    if (other == null)
                        return false;
                    // Compares item ids as strings. Two entries without an item both give null, so
                    // any two placeholders compare equal.
                    return other.GetBuildingModelItemId() == BuildingModelItem?.GetBuildingModelItemId().ToString();
                }
            }

            /// <summary>
            /// Entry whose id and item are stored separately through setters. The id and the item
            /// need not agree.
            /// </summary>
            public sealed class ExistingBuildingModelViewModel : IBuildingModelViewModel, IEquatable<IBuildingModelViewModel>
            {
                private string fileName;
                private string storedItemId;
                private BuildingModelItem storedItem;

                public string FileName
                {
                    get => fileName;
                    set => fileName = value;
                }

                public string GetStoredItemId()
                {
                    return storedItemId;
                }

                public void SetStoredItemId(string value)
                {
                    storedItemId = value;
                }

                public BuildingModelItem GetStoredItem()
                {
                    return storedItem;
                }

                public void SetStoredItem(BuildingModelItem value)
                {
                    storedItem = value;
                }

                public string GetFileName()
                {
                    return FileName;
                }

                public string GetBuildingModelItemId()
                {
                    return GetStoredItemId();
                }

                public BuildingModelItem GetBuildingModelItem()
                {
                    return GetStoredItem();
                }

                /// <summary>
                /// Counts as a building model when the file name and the stored id are both
                /// non-blank, whether or not an item is stored.
                /// </summary>
                public bool IsBuildingModel()
                {
                    if (string.IsNullOrWhiteSpace(GetFileName()))
                        return false;
                    return !string.IsNullOrWhiteSpace(GetStoredItemId());
                }

                public bool Equals(IBuildingModelViewModel other)
                {
                    if (other == null)
                        return false;
                    // Equality uses only the stored id string, so two entries with null ids are
                    // equal.
                    return other.GetBuildingModelItemId() == GetStoredItemId();
                }
            }
        }
        #endregion

        /// <summary>
        /// Carries the text passed on by OnMessageReceived.
        /// </summary>
        public sealed class MessageEventArgs : EventArgs
        {
            private string message;

            public string Message
            {
                get => message;
                set => message = value;
            }
        }

        #region Public Fields
        /// <summary>
        /// Invoked after the new-upload preference has been saved; it may be left null.
        /// </summary>
        public Action SettingsSaved;
        #endregion
    }
}

/*
 * Walks the user through choosing a site, then a building, then a model, and fills an
 * ExportOptions object before signalling that the upload can go ahead. The page's DataContext is
 * an UploadViewModel. LoadSites must run first, because it also sets the ProjectName and
 * ProjectKey that later requests use. Each combo-box selection change clears the lists below it,
 * disables Next, and queues the next loader on the thread pool. The loaders build a PreviewRequest
 * from Options for each step and replace most remote failures with one placeholder row. Upload
 * reads the three selections, fetches confirmation data and settings, copies them into Options and
 * raises Ready.
 */
namespace PririLorExport
{
    public sealed class UploadPage : global::System.Windows.Controls.UserControl, global::PririLorExport.IUploadPage, global::PririLorExport.INotifyChanged, global::System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Readonly and assigned nowhere in this class, so IsUploadAllowed returns the bool default
        /// unless something outside this code sets it.
        /// </summary>
        private readonly bool isUploadAllowed;

        /// <summary>
        /// Invoked by OnNewUploadLinkClick after the user opts into the new upload flow; it may
        /// stay null, and the caller checks for that.
        /// </summary>
        public global::System.Action Completed;

        /// <summary>
        /// Raised through RaiseStatusUpdated, which always passes this page as the sender whatever
        /// sender it received.
        /// </summary>
        public global::System.EventHandler<global::PririLorExport.UploadPage.StatusEventArgs> StatusUpdated;

        /// <summary>
        /// Set on the first InitializeComponent call, and by the default branch of Connect, so the
        /// markup is loaded only once.
        /// </summary>
        private bool contentLoaded;

        /// <summary>
        /// Carries one status text for StatusUpdated subscribers; it has no constructor argument,
        /// so Message starts as null until set.
        /// </summary>
        public sealed class StatusEventArgs : global::System.EventArgs
        {
            private string message;

            public string Message
            {
                get
                {
                    return this.message;
                }

                set
                {
                    this.message = value;
                }
            }
        }

        /// <summary>
        /// Holds the three cascading selections, their lists and enable flags, and the latest
        /// ExportResult. The loader methods run on thread-pool threads and assign properties that
        /// raise change notifications; only the NextEnabled change is posted back through
        /// asyncOperation.
        /// </summary>
        public sealed class UploadViewModel : global::PririLorExport.ViewModelBase, global::PririLorExport.INotifyChanged
        {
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
            /// The last ExportResult returned by GetExportSettings. Each loader overwrites it, with
            /// null when the request failed, and GetBuildingModels reads its selected model ID to
            /// preselect a row.
            /// </summary>
            private global::ExportResult exportSettings;

            /// <summary>
            /// Backing delegate for the Changed handlers. It is read once into a local in
            /// RaiseChanged and updated only through the compare-exchange loops below.
            /// </summary>
            private global::System.EventHandler changed;

            private global::PririLorExport.ExportOptions options;

            /// <summary>
            /// Holds Site objects plus placeholder entries of type bat&lt;string&gt;, which is why
            /// the element type is object rather than Site.
            /// </summary>
            private global::System.Collections.Generic.List<object> sites = new global::System.Collections.Generic.List<object>();

            private global::System.Collections.Generic.List<global::Building> buildings = new global::System.Collections.Generic.List<global::Building>();

            private global::System.Collections.Generic.List<global::ModelItem2> buildingModels = new global::System.Collections.Generic.List<global::ModelItem2>();

            /// <summary>
            /// CreateOperation captures the SynchronizationContext that is current when the view
            /// model is built. UploadPage creates the view model on the UI thread, so work posted
            /// here later runs on that thread even when a background loader posts it.
            /// </summary>
            private readonly global::System.ComponentModel.AsyncOperation asyncOperation = global::System.ComponentModel.AsyncOperationManager.CreateOperation(
                        null);

            /// <summary>
            /// Copied from Options by LoadSitesWorker and passed to every later settings, building
            /// and model-selection request. Upload also compares it with the owner of the chosen
            /// model.
            /// </summary>
            public string ProjectName;

            /// <summary>
            /// Computed by ModelQueries.mcs from Options.Model in LoadSitesWorker.
            /// GetBuildingModels compares it with each remote file name.
            /// </summary>
            public string ProjectKey;

            /// <summary>
            /// Adds a handler without a lock: it reads the current delegate, builds the combined
            /// one, and swaps it in only if the field still holds what was read. If another thread
            /// changed the field in between, CompareExchange returns the newer value and the loop
            /// retries with it.
            /// </summary>
            public void AddChangedHandler(
                global::System.EventHandler handler
            ) {
                global::System.EventHandler current = this.changed;
                global::System.EventHandler previous;
                do {
                    previous = current;
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.changed, (global::System.EventHandler) global::System.Delegate.Combine(previous, handler), previous);
                } while (current != previous);
            }

            /// <summary>
            /// Same retry loop as AddChangedHandler, using Delegate.Remove. Removing a handler that
            /// was never added leaves the delegate unchanged, and the loop ends after one pass.
            /// </summary>
            public void RemoveChangedHandler(
                global::System.EventHandler handler
            ) {
                global::System.EventHandler current = this.changed;
                global::System.EventHandler previous;
                do {
                    previous = current;
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.changed, (global::System.EventHandler) global::System.Delegate.Remove(previous, handler), previous);
                } while (current != previous);
            }

            /// <summary>
            /// Must be set before any loader runs: every loader calls Options.CreateIdentity and
            /// reads Options.qcq or Options.ProjectName.
            /// </summary>
            public global::PririLorExport.ExportOptions Options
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

            public global::System.Collections.Generic.List<object> Sites
            {
                get
                {
                    return this.sites;
                }

                // The equality test compares list references, so filling the existing list and
                // assigning it again raises no notification. Callers always assign a new list.
                set
                {
                    if (this.sites == value)
                        return;
                    this.sites = value;
                    this.OnPropertyChanged("Sites");
                    return;
                }
            }

            public string AccountRestrictions
            {
                get
                {
                    return this.accountRestrictions;
                }

                set
                {
                    if (this.accountRestrictions == value)
                        return;
                    this.accountRestrictions = value;
                    this.OnPropertyChanged("AccountRestrictions");
                    return;
                }
            }

            public global::System.Collections.Generic.List<global::Building> Buildings
            {
                get
                {
                    return this.buildings;
                }

                set
                {
                    if (this.buildings == value)
                        return;
                    this.buildings = value;
                    this.OnPropertyChanged("Buildings");
                    return;
                }
            }

            public global::System.Collections.Generic.List<global::ModelItem2> BuildingModels
            {
                get
                {
                    return this.buildingModels;
                }

                set
                {
                    if (this.buildingModels == value)
                        return;
                    this.buildingModels = value;
                    this.OnPropertyChanged("BuildingModels");
                    return;
                }
            }

            public bool SitesEnabled
            {
                get
                {
                    return this.sitesEnabled;
                }

                set
                {
                    if (this.sitesEnabled == value)
                        return;
                    this.sitesEnabled = value;
                    this.OnPropertyChanged("SitesEnabled");
                    return;
                }
            }

            public bool BuildingsEnabled
            {
                get
                {
                    return this.buildingsEnabled;
                }

                set
                {
                    if (this.buildingsEnabled == value)
                        return;
                    this.buildingsEnabled = value;
                    this.OnPropertyChanged("BuildingsEnabled");
                    return;
                }
            }

            public bool BuildingModelsEnabled
            {
                get
                {
                    return this.buildingModelsEnabled;
                }

                set
                {
                    if (this.buildingModelsEnabled == value)
                        return;
                    this.buildingModelsEnabled = value;
                    this.OnPropertyChanged("BuildingModelsEnabled");
                    return;
                }
            }

            public global::ExportResult ExportSettings
            {
                get
                {
                    return this.exportSettings;
                }

                set
                {
                    if (this.exportSettings == value)
                        return;
                    this.exportSettings = value;
                    this.OnPropertyChanged("ExportSettings");
                    return;
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return this.nextEnabled;
                }

                // Besides its own notification this also raises VerifyEnabled, and it posts
                // RaiseChanged to the captured context. The page's NextEnabledChanged therefore
                // fires on the UI thread even when RefreshExportSettings sets this from the thread
                // pool.
                set
                {
                    if (this.nextEnabled == value)
                        return;
                    this.nextEnabled = value;
                    this.OnPropertyChanged("NextEnabled");
                    this.OnPropertyChanged("VerifyEnabled");
                    this.asyncOperation.Post(this.RaiseChanged, null);
                    return;
                }
            }

            public object SelectedSite
            {
                get
                {
                    return this.selectedSite;
                }

                set
                {
                    if (this.selectedSite == value)
                        return;
                    this.selectedSite = value;
                    this.OnPropertyChanged("SelectedSite");
                    return;
                }
            }

            public object SelectedBuilding
            {
                get
                {
                    return this.selectedBuilding;
                }

                set
                {
                    if (this.selectedBuilding == value)
                        return;
                    this.selectedBuilding = value;
                    this.OnPropertyChanged("SelectedBuilding");
                    return;
                }
            }

            public object SelectedModelItem
            {
                get
                {
                    return this.selectedModelItem;
                }

                // Also notifies SelectedModel, so bindings to that name refresh together with
                // SelectedModelItem.
                set
                {
                    if (this.selectedModelItem == value)
                        return;
                    this.selectedModelItem = value;
                    this.OnPropertyChanged("SelectedModelItem");
                    this.OnPropertyChanged("SelectedModel");
                    return;
                }
            }

            public string Message
            {
                get
                {
                    return this.message;
                }

                set
                {
                    if (this.message == value)
                        return;
                    this.message = value;
                    this.OnPropertyChanged("Message");
                    return;
                }
            }

            /// <summary>
            /// Runs on the thread pool from LoadSites; the Dispatcher passed as state is not read.
            /// It fetches the account-level export settings first (site 0, model 0), then the site
            /// list, and builds the list that is published. That list has a placeholder first when
            /// there are several sites or none, and holds only an error placeholder when fetching
            /// fails. items is therefore never empty, so items[0] is safe. The outer catch sends
            /// any other failure to ErrorReporter, and SitesEnabled is set to true on every path.
            /// </summary>
            internal override void LoadSitesWorker(object state)
            {
                global::ExportResult settings = null;
                this.ProjectName = this.Options.ProjectName;
                this.ProjectKey = global::PririLorExport.ModelQueries.mcs(this.Options.Model);
                global::PririLorExport.PreviewRequest api = this.Options.CreateIdentity();
                try
                {
                    // Failure here is ignored on purpose: settings stays null, and the later steps
                    // skip the preselection and the restriction message.
                    try
                    {
                        settings = api.GetExportSettings(0, this.ProjectName, this.ProjectKey, 0);
                    }
                    catch (global::System.Exception)
                    {
                    }
                    this.ExportSettings = settings;
                    global::System.Collections.Generic.List<object> items = new global::System.Collections.Generic.List<object>();
                    global::System.Collections.Generic.List<global::Site> siteList;
                    try
                    {
                        siteList = api.GetSites();
                        // Worked cases: 3 sites give a prompt placeholder followed by the 3 sites,
                        // and the placeholder is the default selection; 1 site gives just that
                        // site, which becomes the default; 0 sites give a single no-sites
                        // placeholder.
                        if (siteList.Count > 1)
                            items.Add(new bat<string>("V\u00E6lg placering"));
                        else if (siteList.Count == 0)
                            items.Add(new bat<string>("Ingen placeringer tilg\u00E6ngelige"));
                        items.AddRange((global::System.Collections.Generic.IEnumerable<object>) siteList);
                    }
                    catch (global::System.Exception)
                    {
                        items.Add(new bat<string>("Fejl ved hentning af placeringer"));
                    }
                    object selected = items[0];
                    // A nonzero saved site ID overrides the default. The loop skips placeholders
                    // and stops at the first Site whose ID matches. If none matches, the default
                    // from items[0] stays.
                    if (settings != null && settings.GetSelectedSiteID() != 0)
                    {
                        foreach (object item in items)
                        {
                            if (item is global::Site)
                            {
                                global::Site site = item as global::Site;
                                if (site.ID == settings.GetSelectedSiteID())
                                {
                                    selected = site;
                                    break;
                                }
                            }
                        }
                    }
                    foreach (object item in items)
                    {
                        global::Site site = item as global::Site;
                        if (site != null)
                        {
                            global::System.Text.StringBuilder tags = new global::System.Text.StringBuilder();
                            // Turns each site's distinct flag descriptions into space-separated
                            // tags and prefixes them to the site name. Underscores are escaped
                            // first, because the later replacements insert underscores of their
                            // own. Example: a flag described as "A-B C" becomes "A-B_sC" and then
                            // "A_mB_sC", so the site shows as "A_mB_sC - Name". The Site objects
                            // are changed in place.
                            foreach (string flagName in global::System.Linq.Enumerable.Distinct<string>(global::System.Linq.Enumerable.Select<global::SiteFlag, string>((global::System.Collections.Generic.IEnumerable<global::SiteFlag>) site.Applications, flag => global::EnumHelper.GetDescription(flag))))
                            {
                                if (tags.Length > 0)
                                    tags.Append(" ");
                                string tag = flagName.ToString().Replace("_", "_u").Replace(" ", "_s").Replace("-", "_m");
                                tags.Append(tag);
                            }
                            if (tags.Length > 0)
                                site.Name = tags + " - " + site.Name;
                        }
                    }
                    // The selection is assigned before the list, and the building loader keeps the
                    // same order.
                    this.SelectedSite = selected;
                    this.Sites = items;
                    if (settings != null)
                        this.AccountRestrictions = settings.GetModelConflictMessage();
                }
                catch (global::System.Exception ex)
                {
                    global::ErrorReporter.Report(ex, api);
                }
                this.SitesEnabled = true;
            }

            /// <summary>
            /// Entry point for the thread-pool work queued by OnSiteSelectionChanged. It does
            /// nothing while a placeholder site is selected. Otherwise Options.qcq chooses between
            /// the project-based loader and the site-based one.
            /// </summary>
            internal void LoadBuildingsWorker(object state)
            {
                if (!(this.SelectedSite is global::Site))
                    return;
                if (this.Options.qcq)
                    this.LoadBuildingsForProject();
                else
                    this.LoadBuildingsForSite();
            }

            /// <summary>
            /// Fetches settings scoped to the chosen site (model 0), then that site's buildings,
            /// and publishes a list shaped like the site list. The result is an error placeholder
            /// on failure, a prompt placeholder plus buildings when there are several, a no-folders
            /// placeholder when there are none, or the single building alone. The placeholders are
            /// Building objects that have only a Name.
            /// </summary>
            internal void LoadBuildingsForSite()
            {
                if (!(this.SelectedSite is global::Site))
                    return;
                global::Site site = (global::Site) this.SelectedSite;
                global::PririLorExport.PreviewRequest api = this.Options.CreateIdentity();
                global::ExportResult settings = null;
                try
                {
                    // A failed request leaves settings null, which clears ExportSettings below and
                    // skips the preselection. AccountRestrictions keeps its previous text in that
                    // case.
                    settings = api.GetExportSettings(site.ID, this.ProjectName, this.ProjectKey, 0);
                }
                catch
                {
                }
                this.ExportSettings = settings;
                if (this.ExportSettings != null)
                    this.AccountRestrictions = this.ExportSettings.GetModelConflictMessage();
                global::Building[] found;
                try
                {
                    found = global::System.Linq.Enumerable.ToArray<global::Building>(api.GetBuildings(site.ID));
                }
                catch
                {
                    found = null;
                }
                global::System.Collections.Generic.List<global::Building> items = new global::System.Collections.Generic.List<global::Building>();
                if (found == null)
                    items.Add(new global::Building() {
                        Name = "Fejl ved hentning af placeringer"
                    });
                else
                {
                    if (found.Length > 1)
                        items.Add(new global::Building() {
                            Name = "V\u00E6lg mappe"
                        });
                    else if (found.Length == 0)
                        items.Add(new global::Building() {
                            Name = "Ingen mapper tilg\u00E6ngelige"
                        });
                    items.AddRange((global::System.Collections.Generic.IEnumerable<global::Building>) found);
                }
                object selected = items[0];
                // A nonzero saved building ID picks the first building whose GetBuildingID
                // matches; otherwise the first row stays selected.
                if (settings != null && settings.GetSelectedBuildingID() != 0)
                {
                    foreach (global::Building building in items)
                    {
                        if (building != null && building.GetBuildingID() == settings.GetSelectedBuildingID())
                        {
                            selected = building;
                            break;
                        }
                    }
                }
                this.SelectedBuilding = selected;
                this.Buildings = items;
                this.BuildingsEnabled = true;
            }

            /// <summary>
            /// Project-based variant used when Options.qcq is true. It does not refresh
            /// ExportSettings. A single building is selected directly, with no placeholder. With
            /// zero or several buildings, the server is asked which buildings belong to
            /// ProjectName, and that building is preselected only if exactly one matches.
            /// </summary>
            private void LoadBuildingsForProject()
            {
                global::Site site = this.SelectedSite as global::Site;
                if (site == null)
                    return;
                global::PririLorExport.PreviewRequest api = this.Options.CreateIdentity();
                global::System.Collections.Generic.List<global::Building> found;
                try
                {
                    found = global::System.Linq.Enumerable.ToList<global::Building>((global::System.Collections.Generic.IEnumerable<global::Building>) api.GetBuildings(site.ID));
                }
                catch
                {
                    found = null;
                }
                global::System.Collections.Generic.List<global::Building> items = new global::System.Collections.Generic.List<global::Building>();
                // On a failed fetch the error placeholder is published and the method returns
                // before the project lookup.
                if (found == null)
                {
                    items.Add(new global::Building() {
                        Name = "Fejl ved hentning af placeringer"
                    });
                    this.SelectedBuilding = items[0];
                    this.Buildings = items;
                    this.BuildingsEnabled = true;
                    return;
                }
                switch (found.Count)
                {
                    case 0:
                        items.Add(new global::Building() {
                            Name = "Ingen mapper tilg\u00E6ngelige"
                        });
                        break;
                    // With exactly one building there is nothing to choose, so it is selected and
                    // published without a prompt row and without calling GetBuildingsForProject.
                    case 1:
                        items.AddRange((global::System.Collections.Generic.IEnumerable<global::Building>) found);
                        this.SelectedBuilding = found[0];
                        this.Buildings = items;
                        this.BuildingsEnabled = true;
                        return;
                    default:
                        items.Add(new global::Building() {
                            Name = "V\u00E6lg mappe"
                        });
                        items.AddRange((global::System.Collections.Generic.IEnumerable<global::Building>) found);
                        break;
                }
                // The selection is cleared so the null-coalescing step below can tell whether the
                // project lookup picked a building. matches?.Count is null when the lookup returns
                // null, so a null result counts as no match. Example: 4 buildings and 2 project
                // matches mean no preselection, so the prompt row (items[0]) is selected.
                this.SelectedBuilding = (object) null;
                global::System.Collections.Generic.List<global::Building> matches = api.GetBuildingsForProject(site.ID, this.ProjectName);
                if (matches?.Count == 1)
                    this.SelectedBuilding = (object) global::System.Linq.Enumerable.FirstOrDefault<global::Building>((global::System.Collections.Generic.IEnumerable<global::Building>) matches);
                this.SelectedBuilding = this.SelectedBuilding ?? items[0];
                this.Buildings = items;
                this.BuildingsEnabled = true;
            }

            /// <summary>
            /// Queued by OnModelSelectionChanged and also called directly at the end of
            /// LoadBuildingModels. NextEnabled becomes true whenever the selection is any
            /// ModelItem2, including the placeholder RemoteModelItem rows. Settings are then
            /// requested for the current site, project and model; a missing site or model reference
            /// sends 0.
            /// </summary>
            internal void RefreshExportSettings(
                object state
            ) {
                global::PririLorExport.PreviewRequest api = this.Options.CreateIdentity();
                this.NextEnabled = this.SelectedModelItem is global::ModelItem2;
                global::ChangeInfo modelRef = this.NextEnabled ? ((global::ModelItem2) this.SelectedModelItem).GetModelRef() : (global::ChangeInfo) null;
                global::Site site = this.SelectedSite as global::Site;
                global::ExportResult settings = (global::ExportResult) null;
                try
                {
                    settings = api.GetExportSettings(site?.ID ?? 0, this.ProjectName, this.ProjectKey, modelRef?.GetID() ?? 0);
                }
                catch
                {
                    // On failure AccountRestrictions gets an error text, and ExportSettings is set
                    // to null below; the conflict message is read only from non-null settings.
                    this.AccountRestrictions = "Fejl ved hentning af ";
                }
                this.ExportSettings = settings;
                if (settings != null)
                    this.AccountRestrictions = settings.GetModelConflictMessage();
            }

            /// <summary>
            /// Runs on the thread pool after a building is chosen. It stops without touching the
            /// lists when the selection is a placeholder or a building with base ID 0, or when
            /// Options.qcq is true. In those cases the model list stays empty and disabled, and
            /// NextEnabled stays false as OnBuildingSelectionChanged left it.
            /// </summary>
            internal void LoadBuildingModels(object state)
            {
                if (this.SelectedBuilding is global::Building building)
                {
                    if (building.GetBaseID() == 0)
                        return;
                    if (this.Options.qcq)
                        return;
                    var result = this.GetBuildingModels(building);
                    var models = result.Item1;
                    var selected = result.Item2;
                    // The selection is set before the list, as in the other loaders.
                    // RefreshExportSettings then recomputes NextEnabled and the restrictions for
                    // the chosen row.
                    this.SelectedModelItem = (object) selected;
                    this.BuildingModels = models;
                    this.BuildingModelsEnabled = true;
                    this.RefreshExportSettings((object) null);
                }
            }

            /// <summary>
            /// Builds the model rows for a building and picks the initial selection. The first call
            /// fetches the building's models; a failure there yields one error row. The second call
            /// updates the level setting in Options and ignores its own failure. Header and "no
            /// model named" rows are added ahead of the real rows.
            /// </summary>
            private (global::System.Collections.Generic.List<global::ModelItem2>, global::ModelItem2) GetBuildingModels(
                global::Building building
            ) {
                global::System.Collections.Generic.List<global::ChangeInfo> changes;
                global::PririLorExport.PreviewRequest api = this.Options.CreateIdentity();
                try
                {
                    changes = global::System.Linq.Enumerable.ToList<global::ChangeInfo>(global::System.Linq.Enumerable.Cast<global::ChangeInfo>((global::System.Collections.IEnumerable) api.GetBuildingModels(building.GetBuildingID())));
                }
                catch
                {
                    changes = (global::System.Collections.Generic.List<global::ChangeInfo>) null;
                }
                try
                {
                    // Passes an empty int? as the second argument; if this call throws, Options
                    // keeps its previous setting.
                    this.Options.SetIncludeDimensions(api.GetSiteRestrictions(building.GetBuildingID(), new int?()).GetLevelsAllowed());
                }
                catch
                {
                }
                global::System.Collections.Generic.List<global::ModelItem2> items = new global::System.Collections.Generic.List<global::ModelItem2>();
                global::ModelItem2 selected = (global::ModelItem2) null;
                if (changes == null)
                {
                    items.Add((global::ModelItem2) new global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem() {
                        FileName = "Fejl ved hentning af placeringer"
                    });
                }
                else
                {
                    global::System.Collections.Generic.List<global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem> remoteItems = new global::System.Collections.Generic.List<global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem>();
                    foreach (global::ChangeInfo change in changes)
                    {
                        // Each remote model becomes a row keyed by its ChangeInfo. The file name
                        // comes from the main upload, when there is one, and rows without a file
                        // get a fixed label instead.
                        global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem item = new global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem() {
                            ModelRef = change,
                            FileName = change.GetMainUpload()?.FileName,
                            Label = change.Name,
                            IsLocked = change.bwk()
                        };
                        if (string.IsNullOrEmpty(item.FileName))
                        {
                            item.FileName = "Ingen fil tilknyttet";
                            if (selected == null)
                                selected = item;
                        }
                        remoteItems.Add(item);
                    }
                    // A heading row is added only when at least one remote model exists.
                    if (remoteItems.Count > 0)
                        items.Add((global::ModelItem2) new global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem() {
                            FileName = "Transfer filer"
                        });
                    // All returns true on an empty list, so with no remote models this row is
                    // still added. Otherwise the row is added only when no row's file name equals
                    // ProjectKey. The row has no ModelRef, so its key is null.
                    if (global::System.Linq.Enumerable.All<global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem>((global::System.Collections.Generic.IEnumerable<global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem>) remoteItems, item => item.FileName != this.ProjectKey))
                        items.Add((global::ModelItem2) new global::PririLorExport.UploadPage.UploadViewModel.RemoteModelItem() {
                            FileName = "Der findes ingen modelfil med navnet: ",
                            Label = (string) null,
                            IsLocked = false,
                            ModelRef = (global::ChangeInfo) null
                        });
                    items.AddRange((global::System.Collections.Generic.IEnumerable<global::ModelItem2>) remoteItems);
                }
                // The preselected row is the first one whose key equals the string form of the
                // saved model ID; otherwise items[0]. If ExportSettings is null the whole
                // right-hand side is null. Example: saved ID 42 selects the row whose
                // ModelRef.GetID() is 42, because GetKey returns "42".
                selected = global::System.Linq.Enumerable.FirstOrDefault<global::ModelItem2>((global::System.Collections.Generic.IEnumerable<global::ModelItem2>) items, key => key.HasKey() && key.GetKey() == this.ExportSettings?.GetSelectedModelID().ToString()) ?? items[0];
                return (items, selected);
            }

            /// <summary>
            /// Copies the delegate to a local so the null check and the call use the same instance
            /// even if a handler is removed concurrently. It is always invoked with a null sender
            /// and null EventArgs.
            /// </summary>
            private void RaiseChanged(object state)
            {
                global::System.EventHandler handler = this.changed;
                if (handler == null)
                    return;
                handler(null, (global::System.EventArgs) null);
            }

            /// <summary>
            /// A model row backed by a locally stored key and model reference rather than server
            /// data. Its key is whatever SetStoredKey last stored.
            /// </summary>
            public sealed class LocalModelItem : global::ModelItem2, global::System.IEquatable<global::ModelItem2>
            {
                private string fileName;

                private string storedKey;

                private global::ChangeInfo modelRef;

                public string FileName
                {
                    get
                    {
                        return this.fileName;
                    }

                    set
                    {
                        this.fileName = value;
                    }
                }

                public string GetStoredKey()
                {
                    return this.storedKey;
                }

                public void SetStoredKey(string key)
                {
                    this.storedKey = key;
                }

                public global::ChangeInfo ReadModelRef()
                {
                    return this.modelRef;
                }

                public void WriteModelRef(
                    global::ChangeInfo value
                ) {
                    this.modelRef = value;
                }

                public string GetFileName()
                {
                    return this.FileName;
                }

                public string GetKey()
                {
                    return this.GetStoredKey();
                }

                public global::ChangeInfo GetModelRef()
                {
                    return this.ReadModelRef();
                }

                /// <summary>
                /// A row counts as keyed only when both its file name and its stored key are
                /// non-blank. Example: file "a.ifc" with key "" is not keyed.
                /// </summary>
                public bool HasKey()
                {
                    if (string.IsNullOrWhiteSpace(this.GetFileName()))
                        return false;
                    return !string.IsNullOrWhiteSpace(this.GetStoredKey());
                }

                /// <summary>
                /// Compares only keys. The other item's GetKey is matched against this stored key,
                /// so two rows with different file names but the same key are equal.
                /// </summary>
                public bool Equals(
                    global::ModelItem2 other
                ) {
                    if (other != null)
                        return other.GetKey() == this.GetStoredKey();
                    return false;
                }
            }

            /// <summary>
            /// A model row built from server data. ModelRef is null for the heading, error and "no
            /// model named" rows.
            /// </summary>
            public sealed class RemoteModelItem : global::ModelItem2, global::System.IEquatable<global::ModelItem2>
            {
                private string fileName;

                public bool IsLocked;

                public string Label;

                public global::ChangeInfo ModelRef;

                public string FileName
                {
                    get
                    {
                        return this.fileName;
                    }

                    set
                    {
                        this.fileName = value;
                    }
                }

                public string GetFileName()
                {
                    return this.FileName;
                }

                /// <summary>
                /// Returns null for rows without a ModelRef, so those rows never produce a key
                /// string.
                /// </summary>
                public string GetKey()
                {
                    if (this.ModelRef == null)
                        return (string) null;
                    return this.ModelRef.GetID().ToString();
                }

                public global::ChangeInfo GetModelRef()
                {
                    return this.ModelRef;
                }

                public bool HasModelRef()
                {
                    return this.ModelRef != null;
                }

                /// <summary>
                /// Two rows whose ModelRef IDs render to the same string are equal. A row without
                /// ModelRef is equal to any other item whose key is also null.
                /// </summary>
                public bool Equals(
                    global::ModelItem2 other
                ) {
                    if (other != null)
                        return other.GetKey() == this.ModelRef?.GetID().ToString();
                    return false;
                }
            }
        }

        /// <summary>
        /// In the designer no view model is created, so GetViewModel returns null there. Options'
        /// setter guards against that case; its getter and the other members do not.
        /// </summary>
        public UploadPage()
        {
            this.InitializeComponent();
            if (global::System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;
            global::PririLorExport.UploadPage.UploadViewModel viewModel = new global::PririLorExport.UploadPage.UploadViewModel();
            this.DataContext = (object) viewModel;
            // Subscribes to the view model's changed notification so NextEnabled changes reach
            // NextEnabledChanged subscribers of this page.
            this.GetViewModel().AddChangedHandler(this.OnViewModelChanged);
        }

        public event global::PririLorExport.CompletedHandler Ready;

        public event global::System.EventHandler NextEnabledChanged;

        public global::PririLorExport.ExportOptions Options
        {
            get
            {
                return this.GetViewModel().Options;
            }

            // Ignored when there is no view model (design mode); otherwise stored on the view
            // model, where every loader reads it.
            set
            {
                if (this.GetViewModel() != null)
                    this.GetViewModel().Options = value;
            }
        }

        public void ClearState()
        {
        }

        public string Title
        {
            get
            {
                return "Upload til Calbedex Cloud";
            }
        }

        /// <summary>
        /// A direct cast: a DataContext of another type throws InvalidCastException, and a null
        /// DataContext returns null.
        /// </summary>
        public global::PririLorExport.UploadPage.UploadViewModel GetViewModel()
        {
            return (global::PririLorExport.UploadPage.UploadViewModel) this.DataContext;
        }

        /// <summary>
        /// Replacing the view model does not move the changed handler added in the constructor, so
        /// NextEnabledChanged follows only the original view model.
        /// </summary>
        public void SetViewModel(global::PririLorExport.UploadPage.UploadViewModel viewModel)
        {
            this.DataContext = (object) viewModel;
        }

        public bool NextEnabled
        {
            get
            {
                return this.GetViewModel().NextEnabled;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsUploadAllowed()
        {
            return this.isUploadAllowed;
        }

        public void OnUnloaded()
        {
        }

        /// <summary>
        /// Does nothing unless someone subscribes to Ready. It requires a real Site, a Building and
        /// a ModelItem2 to be selected; a placeholder site entry would fail the Site cast. Every
        /// early return shows a message or error, or follows the user's No, and leaves Ready
        /// unraised. The Options fields written near the end are set only once all checks have
        /// passed, but the Options.LoadFromXml call runs before the confirmation, so a later No
        /// still keeps the geometry selection it loaded.
        /// </summary>
        public void Upload()
        {
            if (this.Ready != null)
            {
                int siteId = ((global::Site) this.GetViewModel().SelectedSite).ID;
                string siteKey = ((global::Site) this.GetViewModel().SelectedSite).ProxyUrl;
                int siteNumber = ((global::Site) this.GetViewModel().SelectedSite).AdminSiteRightsID;
                int buildingId = ((global::Building) this.GetViewModel().SelectedBuilding).GetBuildingID();
                int folderId = ((global::Building) this.GetViewModel().SelectedBuilding).GetBaseID();
                global::ModelItem2 modelItem = (global::ModelItem2) this.GetViewModel().SelectedModelItem;
                global::ChangeInfo modelRef = modelItem.GetModelRef();
                int modelId = modelRef == null ? 0 : modelRef.GetID();
                global::ChangeInfo ownerRef = modelItem.GetModelRef();
                // The owner is the external ID of the chosen model's main upload. Rows without a
                // ModelRef or without a main upload give null and skip the check below.
                string owner = (ownerRef != null ? ownerRef.GetMainUpload()?.GetExternalID() : (string) null) ;
                if (owner != null && owner != this.GetViewModel().ProjectName)
                {
                    global::System.Windows.MessageBox.Show("Upload modeldata er med en anden bruger end den\u00A0aktive");
                    return;
                }
                global::PririLorExport.PreviewRequest api = this.GetViewModel().Options.CreateIdentity();
                global::DialogInfo dialogInfo;
                // When Options.qcq is set, no server confirmation is requested. An empty
                // DialogInfo with the message box turned off stands in, so no prompt is shown and
                // the upload name ends up null below.
                if (this.GetViewModel().Options.qcq)
                {
                    global::DialogInfo emptyInfo = new global::DialogInfo();
                    emptyInfo.SetBuildingModelExternalId(string.Empty);
                    emptyInfo.SetShowMsgBox(false);
                    emptyInfo.SetDisplayMessage(string.Empty);
                    emptyInfo.Title = string.Empty;
                    dialogInfo = emptyInfo;
                }
                else
                    dialogInfo = api.GetBuildingModelSelection(siteId, buildingId, new int?(modelId), this.GetViewModel().ProjectName, this.GetViewModel().ProjectKey);
                if (dialogInfo == null)
                {
                    global::PririLorExport.Logger.DialogHandle handle = global::PririLorExport.Logger.LogError("Der skete tilsyneladende en fejl ved hentning af indstillinger", null);
                    global::PririLorExport.Logger.ShowError(handle, (string) null);
                    return;
                }
                string uploadName = dialogInfo.GetBuildingModelExternalId();
                // A blank or whitespace name is treated as no name. Example: "  " becomes null and
                // a new GUID string is used as the upload ID; "abc" is used as both the name and
                // the ID.
                if (uploadName != null && uploadName.Trim() == string.Empty)
                    uploadName = null;
                string uploadId = uploadName;
                if (uploadName == null)
                    uploadId = global::System.Guid.NewGuid().ToString();
                global::ModelChangeSet changeSet = api.GetDrawingExportSettings(buildingId, new int?(modelId));
                // Each step of the chain may be null. The saved geometry selection is loaded into
                // Options only when it exists.
                if (changeSet.GetBuildingModel()?.GetMainUpload()?.GetGeometrySelection() != null)
                    this.Options.LoadFromXml(changeSet.GetBuildingModel().GetMainUpload().GetGeometrySelection());
                // The user can cancel here. On No nothing else in Options is written and Ready is
                // not raised.
                if (dialogInfo.GetShowMsgBox())
                {
                    global::System.Windows.MessageBoxResult answer = global::System.Windows.MessageBox.Show(dialogInfo.GetDisplayMessage(), dialogInfo.Title, global::System.Windows.MessageBoxButton.YesNo);
                    if (answer == global::System.Windows.MessageBoxResult.No)
                        return;
                }
                // The chosen site, building, folder and model values, the upload name and owner,
                // and the model row's file name are copied into Options fields for the next step.
                this.Options.PageCount = siteId;
                this.Options.Description = siteKey;
                this.Options.ViewCount = siteNumber;
                this.Options.DrawingCounter = buildingId;
                this.Options.ViewCounter = folderId;
                this.Options.PartCounter = modelId;
                this.Options.qct = uploadName;
                this.Options.Author = owner;
                this.Options.ExportFolder = modelItem.GetFileName();
                // When Session.cve exists, it is called with the site-rights number and its result
                // stored in Options.qcs. Any exception is reported as an expired login and ends
                // the upload.
                if (global::Session.cve != null)
                {
                    try
                    {
                        global::Session.cve.__n5c7a5c41650882c5f2aaf4bb(siteNumber);
                        this.Options.qcs = global::Session.cve.__n820067cd7a27e20bfd70f518();
                    }
                    catch (global::System.Exception)
                    {
                        global::System.Windows.MessageBox.Show("Calbedex - Indlogning udl\u00F8bet");
                        return;
                    }
                }
                // Settings are fetched only when qcs is non-blank. The exception type decides the
                // message: the service's own text, a fixed text for access denied, or a general
                // error text. Any failure aborts the upload.
                if (!string.IsNullOrWhiteSpace(this.Options.qcs))
                {
                    try
                    {
                        global::PririLorExport.UploadClient client = new global::PririLorExport.UploadClient(this.Options.qcr, 0L, this.Options.qcs);
                        this.Options.CadSettings = client.GetSettingsFromSiteRightID(siteNumber, new int?(modelId));
                    }
                    catch (global::System.Exception ex)
                    {
                        if (ex is global::PririLorExport.UploadClient.ServiceException)
                            global::System.Windows.MessageBox.Show(ex.Message);
                        else if (ex is global::PririLorExport.UploadClient.AccessDeniedException)
                            global::System.Windows.MessageBox.Show("Upload modelinstillinger er med en anden bruger.");
                        else
                            global::System.Windows.MessageBox.Show("Der skete tilsyneladende en fejl ved hentning af indstillinger");
                        return;
                    }
                }
                // qdn is assigned last, just before Ready, so it holds the GUID generated above
                // when no name was returned.
                this.Options.qdn = uploadId;
                this.Ready();
            }
        }

        /// <summary>
        /// Clears the site list and disables the combo box before queuing the background load, so
        /// old sites are not shown while loading. The worker sets SitesEnabled back to true when it
        /// finishes.
        /// </summary>
        public void LoadSites()
        {
            this.GetViewModel().Sites = new global::System.Collections.Generic.List<object>();
            this.GetViewModel().SitesEnabled = false;
            global::System.Threading.ThreadPool.QueueUserWorkItem(new global::System.Threading.WaitCallback(this.GetViewModel().LoadSitesWorker), (object) this.Dispatcher);
        }

        protected void RaiseStatusUpdated(object sender, global::PririLorExport.UploadPage.StatusEventArgs e)
        {
            if (this.StatusUpdated != null)
                this.StatusUpdated((object) this, e);
        }

        /// <summary>
        /// Forwards the view model's changed notification with the view model's sender and
        /// arguments, which RaiseChanged passes as null.
        /// </summary>
        private void OnViewModelChanged(object sender, global::System.EventArgs e)
        {
            if (this.NextEnabledChanged != null)
                this.NextEnabledChanged(sender, e);
        }

        /// <summary>
        /// Resets everything below the site and disables Next before loading. This keeps stale
        /// buildings or models selectable while the new building list is loading. The worker reads
        /// SelectedSite when it runs, not the value from this event.
        /// </summary>
        private void OnSiteSelectionChanged(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.GetViewModel().Buildings = new global::System.Collections.Generic.List<global::Building>();
            this.GetViewModel().BuildingsEnabled = false;
            this.GetViewModel().BuildingModels = new global::System.Collections.Generic.List<global::ModelItem2>();
            this.GetViewModel().BuildingModelsEnabled = false;
            this.GetViewModel().NextEnabled = false;
            global::System.Threading.ThreadPool.QueueUserWorkItem(new global::System.Threading.WaitCallback(this.GetViewModel().LoadBuildingsWorker));
        }

        /// <summary>
        /// Clears the model list, resets Options.KeepOrigin and disables Next before queuing the
        /// model load for the newly selected building.
        /// </summary>
        private void OnBuildingSelectionChanged(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.GetViewModel().BuildingModels = new global::System.Collections.Generic.List<global::ModelItem2>();
            this.GetViewModel().BuildingModelsEnabled = false;
            this.Options.KeepOrigin = false;
            this.GetViewModel().NextEnabled = false;
            global::System.Threading.ThreadPool.QueueUserWorkItem(new global::System.Threading.WaitCallback(this.GetViewModel().LoadBuildingModels));
        }

        /// <summary>
        /// Acts only when something was newly selected. When a new ItemsSource clears the
        /// selection, AddedItems is empty and no settings request is made.
        /// </summary>
        private void OnModelSelectionChanged(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
                global::System.Threading.ThreadPool.QueueUserWorkItem(new global::System.Threading.WaitCallback(this.GetViewModel().RefreshExportSettings));
        }

        /// <summary>
        /// Opens the target returned by the localizer for this key through the shell, with
        /// Process.Start.
        /// </summary>
        private void OnHelpLinkClick(object sender, global::System.Windows.RoutedEventArgs e)
        {
            global::System.Diagnostics.Process.Start(global::PririLorExport.Localizer.GetString(-587958662));
        }

        /// <summary>
        /// Saves the new-upload preference in the user config before invoking Completed. The
        /// delegate is copied to a local so the null check and the call see the same value.
        /// </summary>
        private void OnNewUploadLinkClick(object sender, global::System.Windows.RoutedEventArgs e)
        {
            global::Calbedex.Plugins.Core.Config.UserConfig.SetProperty<bool>(config => config.UseNewUpload, true);
            global::System.Action completed = this.Completed;
            if (completed == null)
                return;
            completed();
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
                return;
            this.contentLoaded = true;
            var resourceLocator = new global::System.Uri(global::PririLorExport.Localizer.GetString(-587958612), global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent((object) this, resourceLocator);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal global::System.Delegate CreateHandler(global::System.Type delegateType, string handler) => global::System.Delegate.CreateDelegate(delegateType, (object) this, handler);

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Connection IDs 1 and 2 attach the two hyperlinks; 3 to 5 attach the site, building
            // and model combo boxes to their cascading handlers. Any other ID only sets
            // contentLoaded.
            switch (connectionId)
            {
                case 1:
                    ((global::System.Windows.Documents.Hyperlink) target).Click += this.OnHelpLinkClick;
                    break;
                case 2:
                    ((global::System.Windows.Documents.Hyperlink) target).Click += this.OnNewUploadLinkClick;
                    break;
                case 3:
                    ((global::System.Windows.Controls.ComboBox) target).SelectionChanged += this.OnSiteSelectionChanged;
                    break;
                case 4:
                    ((global::System.Windows.Controls.ComboBox) target).SelectionChanged += this.OnBuildingSelectionChanged;
                    break;
                case 5:
                    ((global::System.Windows.Controls.ComboBox) target).SelectionChanged += this.OnModelSelectionChanged;
                    break;
                default:
                    this.contentLoaded = true;
                    break;
            }
        }
    }
}

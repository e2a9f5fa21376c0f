/*
 * Drives one page of a wizard where the user picks a site, then a building, then a building model,
 * and then hands the choices to the shared Options object. The code-behind creates an
 * ExportViewModel and reacts to combo box changes by clearing the lower lists and queuing the
 * matching view model worker on the thread pool. Each worker fetches data over the ViewApi RPC,
 * puts a hint entry in front when useful, preselects the item saved in the export settings, and
 * enables its list. OnNext checks the chosen model, asks the server to confirm the selection,
 * copies the IDs into Options, and only then raises Completed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PluginCore;
using PluginCore.RPC;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;

namespace Garmeza.Views
{
    /// <summary>
    /// Interaction logic for Export.xaml
    /// </summary>
    public sealed partial class Export : UserControl, IWizardPage, IExportSettingsContext
    {
        /// <summary>
        /// This readonly field is never assigned in the constructor, so it keeps its default and
        /// AllowNextClick always returns false.
        /// </summary>
        readonly bool allowNextClick;

        /// <summary>
        /// Outside design mode, creates the view model and passes its
        /// TriggerBuildingModelsPopulated event on as NextEnabledChanged, so the wizard host reads
        /// NextEnabled again whenever the view model changes it.
        /// </summary>
        public Export()
        {
            this.InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var context = new ExportViewModel();
                DataContext = context;
                // The handler is attached to the view model created here; a view model later set
                // through SetContextViewModel does not get this handler.
                GetContextViewModel().TriggerBuildingModelsPopulated += (x, y) =>
                {
                    if (NextEnabledChanged != null) NextEnabledChanged(x, y);
                };
            }
        }

        public event PageCompletedHandler Completed;

        public event EventHandler NextEnabledChanged;

        /// <summary>
        /// This is a public delegate field rather than an event, so outside code can also assign it
        /// directly; OnTriggerValidationChanged raises it with this control as sender.
        /// </summary>
        public EventHandler<TriggerValidationChangedEventArgs> TriggerValidationChanged;

        public Options Options
        {
            get { return GetContextViewModel().Options; }
            // The setter does nothing while no view model is attached, which happens in design
            // mode; the getter has no such check.
            set
            {
                if (GetContextViewModel() != null)
                    GetContextViewModel().Options = value;
            }
        }

        public void OnActivate()
        {
        }

        public string Title { get { return ""; } }

        public ExportViewModel GetContextViewModel()
        {
            // A direct cast, so a DataContext of any other type throws; when DataContext is null
            // it returns null.
            return (ExportViewModel)DataContext;
        }

        public void SetContextViewModel(ExportViewModel viewModel)
        {
            DataContext = viewModel;
        }

        public bool NextEnabled { get { return GetContextViewModel().NextEnabled; } }

        public bool AllowNextClick { get { return allowNextClick; } }

        public void OnDeactivate()
        {
        }

        /// <summary>
        /// Ends without raising Completed, so the wizard stays on this page, when there is no
        /// listener, the model does not match, the server rejects the selection, the user answers
        /// No, or the upload info request fails.
        /// </summary>
        public void OnNext()
        {
            if (Completed == null)
                return;

            // The casts assume a real site, building and model item are selected; the hint entries
            // are other types, which is why NextEnabled stays false until an
            // ExportBuildingModelItem is chosen.
            ViewSite site = (ViewSite)GetContextViewModel().SelectedSite;
            int siteID = site.ID;
            string proxyUrl = site.ProxyUrl;
            int adminSiteRightsID = site.AdminSiteRightsID;
            ViewBuilding building = (ViewBuilding)GetContextViewModel().SelectedBuilding;
            int buildingID = building.BuildingID;
            int baseID = building.BaseID;
            var modelItem = (ExportViewModel.ExportBuildingModelItem)GetContextViewModel().SelectedModelItem;
            // The blank entry added by buildingModelsFrmBuilding has a null item, so it maps to
            // model ID 0 and no main upload ID.
            int buildingModelID = modelItem.item == null ? 0 : modelItem.item.ID;
            string mainUploadExternalId = modelItem.item == null ? null : modelItem.item.MainUpload?.ExternalID;

            // Stops when the chosen model already has a main upload whose external ID differs from
            // the current model name; a model with no upload passes this check because its ID is
            // null.
            if (mainUploadExternalId != null && mainUploadExternalId != GetContextViewModel().modelName)
            {
                MessageBox.Show("");
                return;
            }

            ViewApi rpc = GetContextViewModel().Options.getViewApi();
            // A null selection means the server refused; the user is told through the Notifier and
            // no Options are changed.
            BuildingModelSelection selection = rpc.SelectBuildingModel(siteID, buildingID, buildingModelID, GetContextViewModel().modelName, GetContextViewModel().regionID);
            if (selection == null)
            {
                Notifier.Message message = Notifier.GetInstance().CreateMessage("", null, false, false);
                Notifier.GetInstance().Show(message, null);
                return;
            }

            string externalId = selection.BuildingModelExternalId;
            // A blank external ID is treated the same as a missing one. For example "  " becomes
            // null, so the next line creates a new GUID, and Options.BuildingModelExternalId is
            // set to null.
            if (externalId != null && externalId.Trim() == string.Empty)
                externalId = null;
            string exportGuid = externalId ?? Guid.NewGuid().ToString();

            DrawingExportSettings drawingSettings = rpc.GetDrawingExportSettings(buildingID, buildingModelID);
            // The geometry selection from the server is written into Options before the
            // confirmation dialog below is shown.
            if (drawingSettings.BuildingModel?.MainUpload?.GeometrySelection != null)
                Options.SetGeometrySelection(drawingSettings.BuildingModel.MainUpload.GeometrySelection);

            // The server decides whether a Yes/No question is shown; answering No leaves the IDs
            // below unset.
            if (selection.ShowMsgBox)
            {
                MessageBoxResult result = MessageBox.Show(selection.DisplayMessage, selection.Title, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No)
                    return;
            }

            Options.SiteID = siteID;
            Options.ProxyUrl = proxyUrl;
            Options.AdminSiteRightsID = adminSiteRightsID;
            Options.BuildingID = buildingID;
            Options.BaseID = baseID;
            Options.BuildingModelID = buildingModelID;
            Options.BuildingModelExternalId = externalId;
            Options.MainUploadExternalId = mainUploadExternalId;
            Options.BuildingModelName = modelItem.Name;

            // Upload info is fetched only when an access token exists; any exception shows a
            // message and returns, so Completed is not raised.
            if (!string.IsNullOrWhiteSpace(Options.AccessToken))
            {
                try
                {
                    UploadClient client = new UploadClient(Options.ServerUrl, 0, Options.AccessToken);
                    Options.UploadInfo = client.GetUploadInfo(adminSiteRightsID, buildingModelID);
                }
                catch (Exception ex)
                {
                    if (ex is UploadClient.ClientException)
                        MessageBox.Show(ex.Message);
                    if (ex is UploadClient.AuthorizationException)
                        MessageBox.Show("");
                    else
                        MessageBox.Show("");
                    return;
                }
            }

            // The export GUID is set last, just before Completed, so listeners see every field
            // already filled in.
            Options.ExportGuid = exportGuid;
            Completed();
        }

        /// <summary>
        /// Clears and disables the site list first, so it stays empty and disabled until the worker
        /// sets SitesEnabled at the end of ExportViewModel.Initialize. The Dispatcher is passed as
        /// the worker's state.
        /// </summary>
        public void Initialize()
        {
            GetContextViewModel().Sites = new List<Object>();
            GetContextViewModel().SitesEnabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetContextViewModel().Initialize), Dispatcher);
        }

        protected void OnTriggerValidationChanged(object sender, TriggerValidationChangedEventArgs e)
        {
            EventHandler<TriggerValidationChangedEventArgs> handler = TriggerValidationChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Opens the help page with the shell's default handler for the address.
        /// </summary>
        void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://docs.example/export.htm#u-value-validation");
        }


        /// <summary>
        /// Changing the site clears and disables the building and model lists and turns Next off
        /// before the buildings are loaded in the background, so no stale building or model can be
        /// chosen while the load runs.
        /// </summary>
        private void siteCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetContextViewModel().Buildings = new List<Object>();
            GetContextViewModel().BuildingsEnabled = false;
            GetContextViewModel().BuildingModels = new List<Object>();
            GetContextViewModel().BuildingModelsEnabled = false;
            GetContextViewModel().NextEnabled = false; // Only enabled once an entry valid to be exported is selected
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetContextViewModel().buildingsFrmSite));
        }

        /// <summary>
        /// Same reset as for the site, one level lower; it also clears RevitModelRequired in
        /// Options before the models are reloaded.
        /// </summary>
        private void buildingCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetContextViewModel().BuildingModels = new List<Object>();
            GetContextViewModel().BuildingModelsEnabled = false;
            Options.RevitModelRequired = false;
            GetContextViewModel().NextEnabled = false; // Only enabled once an entry valid to be exported is selected
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetContextViewModel().buildingModelsFrmBuilding));
        }

        /// <summary>
        /// Skips events that only remove items, for example when the list is replaced, so settings
        /// are generated only when a new item is selected.
        /// </summary>
        private void modelCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedEventArgs se = e;
            if (se.AddedItems.Count > 0)
            {
                bool result = ThreadPool.QueueUserWorkItem(new WaitCallback(GetContextViewModel().generateExportSettings));
            }
        }

        /// <summary>
        /// Carries a message with TriggerValidationChanged; Message has no default value and stays
        /// null until it is set.
        /// </summary>
        public sealed class TriggerValidationChangedEventArgs : EventArgs
        {
            string _message;
            public string Message { get { return _message; } set { _message = value; } }
        }

        /// <summary>
        /// Holds the lists, selections and enabled flags bound by the view. Its worker methods run
        /// on thread pool threads and set these properties, and each setter raises a change
        /// notification only when the value really changes.
        /// </summary>
        public sealed class ExportViewModel : UserControlViewModel, IExportSettingsContext
        {

            #region Backing fields

            List<Object> _sites;
            string _accountRestrictions;
            List<Object> _buildings;
            List<Object> _buildingmodels;
            bool _sitesEnabled;
            bool _buildingsEnabled;
            bool _buildingModelsEnabled;
            object _selectedSite;
            object _selectedBuilding;
            object _selectedModelItem;
            ExportSettings _settings;
            string _message;

            #endregion
            /// <summary>
            /// CreateOperation captures the synchronization context that is current when the view
            /// model is built. The view model is built in the Export constructor, so Post later
            /// runs the populated event on that context rather than on the worker thread.
            /// </summary>
            AsyncOperation backgroundAsyncOperation = AsyncOperationManager.CreateOperation(null);
            private Options _options;
            /// <summary>
            /// Set from Options in Initialize and then reused by every GetExportSettings call,
            /// SelectBuildingModel and the upload ID check in OnNext.
            /// </summary>
            public string modelName;
            public string regionID;

            public Options Options { get { return _options; } set { _options = value; } }

            public event EventHandler TriggerBuildingModelsPopulated;

            public ExportViewModel()
            {
                _sites = new List<Object>();
                _buildings = new List<Object>();
                _buildingmodels = new List<Object>();
            }

            public List<Object> Sites { get { return _sites; } set { if (_sites == value) return; _sites = value; OnPropertyChanged("Sites"); } }

            public string AccountRestrictions { get { return _accountRestrictions; } set { if (_accountRestrictions == value) return; _accountRestrictions = value; OnPropertyChanged("AccountRestrictions"); } }

            public List<Object> Buildings { get { return _buildings; } set { if (_buildings == value) return; _buildings = value; OnPropertyChanged("Buildings"); } }

            public List<Object> BuildingModels { get { return _buildingmodels; } set { if (_buildingmodels == value) return; _buildingmodels = value; OnPropertyChanged("BuildingModels"); } }

            public bool SitesEnabled { get { return _sitesEnabled; } set { if (_sitesEnabled == value) return; _sitesEnabled = value; OnPropertyChanged("SitesEnabled"); } }

            public bool BuildingsEnabled { get { return _buildingsEnabled; } set { if (_buildingsEnabled == value) return; _buildingsEnabled = value; OnPropertyChanged("BuildingsEnabled"); } }

            public bool BuildingModelsEnabled { get { return _buildingModelsEnabled; } set { if (_buildingModelsEnabled == value) return; _buildingModelsEnabled = value; OnPropertyChanged("BuildingModelsEnabled"); } }

            public ExportSettings ExportSettings { get { return _settings; } set { if (_settings == value) return; _settings = value; OnPropertyChanged("ExportSettings"); } }

            bool _nextEnabled;
            /// <summary>
            /// Besides NextEnabled it notifies PreviousEnabled and posts
            /// TriggerBuildingModelsPopulated. Because of the equality check, the post happens only
            /// when the flag actually flips.
            /// </summary>
            public bool NextEnabled { get { return _nextEnabled; } set { if (_nextEnabled == value) return; _nextEnabled = value; OnPropertyChanged("NextEnabled"); OnPropertyChanged("PreviousEnabled"); backgroundAsyncOperation.Post(delegate { OnTriggerBuildingModelsPopulated(); }, null); } }

            public object SelectedSite { get { return _selectedSite; } set { if (_selectedSite == value) return; _selectedSite = value; OnPropertyChanged("SelectedSite"); } }

            public object SelectedBuilding { get { return _selectedBuilding; } set { if (_selectedBuilding == value) return; _selectedBuilding = value; OnPropertyChanged("SelectedBuilding"); } }

            /// <summary>
            /// Also notifies NextEnabled, though the value itself is only recomputed later in
            /// generateExportSettings.
            /// </summary>
            public object SelectedModelItem { get { return _selectedModelItem; } set { if (_selectedModelItem == value) return; _selectedModelItem = value; OnPropertyChanged("SelectedModelItem"); OnPropertyChanged("NextEnabled"); } }

            public string Message { get { return _message; } set { if (_message == value) return; _message = value; OnPropertyChanged("Message"); } }

            /// <summary>
            /// Runs on a worker thread. SitesEnabled is set at the end even after a logged
            /// exception, so the site list is never left disabled.
            /// </summary>
            internal override void Initialize(object state)
            {
                ExportSettings settings = null;
                modelName = Options.modelName;
                regionID = RegionHelper.GetRegionID(Options.platform);
                ViewApi rpc = Options.getViewApi();
                try
                {
                    try
                    {
                        // Site 0 and model 0 ask for settings that belong to no site; a failure is
                        // swallowed and leaves settings null, so no site is preselected from them.
                        settings = rpc.GetExportSettings(0, modelName, regionID, 0);
                    }
                    catch (Exception) { }
                    ExportSettings = settings;

                    var uiSites = new List<object>();
                    List<ViewSite> sites;
                    try
                    {
                        sites = rpc.GetSites();

                        // A hint is put first when there are several sites or none. A single site
                        // is not given one, so that site becomes uiSites[0] and is selected by
                        // default.
                        if (sites.Count > 1)
                            uiSites.Add(new NotSelectedHint<string>(""));
                        else if (sites.Count == 0)
                            uiSites.Add(new NotSelectedHint<string>(""));

                        uiSites.AddRange(sites);
                    }
                    catch (Exception)
                    {
                        uiSites.Add(new NotSelectedHint<string>(""));
                    }

                    // Every path above leaves at least one entry, so index 0 exists. A site whose
                    // ID matches the saved SelectedSiteID wins over that default.
                    object valueToSelect = uiSites[0];
                    // select same site as in config xml
                    if (settings != null && settings.SelectedSiteID != 0)
                        foreach (object obj in uiSites)
                            if (obj is ViewSite && ((ViewSite)obj).ID == settings.SelectedSiteID)
                            {
                                valueToSelect = (ViewSite)obj;
                                break;
                            }


                    // Puts the site's distinct application names in front of its display name,
                    // joined by "/" and followed by an arrow, after renaming some of them with the
                    // replacements below. Hint entries are skipped.
                    foreach (object item in uiSites)
                    {
                        ViewSite site = item as ViewSite;
                        if (site == null)
                            continue;
                        StringBuilder sb = new StringBuilder();
                        foreach (var application in site.Applications.Distinct())
                        {
                            if (sb.Length > 0)
                                sb.Append("/");
                            string names = application.ToString().Replace("LinksPro", "LinkPro").Replace("LinkSB", "SB Connections").Replace("LinkTube", "Alrira Connections");
                            sb.Append(names);
                        }
                        if (sb.Length > 0)
                        {
                            site.Name = sb + " → " + site.Name;
                        }
                    }

                    SelectedSite = valueToSelect;
                    Sites = uiSites;
                    if (settings != null)
                    {
                        AccountRestrictions = settings.ModelConflictMessage;
                    }
                }
                catch (Exception ex) { Global.LogException(ex, rpc); }
                SitesEnabled = true;
            }

            /// <summary>
            /// Worker method for filling viewDataSource with buildings in selected site.
            /// Enables buildingComboBox when finished.
            /// </summary>
            internal void buildingsFrmSite(object state)
            {
                // Returns while a hint is selected; BuildingsEnabled then stays false, because the
                // selection handler has already cleared it.
                if (!(SelectedSite is ViewSite))
                    return;

                ViewSite site = (ViewSite)SelectedSite;

                ViewApi rpc = Options.getViewApi();
                ExportSettings _exSettings = null;
                try
                {
                    _exSettings = rpc.GetExportSettings(site.ID, modelName, regionID, 0);
                }
                catch { ; }

                // The settings for the chosen site replace the earlier ones, even with null after
                // a failed call, so later preselection uses this site only.
                ExportSettings = _exSettings;
                if (ExportSettings != null)
                {
                    AccountRestrictions = ExportSettings.ModelConflictMessage;
                }

                List<ViewBuilding> buildingData;

                try
                {
                    buildingData = rpc.GetBuildings(site.ID);
                }
                catch
                {
                    buildingData = null;
                }

                List<object> buildings = new List<object>();

                // A failed call gets its own hint; otherwise the hint rules match the site list,
                // so a single building is selected by default.
                if (buildingData == null)
                {
                    buildings.Add(new NotSelectedHint<string>(""));
                }
                else
                {
                    if (buildingData.Count > 1)
                        buildings.Add(new NotSelectedHint<string>(""));
                    else if (buildingData.Count == 0)
                        buildings.Add(new NotSelectedHint<string>(""));

                    buildings.AddRange(buildingData);
                }

                // The list always has an entry at index 0; a building matching the saved
                // SelectedBuildingID replaces this default.
                Object ssel = buildings[0];
                if (_exSettings != null && _exSettings.SelectedBuildingID != 0)
                    foreach (object obj in buildings)
                        if (obj is ViewBuilding && ((ViewBuilding)obj).BuildingID == _exSettings.SelectedBuildingID)
                        {
                            ssel = (ViewBuilding)obj;
                            break;
                        }

                SelectedBuilding = ssel;
                Buildings = buildings;

                BuildingsEnabled = true;
            }

            /// <summary>
            /// Worker method for filling viewDataSource with models in selected building (in selected site)
            /// Enables modelComboBox when finished.
            /// </summary>
            internal void buildingModelsFrmBuilding(object state)
            {
                if (!(SelectedBuilding is ViewBuilding))
                    return;

                ViewBuilding selectedBuilding = (ViewBuilding)SelectedBuilding;

                ViewApi rpc = Options.getViewApi();
                List<ViewBuildingModel> buildingModelData = null;

                try
                {
                    buildingModelData = rpc.GetBuildingModels(selectedBuilding.BuildingID);
                }
                catch
                {
                    buildingModelData = null;
                }

                try
                {
                    // Levels data is loaded on its own; if it fails, the error is logged and the
                    // models are still listed.
                    Options.SetLevelsData(rpc.GetBuildingInfo(selectedBuilding.BuildingID, null).LevelsAllowed);
                }
                catch (Exception ex) { Global.LogException(ex, rpc); }

                List<object> buildingModels = new List<object>();
                object ssel = null;

                if (buildingModelData == null)
                {
                    buildingModels.Add(new ModelSelectionHint<string>(""));
                }
                else
                {
                    List<ExportBuildingModelItem> items = new List<ExportBuildingModelItem>();
                    foreach (var buildingModel in buildingModelData)
                    {
                        ExportBuildingModelItem item = new ExportBuildingModelItem()
                        {
                            item = buildingModel,
                            FileName = buildingModel.MainUpload != null ? buildingModel.MainUpload.FileName : null,
                            Name = buildingModel.Name,
                            Surroundings = buildingModel.Surroundings
                        };

                        // A model with no main upload file is shown with an empty file name. The
                        // first such model becomes the default selection, before the saved ID is
                        // checked.
                        if (string.IsNullOrEmpty(item.FileName))
                        {
                            item.FileName = "";
                            if (ssel == null)
                                ssel = item;
                        }
                        SetFileNameBasedOnCurrentFileName(item, false); // to fix name for combo box
                        items.Add(item);
                    }
                    // The hint is added only when the building has models.
                    if (items.Count > 0)
                        buildingModels.Add(new ModelSelectionHint<string>(""));


                    // Adds a blank entry with a null item when no item's FileName equals regionID.
                    // For an empty building, All is true, so the list becomes just this entry.
                    if (items.All(item => item.FileName != regionID))
                        buildingModels.Add(new ExportBuildingModelItem() { FileName = "", Name = null, Surroundings = false, item = null });

                    buildingModels.AddRange(items);
                }

                // With no upload-less model found, the first entry is the default, and the list is
                // never empty here. Example: two uploaded models give hint, blank entry, model A,
                // model B, and the hint is selected.
                if (ssel == null)
                    ssel = buildingModels[0];

                // A model matching the saved SelectedModelID overrides both defaults above; the
                // blank entry is skipped because its item is null.
                if (ExportSettings != null && ExportSettings.SelectedModelID != 0)
                    foreach (object obj in buildingModels)
                        if (obj is ExportBuildingModelItem && ((ExportBuildingModelItem)obj).item != null && ((ExportBuildingModelItem)obj).item.ID == ExportSettings.SelectedModelID)
                        {
                            ssel = (ExportBuildingModelItem)obj;
                            break;
                        }

                SelectedModelItem = ssel;
                BuildingModels = buildingModels;
                BuildingModelsEnabled = true;

                // Called directly on this worker thread, so NextEnabled and the account
                // restrictions match the preselected item without waiting for a selection event.
                generateExportSettings(null);
            }

            private void OnTriggerBuildingModelsPopulated()
            {
                EventHandler handler = TriggerBuildingModelsPopulated;
                if (handler != null)
                {
                    handler(null, null);
                }
            }

            /// <summary>
            /// With forExport false it adds the separator and Name to FileName for display. With
            /// forExport true it first cuts FileName at the first separator. A null Name also
            /// passes the check, and concatenation treats it as empty.
            /// </summary>
            internal static void SetFileNameBasedOnCurrentFileName(ExportBuildingModelItem vbmi, bool forExport)
            {
                string separator = "";
                // The single & evaluates Contains even when forExport is false.
                if (vbmi.FileName.Contains(separator) & forExport)
                    vbmi.FileName = vbmi.FileName.Substring(0, vbmi.FileName.IndexOf(separator));
                if (vbmi.Name != "" && vbmi.Name != String.Empty)
                    vbmi.FileName = vbmi.FileName + separator + vbmi.Name;
            }

            internal void generateExportSettings(object state)
            {
                ViewApi rpc = Options.getViewApi();
                // Any ExportBuildingModelItem enables Next, including the blank entry with a null
                // item; hint entries do not.
                NextEnabled = SelectedModelItem is ExportBuildingModelItem;
                ViewBuildingModel selectedBuildingModel = NextEnabled ? ((ExportBuildingModelItem)SelectedModelItem).item : null;
                ViewSite selectedSite = SelectedSite as ViewSite;

                ExportSettings exSettings = null;
                try
                {
                    // Missing site or model become ID 0. On failure the restrictions text is reset
                    // and ExportSettings becomes null.
                    exSettings = rpc.GetExportSettings(selectedSite?.ID ?? 0, modelName, regionID, selectedBuildingModel?.ID ?? 0);
                }
                catch
                {
                    AccountRestrictions = "";
                }
                ExportSettings = exSettings;
                if (exSettings != null)
                {
                    AccountRestrictions = exSettings.ModelConflictMessage;
                }
            }

            #region Nested type: ExportModelItem

            /// <summary>
            /// Wraps a building model for the model combo box. A null item marks the blank entry,
            /// which OnNext turns into model ID 0.
            /// </summary>
            public sealed class ExportBuildingModelItem
            {
                private string _fileName;

                /// <summary>
                /// Undefined if ViewBuildingModel is null.
                /// </summary>
                public bool Surroundings;

                /// <summary>
                /// Undefined if ViewBuildingModel is null.
                /// </summary>
                public string Name;

                public ViewBuildingModel item;

                public string FileName
                {
                    get { return _fileName; }
                    set { _fileName = value; }
                }
            }
            #endregion

        }
    }
}

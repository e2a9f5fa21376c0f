/*
 * The page's nested types: its close-request event args and SelectionViewModel, which holds the
 * site, building and model lists, their selections and enabled flags, and raises change
 * notifications through __n63e15da51083ea8dca112af9 using resource-string names. Loading runs as a
 * chain on thread-pool threads queued by the page. __n97c65110dfcba1f656aa96ce loads sites and the
 * initial export settings, LoadBuildings loads buildings for SelectedSite, and LoadBuildingModels
 * loads models for SelectedBuilding and then calls UpdateExportSettings, which sets NextEnabled.
 * Every step gets its ExportService from Options.lyy(), so Options must be assigned before any
 * load runs. Each loader prefixes its list with a message or notice item, and restores a saved
 * selection by ID when the export settings name one.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;

namespace BuildPreview
{
    public sealed partial class BuildingSelectionPage
    {
        /// <summary>
        /// Carries a message with a close request. The page re-raises it through
        /// ClosePageRequested.
        /// </summary>
        public sealed class CloseRequestEventArgs : EventArgs
        {
            public string Message
            {
                 get;
                 set;
            }
        }

        /// <summary>
        /// The view model for the page for selecting site and building and model geometry.
        /// </summary>
        public sealed class SelectionViewModel : SelectionModelBase, IViewModel
        {
            /// <summary>
            /// Captured when the view model is constructed, so it is bound to the constructing
            /// thread's synchronization context. NextEnabled posts its event through it, so
            /// handlers run on that context even when the setter runs on a pool thread.
            /// </summary>
            private System.ComponentModel.AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            /// <summary>
            /// Sites, buildings and buildingModels hold mixed items: message or notice entries
            /// alongside ViewSite, ViewBuilding or ModelItem objects. Consumers must type-check
            /// before casting.
            /// </summary>
            private List<object> sites;

            private List<object> buildings;

            private List<object> buildingModels;

            private object selectedSite;

            private object selectedBuilding;

            private object selectedModelItem;

            private bool sitesEnabled;

            private bool buildingsEnabled;

            private bool buildingModelsEnabled;

            private bool nextEnabled;

            private string accountRestrictions;

            private string message;

            private ExportSettings currentExportSettings;

            /// <summary>
            /// Invoked only through asyncOperation.Post in the NextEnabled setter. Subscribers are
            /// managed with AddNextEnabledChanged and RemoveNextEnabledChanged.
            /// </summary>
            private System.EventHandler nextEnabledChanged;

            private BuildingInfo options;

            /// <summary>
            /// ModelId and ModelFileName are filled from Options by __n97c65110dfcba1f656aa96ce.
            /// Every hqk call uses them, LoadBuildingModels compares against ModelFileName, and the
            /// page compares against ModelId.
            /// </summary>
            public string ModelId;

            public string ModelFileName;

            public BuildingInfo Options
            {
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
            /// Available sites
            /// </summary>
            public List<object> Sites
            {
                get
                {
                    
                    return sites;
                }
                set
                {
                    
                    // The comparison is by reference, so a notification fires only when a new list
                    // instance is assigned. Adding to the current list would not notify, which is
                    // why every loader builds a fresh list and then assigns it.
                    if (sites != value)
                    {
                        sites = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587994252));
                    }
                }
            }

            /// <summary>
            /// Restrictions about what geometry can be uploaded to the selected site
            /// </summary>
            public string AccountRestrictions
            {
                get
                {
                    
                    return accountRestrictions;
                }
                set
                {
                    
                    // String comparison is by value, so assigning identical text does not
                    // re-notify.
                    if (accountRestrictions != value)
                    {
                        accountRestrictions = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587994264));
                    }
                }
            }

            /// <summary>
            /// Available buildings for the selected site
            /// </summary>
            public List<object> Buildings
            {
                get
                {
                    
                    return buildings;
                }
                set
                {
                    
                    if (buildings != value)
                    {
                        buildings = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992934));
                    }
                }
            }

            /// <summary>
            /// Available building models for the selected building.
            /// Note, the results might contain a user message note at index 0.
            /// </summary>
            public List<object> BuildingModels
            {
                get
                {
                    
                    return buildingModels;
                }
                set
                {
                    
                    // As with Sites, only a new list instance raises a change notification.
                    if (buildingModels != value)
                    {
                        buildingModels = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992950));
                    }
                }
            }

            /// <summary>
            /// If true, selecting a site is allowed
            /// </summary>
            public bool SitesEnabled
            {
                get
                {
                    
                    return sitesEnabled;
                }
                set
                {
                    
                    if (sitesEnabled != value)
                    {
                        sitesEnabled = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992921));
                    }
                }
            }

            /// <summary>
            /// If true, selecting a building is allowed
            /// </summary>
            public bool BuildingsEnabled
            {
                get
                {
                    
                    return buildingsEnabled;
                }
                set
                {
                    
                    if (buildingsEnabled != value)
                    {
                        buildingsEnabled = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992878));
                    }
                }
            }

            /// <summary>
            /// If true, selecting a building model is allowed
            /// </summary>
            public bool BuildingModelsEnabled
            {
                get
                {
                    
                    return buildingModelsEnabled;
                }
                set
                {
                    
                    if (buildingModelsEnabled != value)
                    {
                        buildingModelsEnabled = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992887));
                    }
                }
            }

            /// <summary>
            /// Export settings returned by the service for the current selection.
            /// </summary>
            public Calbedex.Plugins.Core.RPC.ExportSettings ExportSettings
            {
                get
                {
                    
                    return currentExportSettings;
                }
                set
                {
                    
                    // Compared by reference; assigning null after a failed service call clears the
                    // settings and notifies.
                    if (currentExportSettings != value)
                    {
                        currentExportSettings = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992851));
                    }
                }
            }

            /// <summary>
            /// If true, next-button in ui is enable
            /// </summary>
            public bool NextEnabled
            {
                get
                {
                    
                    return nextEnabled;
                }
                set
                {
                    
                    // Only an actual change notifies. It raises two property notifications and
                    // then posts nextEnabledChanged with null sender and args. Because the event
                    // is posted rather than invoked, it runs later on the captured context.
                    if (nextEnabled != value)
                    {
                        nextEnabled = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587993062));
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587993074));
                        asyncOperation.Post(delegate
                        {
                            System.EventHandler eventHandler = nextEnabledChanged;
                            if (eventHandler != null)
                            {
                                eventHandler(null, null);
                            }
                        }, null);
                    }
                }
            }

            /// <summary>
            /// Selected site
            /// </summary>
            public object SelectedSite
            {
                get
                {
                    
                    return selectedSite;
                }
                set
                {
                    
                    // The loaders assign the selection before the list that contains it.
                    if (selectedSite != value)
                    {
                        selectedSite = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587993024));
                    }
                }
            }

            /// <summary>
            /// Selected building
            /// </summary>
            public object SelectedBuilding
            {
                get
                {
                    
                    return selectedBuilding;
                }
                set
                {
                    
                    if (selectedBuilding != value)
                    {
                        selectedBuilding = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587993045));
                    }
                }
            }

            /// <summary>
            /// Selected building model item
            /// </summary>
            public object SelectedModelItem
            {
                get
                {
                    
                    return selectedModelItem;
                }
                set
                {
                    
                    // One change raises notifications for two property names.
                    if (selectedModelItem != value)
                    {
                        selectedModelItem = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587993022));
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992966));
                    }
                }
            }

            public string Message
            {
                get
                {
                     return message;
                }
                set
                {
                    if (message != value)
                    {
                        message = value;
                        __n63e15da51083ea8dca112af9(ResourceStrings.GetString(1587992980));
                    }
                }
            }

            /// <summary>
            /// Lists start empty rather than null, so bindings see empty collections before the
            /// first load.
            /// </summary>
            public SelectionViewModel()
            {
                 sites = new List<object>();
                 buildings = new List<object>();
                 buildingModels = new List<object>();
            }

            /// <summary>
            /// Lock-free subscribe. The loop retries the CompareExchange until no other thread has
            /// changed the delegate between reading it and writing it.
            /// </summary>
            public void AddNextEnabledChanged(System.EventHandler handler)
            {
                
                System.EventHandler eventHandler = nextEnabledChanged;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value = (System.EventHandler)Delegate.Combine(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }

            /// <summary>
            /// Same retry loop using Delegate.Remove. Removing an absent handler leaves the list
            /// unchanged.
            /// </summary>
            public void RemoveNextEnabledChanged(System.EventHandler handler)
            {
                
                System.EventHandler eventHandler = nextEnabledChanged;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value = (System.EventHandler)Delegate.Remove(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }

            /// <summary>
            /// Runs on a pool thread. It fetches general export settings, builds the site list with
            /// a header message, picks a default or saved site, prefixes site names with their
            /// application types, and publishes the results.
            /// </summary>
            internal override void __n97c65110dfcba1f656aa96ce(object state)
            {
                Calbedex.Plugins.Core.RPC.ExportSettings exportSettings = null;
                ModelId = Options.lxa;
                ModelFileName = Encryptor.hwf(Options.lwz);
                ExportService exportService = Options.lyy();
                try
                {
                    exportSettings = null;
                    try
                    {
                        // Site 0 and model 0 request settings with no selection. A failure is
                        // swallowed and leaves exportSettings null.
                        exportSettings = exportService.hqk(0, ModelId, ModelFileName, 0);
                    }
                    catch (Exception)
                    {
                    }
                    ExportSettings = exportSettings;
                    List<object> list = new List<object>();
                    List<ViewSite> list2;
                    try
                    {
                        list2 = exportService.hqp();
                        // More than one site gets a prompt item first, and zero sites gets a
                        // notice. Exactly one site gets no header, so that site sits at index 0.
                        // For example, 3 sites give a 4-item list with the message at index 0.
                        if (list2.Count > 1)
                        {
                            list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992678)));
                        }
                        else if (list2.Count == 0)
                        {
                            list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992650)));
                        }
                        list.AddRange(list2);
                    }
                    catch (Exception)
                    {
                        // On failure the list holds only this error message, and no sites.
                        list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992620)));
                    }
                    // The list is never empty here: it holds a message item or at least one site.
                    // With exactly one site, the default selection is that site.
                    object obj = list[0];
                    // A site saved in the export settings overrides the default when its ID is in
                    // the list. An unmatched ID keeps the default.
                    if (exportSettings != null && exportSettings.SelectedSiteID != 0)
                    {
                        ViewSite viewSite;
                        foreach (object item in list)
                        {
                            if (item is ViewSite)
                            {
                                viewSite = item as ViewSite;
                                if (viewSite.ID == exportSettings.SelectedSiteID)
                                {
                                    obj = viewSite;
                                    break;
                                }
                            }
                        }
                    }

                    // Every site in the list (the message item is skipped by the as-cast) gets its
                    // name prefixed with its application types.
                    foreach (object item2 in list)
                    {
                        ViewSite viewSite2 = item2 as ViewSite;
                        if ((object)viewSite2 != null)
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            // Distinct drops repeated types. For example, types [A, A, B] produce
                            // "A", a separator, then "B", each passed through the three
                            // resource-string replacements.
                            foreach (ViewSiteApplicationTypeEnum item3 in viewSite2.Applications.Distinct())
                            {
                                if (stringBuilder.Length > 0)
                                {
                                    stringBuilder.Append(ResourceStrings.GetString(1587952461));
                                }
                                string d = item3.ToString().Replace(ResourceStrings.GetString(1587992590), ResourceStrings.GetString(1587992600)).Replace(ResourceStrings.GetString(1587992814), ResourceStrings.GetString(1587992824)).Replace(ResourceStrings.GetString(1587992780), ResourceStrings.GetString(1587992785));
                                stringBuilder.Append(d);
                            }
                            // A site with no application types keeps its name unchanged.
                            if (stringBuilder.Length > 0)
                            {
                                viewSite2.Name = stringBuilder.ToString() + ResourceStrings.GetString(1587973414) + viewSite2.Name;
                            }
                        }
                    }

                    // The selection is assigned before the list, and AccountRestrictions is
                    // updated only when settings were returned.
                    SelectedSite = obj;
                    Sites = list;
                    if (exportSettings != null)
                    {
                        AccountRestrictions = exportSettings.ModelConflictMessage;
                    }
                }
                catch (Exception exception)
                {
                    // Other failures go to ErrorHandler.fcu, and Sites may keep the empty list the
                    // page assigned before queueing this load.
                    ErrorHandler.fcu(exception, exportService);
                }
                // Re-enabled whether or not loading succeeded.
                SitesEnabled = true;
            }

            /// <summary>
            /// Gets the available buildings for the current site and updates the view model with them.
            /// </summary>
            /// <param name="state">The state.</param>
            internal void LoadBuildings(object state)
            {
                ExportSettings exportSettings;
                // When no real site is selected (for example, a message item), nothing runs.
                // Buildings then stay empty and disabled, as the page left them.
                if (SelectedSite is ViewSite)
                {
                    ViewSite viewSite = (ViewSite)SelectedSite;
                    ExportService exportService = Options.lyy();
                    exportSettings = null;
                    try
                    {
                        // Site-specific settings. A failure leaves null, which clears
                        // ExportSettings on the next line.
                        exportSettings = exportService.hqk(viewSite.ID, ModelId, ModelFileName, 0);
                    }
                    catch
                    {
                    }

                    ExportSettings = exportSettings;
                    // With no settings, AccountRestrictions keeps its previous text.
                    if (ExportSettings != null)
                    {
                        AccountRestrictions = ExportSettings.ModelConflictMessage;
                    }

                    ViewBuilding[] buildingArray;
                    try
                    {
                        buildingArray = exportService.hqn(viewSite.ID).ToArray();
                    }
                    catch
                    {
                        buildingArray = null;
                    }

                    List<object> list = new List<object>();
                    // A null array marks a failed call and gets the same error message used for
                    // sites. A successful call gets the same header rule as the site list.
                    if (buildingArray == null)
                    {
                        list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992620)));
                    }
                    else
                    {
                        if (buildingArray.Length > 1)
                        {
                            list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992762)));
                        }
                        else if (buildingArray.Length == 0)
                        {
                            list.Add(new MessageItem<string>(ResourceStrings.GetString(1587992706)));
                        }

                        list.AddRange(buildingArray);
                    }

                    // Never empty: one of the three branches above added at least one item.
                    object obj = list[0];
                    // A saved building ID selects the matching ViewBuilding, and list[0] stays
                    // selected otherwise.
                    if (exportSettings != null && exportSettings.SelectedBuildingID != 0)
                    {
                        foreach (object item in list)
                        {
                            if (item is ViewBuilding)
                            {
                                ViewBuilding viewBuilding = item as ViewBuilding;
                                if (viewBuilding.BuildingID == exportSettings.SelectedBuildingID)
                                {
                                    obj = viewBuilding;
                                    break;
                                }
                            }
                        }
                    }

                    SelectedBuilding = obj;
                    Buildings = list;
                    // Enabled only inside the ViewSite branch, so an early exit leaves buildings
                    // disabled.
                    BuildingsEnabled = true;
                }
            }

            /// <summary>
            /// Executes when the building model selection changes. This asks for new settings from the server.
            /// </summary>
            /// <param name="state">The state.</param>
            internal void UpdateExportSettings(object state)
            {
                ExportService exportService = Options.lyy();
                // Only a real ModelItem enables Next. Notice items, and null, leave it false. The
                // placeholder ModelItem counts as selected.
                bool isModelSelected = SelectedModelItem is ModelItem;
                if (NextEnabled != isModelSelected)
                {
                    NextEnabled = isModelSelected;
                }

                ViewBuildingModel viewBuildingModel;
                if (NextEnabled)
                {
                    // The cast is valid because NextEnabled was just made equal to
                    // isModelSelected.
                    viewBuildingModel = ((ModelItem)SelectedModelItem).BuildingModel;
                }
                else
                {
                    viewBuildingModel = null;
                }

                ViewBuildingModel viewBuildingModel2 = viewBuildingModel;
                ViewSite viewSite = SelectedSite as ViewSite;
                ExportSettings exportSettings = null;
                try
                {
                    // A missing site or model is sent as 0. The placeholder item's null
                    // BuildingModel also maps to 0.
                    exportSettings = exportService.hqk(viewSite?.ID ?? 0, ModelId, ModelFileName, viewBuildingModel2?.ID ?? 0);
                }
                catch
                {
                    // On failure the restrictions show an error text and ExportSettings becomes
                    // null.
                    AccountRestrictions = ResourceStrings.GetString(1587993464);
                }

                ExportSettings = exportSettings;
                if (ExportSettings != null)
                {
                    AccountRestrictions = ExportSettings.ModelConflictMessage;
                }
            }

            /// <summary>
            /// Appends the model name to the file name of the item.
            /// </summary>
            /// <param name="item">The model item.</param>
            /// <param name="stripExisting">
            /// If true, a model name appended earlier is removed from the file name first.
            /// </param>
            internal static void ApplyModelName(ModelItem item, bool stripExisting)
            {
                // FileName must be non-null, because Contains and the concatenation use it
                // directly. LoadBuildingModels replaces empty names before calling this. For
                // example, with FileName "a" and ModelName "M", the result is "a", the separator,
                // then "M". With stripExisting, the name is cut at the first separator before the
                // new suffix is added.
                string separator = ResourceStrings.GetString(1587952304);
                if (item.FileName.Contains(separator) & stripExisting)
                {
                    item.FileName = item.FileName.Substring(0, item.FileName.IndexOf(separator));
                }

                // A ModelName that is empty, or equal to this resource string, adds no suffix.
                if (item.ModelName != ResourceStrings.GetString(1587993433) && item.ModelName != string.Empty)
                {
                    item.FileName = item.FileName + separator + item.ModelName;
                }
            }

            /// <summary>
            /// Gets the available building models for the current building and updates the view model with them.
            /// </summary>
            /// <param name="state">The state.</param>
            internal void LoadBuildingModels(object state)
            {
                List<ViewBuildingModel> list;
                // Without a real building, models stay empty and disabled, and NextEnabled stays
                // false as the page set it.
                if (!(SelectedBuilding is ViewBuilding))
                {
                    return;
                }
                ViewBuilding viewBuilding = (ViewBuilding)SelectedBuilding;
                ExportService exportService = this.Options.lyy();
                try
                {
                    list = exportService.hqh(viewBuilding.BuildingID);
                }
                catch
                {
                    list = null;
                }
                try
                {
                    // Pushes the building's allowed levels into Options. A failure is ignored and
                    // does not affect the model list.
                    Options.lzf(exportService.hqo(viewBuilding.BuildingID, null).LevelsAllowed);
                }
                catch
                {
                }
                List<object> list2 = new List<object>();
                object obj = null;
                if (list == null)
                {
                    // A failed model call shows only this notice and adds no placeholder. list2[0]
                    // becomes the selection, so NextEnabled ends up false.
                    list2.Add(new NoticeItem<string>(ResourceStrings.GetString(1587992620)));
                }
                else
                {
                    List<ModelItem> list3 = new List<ModelItem>();
                    foreach (ViewBuildingModel viewBuildingModel in list)
                    {
                        ModelItem modelItem = new ModelItem();
                        modelItem.BuildingModel = viewBuildingModel;
                        modelItem.FileName = ((viewBuildingModel.MainUpload != null) ? viewBuildingModel.MainUpload.FileName : null);
                        modelItem.ModelName = viewBuildingModel.Name;
                        modelItem.Surroundings = viewBuildingModel.Surroundings;
                        ModelItem modelItem2 = modelItem;
                        // A model without an upload file name gets a default resource name. The
                        // first such model becomes the default selection.
                        if (string.IsNullOrEmpty(modelItem2.FileName))
                        {
                            modelItem2.FileName = ResourceStrings.GetString(1587952291);
                            if (obj == null)
                            {
                                obj = modelItem2;
                            }
                        }
                        ApplyModelName(modelItem2, false);
                        list3.Add(modelItem2);
                    }
                    if (list3.Count > 0)
                    {
                        // The notice header appears only when at least one model exists.
                        list2.Add(new NoticeItem<string>(ResourceStrings.GetString(1587993384)));
                    }
                    // The comparison uses FileName after ApplyModelName may have appended the
                    // model name. All returns true for an empty list, so a building with no models
                    // gets just the placeholder. The placeholder has a null BuildingModel and sits
                    // before the real models.
                    if (list3.All((ModelItem item) => item.FileName != this.ModelFileName))
                    {
                        list2.Add(new ModelItem
                        {
                            FileName = ResourceStrings.GetString(1587969927),
                            ModelName = null,
                            Surroundings = false,
                            BuildingModel = null
                        });
                    }
                    list2.AddRange(list3);
                }
                // Without a default, index 0 is chosen. That is the notice header when models
                // exist, which leaves Next disabled. With zero models it is the placeholder, which
                // enables Next.
                if (obj == null)
                {
                    obj = list2[0];
                }
                if (ExportSettings != null)
                {
                    // A saved model ID overrides the default when a ModelItem with that
                    // BuildingModel ID is in the list.
                    int selectedModelID = ExportSettings.SelectedModelID;
                    if (selectedModelID != 0)
                    {
                        foreach (object item in list2)
                        {
                            ViewBuildingModel viewBuildingModel2 = (item as ModelItem)?.BuildingModel;
                            if (viewBuildingModel2 != null && viewBuildingModel2.ID == selectedModelID)
                            {
                                obj = item;
                                break;
                            }
                        }
                    }
                }
                // Selection is set before the list, then the list is enabled. UpdateExportSettings
                // runs directly on this pool thread to recompute NextEnabled and the settings for
                // the chosen item.
                SelectedModelItem = obj;
                BuildingModels = list2;
                BuildingModelsEnabled = true;
                UpdateExportSettings(null);
            }

            /// <summary>
            /// One entry in the model list: a display file name, a model name and the service's
            /// model. The placeholder entry has a null BuildingModel, which callers map to model ID
            /// 0.
            /// </summary>
            public sealed class ModelItem
            {
                private string fileName;

                public bool Surroundings;

                public string ModelName;

                public ViewBuildingModel BuildingModel;

                public string FileName
                {
                    get
                    {
                        return fileName;
                    }
                    set
                    {
                        fileName = value;
                    }
                }
            }
        }
    }
}

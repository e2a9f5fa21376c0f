/*
 * A WPF wizard page where the user picks a site, a building and a building model, then starts an
 * export of that selection. The constructor creates a SelectionViewModel as the DataContext and
 * forwards its next-enabled notifications through this page's NextEnabledChanged event. Each
 * selection-change handler clears the lists that depend on the changed choice and queues the
 * matching view-model loader on the thread pool. __n4aaa03216817e0c0af58b96f checks the current
 * selection against the export service, writes IDs and keys into the shared BuildingInfo Options,
 * and then invokes ExportRequested. Nearly every member goes through GetViewModel, so DataContext
 * must hold a SelectionViewModel.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace BuildPreview
{
    /// <summary>
    /// Interaction logic for BuildingSelectionPage.xaml
    /// </summary>
    public sealed partial class BuildingSelectionPage : UserControl, IWizardPage, IViewModel
    {
        /// <summary>
        /// Backing delegate for ExportRequested. __n4aaa03216817e0c0af58b96f invokes it with no
        /// arguments, and that method does nothing while the delegate is null.
        /// </summary>
        private ExportRequestedHandler exportRequested;

        /// <summary>
        /// Backing delegate for NextEnabledChanged. It is invoked from the handler that the
        /// constructor attaches to the view model.
        /// </summary>
        private EventHandler nextEnabledChanged;

        /// <summary>
        /// Readonly and read only by __n2cdc14e9cd6aed7521db82a9.
        /// </summary>
        private readonly bool pageFlag;

        /// <summary>
        /// Raised when the page asks to be closed.
        /// </summary>
        public EventHandler<CloseRequestEventArgs> ClosePageRequested;

        /// <summary>
        /// Raised when the selection has been confirmed and the export should start.
        /// </summary>
        public event ExportRequestedHandler ExportRequested
        {
            // Lock-free subscribe. The loop combines the new handler with a snapshot of the field
            // and publishes the result with CompareExchange. If another thread replaced the field
            // in the meantime, the returned value differs from the snapshot and the loop retries
            // on the newer list, so no concurrent subscription is lost.
            add
            {
                
                ExportRequestedHandler handler = exportRequested;
                ExportRequestedHandler handler2;
                do
                {
                    handler2 = handler;
                    ExportRequestedHandler value2 = (ExportRequestedHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref exportRequested, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
            // Same retry loop as add, but with Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged.
            remove
            {

                ExportRequestedHandler handler = exportRequested;
                ExportRequestedHandler handler2;
                do
                {
                    handler2 = handler;
                    ExportRequestedHandler value2 = (ExportRequestedHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref exportRequested, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
        }

        /// <summary>
        /// Raised when the view model reports a change of its next-enabled state.
        /// </summary>
        public event EventHandler NextEnabledChanged
        {
            // Same CompareExchange retry loop as ExportRequested.add, applied to
            // nextEnabledChanged.
            add
            {

                EventHandler eventHandler = nextEnabledChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            // Mirror of the add accessor using Delegate.Remove.
            remove
            {

                EventHandler eventHandler = nextEnabledChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Collected plugin options
        /// </summary>
        public BuildingInfo Options
        {
            get
            {
                
                // A null DataContext (for example in the designer) makes GetViewModel return null,
                // so this getter throws NullReferenceException.
                return GetViewModel().Options;
            }
            set
            {
                
                // Unlike the getter, the setter quietly drops the value when no view model is
                // attached.
                if (GetViewModel() != null)
                {
                    GetViewModel().Options = value;
                }
            }
        }

        public void __n19ed1d1b21f7f3594e668ca9()
        {
        }

        public string Title
        {
            get
            {
                return ResourceStrings.GetString(1587993401);
            }
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <returns></returns>
        public SelectionViewModel GetViewModel()
        {
            
            // A direct cast: a null DataContext yields null, and any other type throws
            // InvalidCastException.
            return (SelectionViewModel)DataContext;
        }

        /// <summary>
        /// Sets the view model.
        /// </summary>
        /// <param name="model">The view model.</param>
	    public void SetViewModel(SelectionViewModel model)
        {
            
            // The constructor hooked the next-enabled forwarding only onto its own view model, so
            // a model passed here does not feed NextEnabledChanged.
            DataContext = model;
        }

        public bool NextEnabled
        {
            get
            {
                
                // The view model sets this in UpdateExportSettings, and the selection handlers
                // below clear it.
                return GetViewModel().NextEnabled;
            }
        }

        public BuildingSelectionPage()
        {
            InitializeComponent();
            // In the designer no view model is created, so members that call GetViewModel fail
            // there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                SelectionViewModel dataContext = new SelectionViewModel();
                DataContext = dataContext;
                // The view model raises its event through an AsyncOperation post, so this
                // forwarding runs on the context that created the view model. Sender and args are
                // passed through unchanged (both null from the view model).
                GetViewModel().AddNextEnabledChanged(delegate (object sender, EventArgs e)
                {
                    EventHandler eventHandler = nextEnabledChanged;
                    if (eventHandler != null)
                    {
                        eventHandler(sender, e);
                    }
                });
            }
        }

        public bool __n2cdc14e9cd6aed7521db82a9()
        {
            
            return pageFlag;
        }

        public void __n5015f444a2534b344d98ab67()
        {
        }

        public void __n4aaa03216817e0c0af58b96f()
        {
            // The hard casts below assume a ViewSite, a ViewBuilding and a ModelItem are selected.
            // A message or notice item in any of those slots throws InvalidCastException.
            // NextEnabled is only true when SelectedModelItem is a ModelItem.
            if (exportRequested != null)
            {
                int iD = ((ViewSite)GetViewModel().SelectedSite).ID;
                string proxyUrl = ((ViewSite)GetViewModel().SelectedSite).ProxyUrl;
                int adminSiteRightsID = ((ViewSite)GetViewModel().SelectedSite).AdminSiteRightsID;
                int buildingID = ((ViewBuilding)GetViewModel().SelectedBuilding).BuildingID;
                int baseID = ((ViewBuilding)GetViewModel().SelectedBuilding).BaseID;
                SelectionViewModel.ModelItem modelItem = (SelectionViewModel.ModelItem)GetViewModel().SelectedModelItem;
                // The placeholder ModelItem built in LoadBuildingModels has no BuildingModel, so
                // it gives model ID 0 and a null external ID.
                int screenModelID = modelItem.BuildingModel == null ? 0 : modelItem.BuildingModel.ID;
                string externalID = modelItem.BuildingModel == null ? null : modelItem.BuildingModel.MainUpload?.ExternalID;
                // A model that already has an upload with an external ID other than the current
                // ModelId blocks the export. A null external ID (placeholder item, or no
                // MainUpload) passes this check.
                if (externalID != null && externalID != GetViewModel().ModelId)
                {
                    MessageBox.Show(ResourceStrings.GetString(1587993344));
                    return;
                }

                ExportService exportService = GetViewModel().Options.lyy();
                BuildingModelSelection buildingModelSelection = exportService.hqt(iD, buildingID, screenModelID, GetViewModel().ModelId, GetViewModel().ModelFileName);
                // A null answer from the service is reported as a notification and stops the
                // export before Options is touched.
                if (buildingModelSelection == null)
                {
                    Notifications.NotificationItem notification = Notifications.hiv().hja(ResourceStrings.GetString(1587993194), null, false, true);
                    Notifications.hiv().hji(notification, null);
                    return;
                }
                string text = buildingModelSelection.BuildingModelExternalId;
                // A whitespace-only ID is treated as missing. For example, "  " becomes null, so
                // key falls back to a new GUID string and lxr is stored as null.
                if (text != null && text.Trim() == string.Empty)
                {
                    text = null;
                }

                string key = text ?? Guid.NewGuid().ToString();
                DrawingExportSettings drawingExportSettings = exportService.hqj(buildingID, screenModelID);
                // The geometry selection is copied only when the whole BuildingModel → MainUpload
                // → GeometrySelection chain is non-null.
                if (drawingExportSettings.BuildingModel?.MainUpload?.GeometrySelection != null)
                {
                    Options.lzl(drawingExportSettings.BuildingModel.MainUpload.GeometrySelection);
                }

                if (buildingModelSelection.ShowMsgBox)
                {
                    // Choosing No aborts before the IDs below are written. The lzl call above has
                    // already run by this point.
                    MessageBoxResult messageBoxResult = MessageBox.Show(buildingModelSelection.DisplayMessage, buildingModelSelection.Title, MessageBoxButton.YesNo);
                    if (messageBoxResult == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                // These writes happen only after every check above passed, so an aborted export
                // leaves these Options fields as they were.
                Options.lye = iD;
                Options.lyk = AppPaths.ixl(proxyUrl);
                Options.lyf = adminSiteRightsID;
                Options.lyg = buildingID;
                Options.lyh = baseID;
                Options.lyi = screenModelID;
                Options.lxr = text;
                Options.lxs = externalID;
                Options.lxd = modelItem.ModelName;
                try
                {
                    // A failure here is only reported; the export continues, and lxq keeps
                    // whatever value it had before.
                    if (AppPaths.iwz != null)
                    {
                        AppPaths.iwz.jfi(adminSiteRightsID);
                        Options.lxq = AppPaths.iwz.jfe();
                    }
                }
                catch (Exception message)
                {
                    Notifications.hiv().hja(ResourceStrings.GetString(1587993164), message, false, true);
                }

                // This step runs only when lxq is non-blank. Any failure shows a message chosen by
                // exception type and returns before lyl is set and before the event is raised.
                if (!string.IsNullOrWhiteSpace(Options.lxq))
                {
                    try
                    {
                        ExportClient exportClient = new ExportClient(Options.lxp, (ProjectKey)0L, Options.lxq);
                        Options.lxt = exportClient.eay(adminSiteRightsID, screenModelID);
                    }
                    catch (Exception ex)
                    {
                        if (ex is ExportClient.ExportServiceException)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        else if (ex is ExportClient.ExportLicenseException)
                        {
                            MessageBox.Show(ResourceStrings.GetString(1587955694));
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(1587993194));
                        }
                        return;
                    }
                }

                // The key is written last, immediately before subscribers are invoked, so they see
                // a fully populated Options.
                Options.lyl = key;
                exportRequested();
            }
        }

        public void __n97c65110dfcba1f656aa96ce()
        {
            
            // The list is emptied and disabled before the load is queued, so no stale site can be
            // picked while the pool thread runs. The Dispatcher is passed as the state argument,
            // which the shown override does not read.
            GetViewModel().Sites = new List<object>();
            GetViewModel().SitesEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().__n97c65110dfcba1f656aa96ce, Dispatcher);
        }

        private void OnClosePageRequested(object sender, CloseRequestEventArgs e)
        {
            // Re-raises with this page as the sender instead of the original source.
            EventHandler<CloseRequestEventArgs> eventHandler = ClosePageRequested;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        private void OnHelpLinkClick(object sender, RoutedEventArgs e)
        {
            // Process.Start opens whatever target the resource string names.
            Process.Start(ResourceStrings.GetString(1587991893));
        }

        private void OnSiteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Buildings, models and NextEnabled are cleared before the load is queued, so no
            // choice from the previous site survives. LoadBuildings reads SelectedSite when it
            // runs on the pool thread, and returns early if that is not a ViewSite.
            GetViewModel().Buildings = new List<object>();
            GetViewModel().BuildingsEnabled = false;
            GetViewModel().BuildingModels = new List<object>();
            GetViewModel().BuildingModelsEnabled = false;
            GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildings);
        }

        private void OnBuildingSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the model level is reset here; the building list stays. lyx is cleared together
            // with the model list.
            GetViewModel().BuildingModels = new List<object>();
            GetViewModel().BuildingModelsEnabled = false;
            Options.lyx = false;
            GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildingModels);
        }

        private void OnModelSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection alone, with nothing added, does not refresh the export settings or
            // NextEnabled.
            if (e.AddedItems.Count > 0)
            {
                ThreadPool.QueueUserWorkItem(GetViewModel().UpdateExportSettings);
            }
        }
    }
}

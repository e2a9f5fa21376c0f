/*
 * Implements a wizard page where the user picks a site, then a building, then a model from an
 * export service, and then records those choices in the shared DrawingExportJob. The constructor
 * binds a PageViewModel as DataContext and relays its NextEnabled changes through the page's own
 * NextEnabledChanged event. Initialize and the three selection handlers clear the lists below the
 * changed level and queue a view-model loader on the thread pool, so loading cascades from sites
 * to buildings to models to export settings. GoNext checks the selections, runs a dialog, an
 * optional confirmation and an optional upload-settings query, then fills Options and invokes
 * Completed. The view model posts NextEnabled changes through an AsyncOperation captured when it
 * is created, so the relay runs on that thread's synchronization context even when a pool thread
 * sets the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.Config;

namespace Wizard
{
    public sealed partial class ImportPage : System.Windows.Controls.UserControl, IExportStep, IBindableView
    {
        /// <summary>
        /// Action invoked after the user settings have been changed
        /// </summary>
        public Action SettingsChanged;

        /// <summary>
        /// Readonly value behind IsLastStep; being readonly, it can only be given a value by an
        /// initializer or a constructor.
        /// </summary>
        private readonly bool isLastStep;
        
        /// <summary>
        /// Handler list behind NextEnabledChanged; OnViewModelNextEnabledChanged invokes it when
        /// the view model reports a change.
        /// </summary>
        private EventHandler nextEnabledChanged;

        /// <summary>
        /// Handler list behind Completed; GoNext does nothing unless at least one handler is
        /// attached, and invokes it only as its very last step.
        /// </summary>
        private ActionHandler completed;

        /// <summary>
        /// Public delegate field rather than an event; OnMessage invokes it with this page as
        /// sender.
        /// </summary>
        public EventHandler<MessageEventArgs> MessageRaised;
        
        /// <summary>
        /// The view model is created and subscribed to only outside the designer, so in design mode
        /// DataContext stays null, GetViewModel returns null and only the Options setter guards
        /// against that.
        /// </summary>
        public ImportPage()
        {
            InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var vm = new PageViewModel();

                DataContext = vm;
                // This subscription is the only link from the view model's NextEnabled changes to
                // this page's NextEnabledChanged subscribers.
                vm.AddNextEnabledChangedHandler(OnViewModelNextEnabledChanged);
            }
        }

        /// <summary>
        /// Custom accessors update the handler list in a compare-and-swap loop: if another thread
        /// replaced the field between the read and CompareExchange, the returned value differs from
        /// the one combined and the loop retries with the newer list, so no concurrent subscription
        /// is lost.
        /// </summary>
        public event ActionHandler Completed
        {
            add
            {
                ActionHandler action = this.completed;
                ActionHandler action2;
                do
                {
                    action2 = action;
                    ActionHandler value2 = (ActionHandler)Delegate.Combine(action2, value);
                    action = Interlocked.CompareExchange<ActionHandler>(ref this.completed, value2, action2);
                }
                while (action != action2);
            }
            remove
            {
                ActionHandler action = this.completed;
                ActionHandler action2;
                do
                {
                    action2 = action;
                    ActionHandler value2 = (ActionHandler)Delegate.Remove(action2, value);
                    action = Interlocked.CompareExchange<ActionHandler>(ref this.completed, value2, action2);
                }
                while (action != action2);
            }
        }

        /// <summary>
        /// Same lock-free compare-and-swap add and remove pattern as Completed, applied to the
        /// NextEnabledChanged list.
        /// </summary>
        public event EventHandler NextEnabledChanged
        {
            add
            {
                EventHandler handler = this.nextEnabledChanged;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler = this.nextEnabledChanged;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Passes through to the view model's job; the getter dereferences GetViewModel directly,
        /// while the setter skips the assignment when GetViewModel returns null, as in design mode.
        /// </summary>
        public DrawingExportJob Options
        {
            get
            {
                return this.GetViewModel().Options;
            }
            set
            {
                if (this.GetViewModel() != null)
                {
                    this.GetViewModel().Options = value;
                }
            }
        }

        /// <summary>
        /// Nothing is prepared when the page is activated; loading is started by Initialize.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// The title text is read from the resource table by its numeric key.
        /// </summary>
        public string Title
        {
            get
            {
                return global::Resources.GetString(136303193);
            }
        }

        /// <summary>
        /// Casts DataContext back to the view model; a null DataContext yields null, and an object
        /// of another type throws InvalidCastException.
        /// </summary>
        public PageViewModel GetViewModel()
        {
            return (PageViewModel)base.DataContext;
        }

        /// <summary>
        /// Replacing the DataContext does not move the NextEnabledChanged subscription made in the
        /// constructor, so a view model assigned here does not relay its NextEnabled changes
        /// through this page.
        /// </summary>
        public void SetViewModel(PageViewModel vm)
        {
            base.DataContext = vm;
        }

        /// <summary>
        /// Becomes true in UpdateExportSettings as soon as any ModelItem is selected.
        /// </summary>
        public bool NextEnabled
        {
            get
            {
                return this.GetViewModel().NextEnabled;
            }
        }

        public bool IsLastStep
        {
            get
            {
                return this.isLastStep;
            }
        }

        public void Deactivate()
        {
        }

        /// <summary>
        /// Every failure path shows a message and returns before Completed is invoked, so handlers
        /// run only after Options has been fully written.
        /// </summary>
        public void GoNext()
        {
            // Without a Completed subscriber the method does nothing at all, not even the project
            // check below.
            if (this.completed != null)
            {
                // The selections are cast directly, so SelectedSite must hold a Site,
                // SelectedBuilding a Building and SelectedModelItem a ModelItem when this runs.
                int siteId = ((Site)this.GetViewModel().SelectedSite).Id;
                string projectKey = ((Site)this.GetViewModel().SelectedSite).ProjectKey;
                int projectId = ((Site)this.GetViewModel().SelectedSite).ProjectId;
                int buildingId = ((Building)this.GetViewModel().SelectedBuilding).GetId();
                int modelId = ((Building)this.GetViewModel().SelectedBuilding).GetModelId();
                ModelItem modelItem = (ModelItem)this.GetViewModel().SelectedModelItem;
                ModelElement key = modelItem.GetElement();
                // A model item without an element gives element id 0, the same value
                // UpdateExportSettings sends to the service when no element is chosen.
                int elementId = ((key == null) ? 0 : key.GetId());
                // Project name recorded on the selected element's file; null when the item has no
                // element or the element has no file.
                string author = modelItem.GetElement()?.GetFile()?.GetProjectName();
                // An element last exported from a different project is refused with a message; a
                // null author skips this check.
                if (author != null && author != this.GetViewModel().ProjectName)
                {
                    MessageBox.Show(global::Resources.GetString(136303216));
                    return;
                }
                // The service built here is used for both the export dialog and the building
                // export-info query below.
                ExportService exportService = this.GetViewModel().Options.BuildEntry();
                ExportDialog dialog;
                // Published jobs get a locally built dialog with an empty revision, no
                // confirmation and empty texts, so the confirmation step below is skipped.
                if (this.GetViewModel().Options.IsPublished)
                {
                    dialog = new ExportDialog();
                    dialog.SetRevision(string.Empty);
                    dialog.SetAskConfirmation(false);
                    dialog.SetConfirmationText(string.Empty);
                    dialog.Title = string.Empty;
                }
                else
                {
                    dialog = exportService.GetExportDialog(siteId, buildingId, elementId, this.GetViewModel().ProjectName, this.GetViewModel().ModelName);
                }

                // A null dialog from the service ends the step with an error dialog.
                if (dialog == null)
                {
                    DialogService.DialogHandle handle = DialogService.Create(global::Resources.GetString(136303498), null);
                    DialogService.Show(handle, null);
                    return;
                }
                // A whitespace-only revision becomes null. Example: "  " becomes null, so
                // Options.Revision is null and Content gets a new GUID string; "B" stays "B" and
                // is used for both.
                string text = dialog.GetRevision();
                if (text != null && text.Trim() == string.Empty)
                {
                    text = null;
                }
                string text2 = text ?? Guid.NewGuid().ToString();
                // Settings stored with the building's previous export are loaded into Options
                // before the assignments below, so those assignments take precedence over whatever
                // the XML set.
                BuildingExportInfo exportInfo = exportService.GetBuildingExportInfo(buildingId, elementId);
                if (exportInfo.GetElement()?.GetFile()?.GetSettingsXml() != null)
                {
                    this.Options.LoadFromXml(exportInfo.GetElement().GetFile().GetSettingsXml());
                }
                // Answering No returns after the XML settings have already been loaded into
                // Options, but before the new identifiers are written.
                if (dialog.GetAskConfirmation())
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show(dialog.GetConfirmationText(), dialog.Title, MessageBoxButton.YesNo);
                    if (messageBoxResult == MessageBoxResult.No)
                    {
                        return;
                    }
                }
                // The chosen identifiers are stored by position: site id in Rows, project key in
                // Header, project id in Columns, building id in NextDrawingId, model id in
                // NextViewId and element id in NextPageId; code that reads Options must use these
                // same fields.
                this.Options.Rows = siteId;
                this.Options.Header = projectKey;
                this.Options.Columns = projectId;
                this.Options.NextDrawingId = buildingId;
                this.Options.NextViewId = modelId;
                this.Options.NextPageId = elementId;
                // Revision stays null when it was blank, while Content, written last, always holds
                // a value.
                this.Options.Revision = text;
                this.Options.Author = author;
                this.Options.Title = modelItem.GetFileName();
                // When a DrawingUtils instance exists, the project is selected there and its token
                // is kept in Comment; any exception from either call aborts with a message.
                if (DrawingUtils.Current != null)
                {
                    try
                    {
                        DrawingUtils.Current.SelectProject(projectId);
                        this.Options.Comment = DrawingUtils.Current.GetToken();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(global::Resources.GetString(136303540));
                        return;
                    }
                }
                // A non-blank Comment, either the token just set or a value already in Options,
                // triggers a CAD-settings query; the two Uploader exception types and every other
                // exception each show their own message and abort.
                if (!string.IsNullOrWhiteSpace(this.Options.Comment))
                {
                    try
                    {
                        Uploader uploader = new Uploader(this.Options.DrawingName, default(EntityId), this.Options.Comment);
                        this.Options.CadSettings = uploader.GetCadSettings(projectId, elementId);
                    }
                    catch (Uploader.UploadServerException ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                    catch (Uploader.UploadCancelledException)
                    {
                        MessageBox.Show(global::Resources.GetString(136222092));
                        return;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(global::Resources.GetString(136303498));
                        return;
                    }
                }
                // Content is assigned only after every check has passed, and Completed is invoked
                // straight after it.
                this.Options.Content = text2;
                this.completed();
            }
        }

        /// <summary>
        /// Relays the view model's event to this page's subscribers, keeping the original sender
        /// and arguments; RaiseNextEnabledChanged passes null for both.
        /// </summary>
        private void OnViewModelNextEnabledChanged(object obj, EventArgs e)
        {
            if (this.nextEnabledChanged != null)
            {
                this.nextEnabledChanged(obj, e);
            }
        }

        /// <summary>
        /// Replaces the incoming sender with this page before invoking MessageRaised.
        /// </summary>
        protected void OnMessage(object sender, MessageEventArgs e)
        {
            if (this.MessageRaised != null)
            {
                this.MessageRaised(this, e);
            }
        }

        /// <summary>
        /// The site list is cleared and the dropdown disabled on the calling thread before the
        /// loader is queued with the Dispatcher as its state; Options must already be set, because
        /// the loader reads it immediately, and the loader re-enables the dropdown when it
        /// finishes.
        /// </summary>
        public void Initialize()
        {
            this.GetViewModel().Sites = new List<object>();
            this.GetViewModel().SitesEnabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().Initialize), base.Dispatcher);
        }

        /// <summary>
        /// A new site invalidates everything below it: buildings and models are cleared and
        /// disabled and Next is turned off before LoadBuildings refills the buildings on a pool
        /// thread.
        /// </summary>
        private void OnSiteSelect(object sender, SelectionChangedEventArgs e)
        {
            this.GetViewModel().Buildings = new List<Building>();
            this.GetViewModel().BuildingsEnabled = false;
            this.GetViewModel().BuildingModels = new List<ModelItem>();
            this.GetViewModel().BuildingModelsEnabled = false;
            this.GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadBuildings));
        }

        /// <summary>
        /// Same cascade one level down: the models are cleared, SkipFooter in Options is reset,
        /// Next is turned off, and LoadModels runs on a pool thread.
        /// </summary>
        private void OnBuildingSelect(object sender, SelectionChangedEventArgs e)
        {
            this.GetViewModel().BuildingModels = new List<ModelItem>();
            this.GetViewModel().BuildingModelsEnabled = false;
            this.Options.SkipFooter = false;
            this.GetViewModel().NextEnabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadModels));
        }

        /// <summary>
        /// Only a selection that adds an item queues the settings refresh; when the selection is
        /// merely cleared, AddedItems is empty and nothing is queued.
        /// </summary>
        private void OnModelSelect(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedEventArgs selectionChangedEventArgs = e;
            if (selectionChangedEventArgs.AddedItems.Count > 0)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().UpdateExportSettings));
            }
        }

        /// <summary>
        /// Opens the resource-provided target through the shell's default handler.
        /// </summary>
        private void OnHelpLinkClick(object sender, RoutedEventArgs e)
        {
            Process.Start(global::Resources.GetString(136303457));
        }

        /// <summary>
        /// Writes the UseNewUpload user setting as true, then invokes SettingsChanged if anyone has
        /// subscribed.
        /// </summary>
        private void OnChangeUserSettingsClick(object sender, RoutedEventArgs e)
        {
            UserConfig.SetProperty<bool>(config => config.UseNewUpload, true);
            if (this.SettingsChanged != null)
            {
                this.SettingsChanged();
            }
        }

        /// <summary>
        /// Holds the three cascading selections with their lists and enabled flags; each setter
        /// ignores an equal value and raises PropertyChanged under a name from the resource table.
        /// The loaders run on pool threads and always assign the selection before the list it
        /// belongs to.
        /// </summary>
        public sealed class PageViewModel : ViewModelBase, IBindableView
        {
            private object selectedSite;

            private object selectedBuilding;

            private object selectedModelItem;

            /// <summary>
            /// The lists start empty rather than null, so bindings have a list to show before any
            /// loader has run.
            /// </summary>
            private List<object> sites = new List<object>();

            private List<Building> buildings = new List<Building>();

            private List<ModelItem> buildingModels = new List<ModelItem>();

            private bool sitesEnabled;

            private bool buildingsEnabled;

            private bool buildingModelsEnabled;

            private bool nextEnabled;

            /// <summary>
            /// Holds the service's restriction text, or an error resource string after a failed
            /// query in UpdateExportSettings.
            /// </summary>
            private string accountRestrictions;

            private string message;

            /// <summary>
            /// Latest settings result from the service, null after a failed query; its site,
            /// building and model ids decide which entry each loader preselects.
            /// </summary>
            private ExportResult exportSettings;

            /// <summary>
            /// Copied from Options in Initialize; GoNext compares it with the project name on the
            /// selected element's file.
            /// </summary>
            public string ProjectName;

            /// <summary>
            /// Derived from the active model in Initialize; BuildModelList compares model file
            /// names against it.
            /// </summary>
            public string ModelName;

            private EventHandler nextEnabledChanged;

            /// <summary>
            /// Created together with the view model, capturing the current SynchronizationContext;
            /// posting through it makes RaiseNextEnabledChanged run on that context even when
            /// NextEnabled is set from a pool thread.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            private DrawingExportJob options;
            
            /// <summary>
            /// Same compare-and-swap add loop as the page's event accessors, exposed as a method
            /// instead of an event.
            /// </summary>
            public void AddNextEnabledChangedHandler(EventHandler handler)
            {
                EventHandler eventHandler = this.nextEnabledChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            public void RemoveNextEnabledChangedHandler(EventHandler handler)
            {
                EventHandler eventHandler = this.nextEnabledChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            /// <summary>
            /// Assigned through the page's Options setter; every loader calls BuildEntry on it, so
            /// it must be set before Initialize runs.
            /// </summary>
            public DrawingExportJob Options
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
            /// The equality check compares references, so assigning the same list instance raises
            /// no notification; that is why callers replace a list with a new instance instead of
            /// changing it.
            /// </summary>
            public List<object> Sites
            {
                get
                {
                    return this.sites;
                }
                set
                {
                    if (this.sites == value)
                    {
                        return;
                    }
                    this.sites = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301699));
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
                    {
                        return;
                    }
                    this.accountRestrictions = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301719));
                }
            }

            public List<Building> Buildings
            {
                get
                {
                    return this.buildings;
                }
                set
                {
                    if (this.buildings == value)
                    {
                        return;
                    }
                    this.buildings = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301741));
                }
            }

            public List<ModelItem> BuildingModels
            {
                get
                {
                    return this.buildingModels;
                }
                set
                {
                    if (this.buildingModels == value)
                    {
                        return;
                    }
                    this.buildingModels = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301757));
                }
            }

            /// <summary>
            /// Should the site dropdown be enabled
            /// </summary>
            public bool SitesEnabled
            {
                get
                {
                    return this.sitesEnabled;
                }
                set
                {
                    if (this.sitesEnabled == value)
                    {
                        return;
                    }
                    this.sitesEnabled = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301640));
                }
            }

            /// <summary>
            /// Should the buildings dropdown be enabled
            /// </summary>
            public bool BuildingsEnabled
            {
                get
                {
                    return this.buildingsEnabled;
                }
                set
                {
                    if (this.buildingsEnabled == value)
                    {
                        return;
                    }
                    this.buildingsEnabled = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301669));
                }
            }

            /// <summary>
            /// Should the models dropdown be enabled
            /// </summary>
            public bool BuildingModelsEnabled
            {
                get
                {
                    return this.buildingModelsEnabled;
                }
                set
                {
                    if (this.buildingModelsEnabled == value)
                    {
                        return;
                    }
                    this.buildingModelsEnabled = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301694));
                }
            }

            public ExportResult ExportSettings
            {
                get
                {
                    return this.exportSettings;
                }
                set
                {
                    if (this.exportSettings == value)
                    {
                        return;
                    }
                    this.exportSettings = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301586));
                }
            }

            /// <summary>
            /// A real change raises notifications for two property names and posts
            /// RaiseNextEnabledChanged through asyncOperation; assigning an unchanged value does
            /// neither.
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
                    this.OnPropertyChanged(global::Resources.GetString(136301613));
                    this.OnPropertyChanged(global::Resources.GetString(136301617));
                    this.asyncOperation.Post(new SendOrPostCallback(this.RaiseNextEnabledChanged), null);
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
                    {
                        return;
                    }
                    this.selectedSite = value;
                    this.OnPropertyChanged(global::Resources.GetString(136302031));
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
                    {
                        return;
                    }
                    this.selectedBuilding = value;
                    this.OnPropertyChanged(global::Resources.GetString(136302044));
                }
            }

            /// <summary>
            /// Each change raises notifications for two property names, not just one.
            /// </summary>
            public object SelectedModelItem
            {
                get
                {
                    return this.selectedModelItem;
                }
                set
                {
                    if (this.selectedModelItem == value)
                    {
                        return;
                    }
                    this.selectedModelItem = value;
                    this.OnPropertyChanged(global::Resources.GetString(136302069));
                    this.OnPropertyChanged(global::Resources.GetString(136301965));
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
                    {
                        return;
                    }
                    this.message = value;
                    this.OnPropertyChanged(global::Resources.GetString(136301979));
                }
            }

            /// <summary>
            /// Queries general settings (site 0, element 0) and the sites, builds the site list,
            /// picks the site to preselect and prefixes site names with their disciplines;
            /// SitesEnabled is set to true at the end even after a failure.
            /// </summary>
            internal override void Initialize(object state)
            {
                ExportResult exportSettings = null;
                this.ProjectName = this.Options.ProjectName;
                this.ModelName = LevelNameBuilder.GetModelName(this.Options.ActiveModel);
                ExportService exportService = this.Options.BuildEntry();
                try
                {
                    // A failed settings query leaves exportSettings null, meaning no preselection
                    // and no restrictions text, but the site list is still loaded.
                    try
                    {
                        exportSettings = exportService.GetExportSettings(0, this.ProjectName, this.ModelName, 0);
                    }
                    catch (Exception)
                    {
                    }
                    this.ExportSettings = exportSettings;

                    List<object> list = new List<object>();
                    try
                    {
                        List<Site> list2 = exportService.GetSites();
                        
                        // Placeholders: more than one site gets one placeholder first, zero sites
                        // get a different placeholder, exactly one site gets none, so that site is
                        // list[0] and selected by default. Example: three sites give a list of
                        // four with the placeholder at index 0.
                        if (list2.Count > 1)
                        {
                            list.Add(new Placeholder<string>(global::Resources.GetString(136301997)));
                        }
                        else if (list2.Count == 0)
                        {
                            list.Add(new Placeholder<string>(global::Resources.GetString(136302009)));
                        }
                        list.AddRange(list2);
                    }
                    catch (Exception)
                    {
                        // If the query throws, the list holds only an error placeholder, so
                        // list[0] below always exists.
                        list.Add(new Placeholder<string>(global::Resources.GetString(136301923)));
                    }

                    object selectedSite = list[0];
                    // A saved site id other than 0 overrides the default choice; if no Site in the
                    // list has that id, list[0] stays selected.
                    if (exportSettings != null && exportSettings.GetSiteId() != 0)
                    {
                        foreach (object obj in list)
                        {
                            Site site = obj as Site;
                            if (site != null && site.Id == exportSettings.GetSiteId())
                            {
                                selectedSite = site;
                                break;
                            }
                        }
                    }
                    // Each Site's Name is rewritten in place: its distinct discipline
                    // descriptions, after three resource-based substitutions, are joined with a
                    // resource separator and placed before the original name with another resource
                    // separator.
                    foreach (object obj2 in list)
                    {
                        Site site2 = obj2 as Site;
                        if (site2 != null)
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            // Distinct works on the description text, so two disciplines with the
                            // same description appear only once.
                            foreach (string text in site2.Disciplines.Select(item => EnumHelper.GetDescription(item)).Distinct())
                            {
                                if (stringBuilder.Length > 0)
                                {
                                    stringBuilder.Append(global::Resources.GetString(136248525));
                                }
                                string text2 = text.ToString().Replace(global::Resources.GetString(136301829), global::Resources.GetString(136301847)).Replace(global::Resources.GetString(136301861), global::Resources.GetString(136301879)).Replace(global::Resources.GetString(136303299), global::Resources.GetString(136303312));
                                stringBuilder.Append(text2);
                            }
                            // A site with no disciplines keeps its name unchanged.
                            if (stringBuilder.Length > 0)
                            {
                                site2.Name = stringBuilder.ToString() + global::Resources.GetString(136242135) + site2.Name;
                            }
                        }
                    }
                    // The selection is assigned before the list, the same order used by the other
                    // loaders.
                    this.SelectedSite = selectedSite;
                    this.Sites = list;
                    if (exportSettings != null)
                    {
                        this.AccountRestrictions = exportSettings.GetRestrictions();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported together with the service; SitesEnabled is still set
                    // afterwards, so the dropdown does not stay disabled.
                    ErrorReporter.Report(ex, exportService);
                }
                this.SitesEnabled = true;
            }

            /// <summary>
            /// Pool-thread entry from OnSiteSelect: ignores a placeholder selection and chooses the
            /// published or the site-based loader from Options.IsPublished.
            /// </summary>
            internal void LoadBuildings(object state)
            {
                if (!(this.SelectedSite is Site))
                {
                    return;
                }
                if (this.Options.IsPublished)
                {
                    this.LoadPublishedBuildings();
                    return;
                }
                this.LoadSiteBuildings();
            }

            /// <summary>
            /// Refreshes the export settings for the chosen site, loads its buildings with the same
            /// placeholder rules as sites, and preselects the saved building.
            /// </summary>
            internal void LoadSiteBuildings()
            {
                if (!(this.SelectedSite is Site))
                {
                    return;
                }
                Site site = (Site)this.SelectedSite;
                ExportService exportService = this.Options.BuildEntry();
                ExportResult exportSettings = null;
                // A failed query is swallowed; ExportSettings becomes null and the previous
                // restrictions text is left as it was.
                try
                {
                    exportSettings = exportService.GetExportSettings(site.Id, this.ProjectName, this.ModelName, 0);
                }
                catch
                {
                }
                this.ExportSettings = exportSettings;
                if (this.ExportSettings != null)
                {
                    this.AccountRestrictions = this.ExportSettings.GetRestrictions();
                }

                Building[] list;
                try
                {
                    list = exportService.GetBuildings(site.Id).ToArray<Building>();
                }
                catch
                {
                    list = null;
                }
                List<Building> list2 = new List<Building>();

                // A failed building query gives one Building holding only an error Name, so list2
                // always has at least one entry.
                if (list == null)
                {
                    list2.Add(new Building
                    {
                        Name = global::Resources.GetString(136301923)
                    });
                }
                else
                {
                    if (list.Length > 1)
                    {
                        list2.Add(new Building
                        {
                            Name = global::Resources.GetString(136303337)
                        });
                    }
                    else if (list.Length == 0)
                    {
                        list2.Add(new Building
                        {
                            Name = global::Resources.GetString(136303233)
                        });
                    }
                    list2.AddRange(list);
                }

                object selectedBuilding = list2[0];
                // A saved building id of 0 means no preselection; otherwise the first Building
                // with that id is chosen, else list2[0] stays selected.
                if (exportSettings != null && exportSettings.GetBuildingId() != 0)
                {
                    foreach (Building building in list2)
                    {
                        if (building != null && building.GetId() == exportSettings.GetBuildingId())
                        {
                            selectedBuilding = building;
                            break;
                        }
                    }
                }
                this.SelectedBuilding = selectedBuilding;
                this.Buildings = list2;
                this.BuildingsEnabled = true;
            }

            /// <summary>
            /// Published variant: no settings query is made; a single building is selected directly
            /// without a placeholder, while with zero or several buildings the per-project query
            /// below decides the selection.
            /// </summary>
            private void LoadPublishedBuildings()
            {
                Site site;
                if ((site = (this.SelectedSite as Site)) == null)
                {
                    return;
                }
                ExportService exportService = this.Options.BuildEntry();
                List<Building> list;
                try
                {
                    List<Building> list2 = exportService.GetBuildings(site.Id).ToList<Building>();
                    list = list2;
                }
                catch
                {
                    list = null;
                }
                List<Building> list3 = new List<Building>();
                if (list == null)
                {
                    list3.Add(new Building
                    {
                        Name = global::Resources.GetString(136301923)
                    });
                    this.SelectedBuilding = list3[0];
                    this.Buildings = list3;
                    this.BuildingsEnabled = true;
                    return;
                }
                int count = list.Count;
                // Example: one building gives [b], selects b and returns; three give [placeholder,
                // b1, b2, b3]; zero give [placeholder]; in the last two cases the selection is
                // resolved below.
                switch (count)
                {
                    case 0:
                        list3.Add(new Building
                        {
                            Name = global::Resources.GetString(136303233)
                        });
                        break;
                    case 1:
                        list3.AddRange(list);
                        this.SelectedBuilding = list[0];
                        this.Buildings = list3;
                        this.BuildingsEnabled = true;
                        return;
                    default:
                        list3.Add(new Building
                        {
                            Name = global::Resources.GetString(136303337)
                        });
                        list3.AddRange(list);
                        break;
                }
                // The selection is cleared, then set to the project's building only when
                // GetBuildingsForProject returns exactly one entry; otherwise it falls back to
                // list3[0], the placeholder.
                this.SelectedBuilding = null;
                List<Building> list4 = exportService.GetBuildingsForProject(site.Id, this.ProjectName);
                if (((list4 != null) ? list4.Count : 0) == 1)
                {
                    this.SelectedBuilding = list4.FirstOrDefault<Building>();
                }
                this.SelectedBuilding = (this.SelectedBuilding ?? list3[0]);
                this.Buildings = list3;
                this.BuildingsEnabled = true;
            }

            /// <summary>
            /// Enables Next for any ModelItem, including the placeholder entries, since they are
            /// ElementModelItem instances too, then queries the settings with 0 standing in for a
            /// missing site or element.
            /// </summary>
            internal void UpdateExportSettings(object state)
            {
                this.NextEnabled = (this.SelectedModelItem is ModelItem);
                ModelElement element = null;
                if (this.NextEnabled)
                {
                    element = ((ModelItem)this.SelectedModelItem).GetElement();
                }
                Site site = this.SelectedSite as Site;
                ExportService exportService = this.Options.BuildEntry();
                ExportResult exportSettings = null;
                try
                {
                    exportSettings = exportService.GetExportSettings(site?.Id ?? 0, this.ProjectName, this.ModelName, element?.GetId() ?? 0);
                }
                catch
                {
                    // On failure the restrictions text becomes an error resource string and
                    // ExportSettings is set to null.
                    this.AccountRestrictions = global::Resources.GetString(136303287);
                }
                this.ExportSettings = exportSettings;
                if (exportSettings != null)
                {
                    this.AccountRestrictions = exportSettings.GetRestrictions();
                }
            }

            /// <summary>
            /// Returns early, leaving the model dropdown cleared and disabled, when the selection
            /// is not a Building, its model id is 0 or the job is published; otherwise it assigns
            /// the selection, then the list, enables the dropdown and refreshes the settings on
            /// this same pool thread.
            /// </summary>
            internal void LoadModels(object state)
            {
                Building building;

                if ((building = (this.SelectedBuilding as Building)) == null)
                {
                    return;
                }
                if (building.GetModelId() == 0)
                {
                    return;
                }
                if (this.Options.IsPublished)
                {
                    return;
                }
                System.ValueTuple<List<ModelItem>, ModelItem> valueTuple = this.BuildModelList(building);
                List<ModelItem> items = valueTuple.Item1;
                ModelItem selectedItem = valueTuple.Item2;
                this.SelectedModelItem = selectedItem;
                this.BuildingModels = items;
                this.BuildingModelsEnabled = true;
                this.UpdateExportSettings(null);
            }

            /// <summary>
            /// Returns the model entries together with the entry to preselect; the returned list is
            /// never empty.
            /// </summary>
            private System.ValueTuple<List<ModelItem>, ModelItem> BuildModelList(Building building)
            {
                ExportService exportService = this.Options.BuildEntry();
                List<ModelElement> elements;
                try
                {
                    elements = exportService.GetModels(building.GetId()).Cast<ModelElement>().ToList<ModelElement>();
                }
                catch
                {
                    elements = null;
                }
                // The building's hidden flag is copied into Options; if that query fails, Options
                // is left unchanged.
                try
                {
                    this.Options.SetHidden(exportService.GetBuildingInfo(building.GetId(), null).IsHidden());
                }
                catch
                {
                }
                List<ModelItem> items = new List<ModelItem>();
                // A failed model query gives a single error entry without an Element.
                if (elements == null)
                {
                    items.Add(new ElementModelItem
                    {
                        FileName = global::Resources.GetString(136301923)
                    });
                }
                else
                {
                    List<ElementModelItem> modelItems = new List<ElementModelItem>();
                    foreach (ModelElement element in elements)
                    {
                        // Each element becomes one entry; a missing or empty file name is replaced
                        // by a resource default.
                        ElementModelItem item = new ElementModelItem
                        {
                            Element = element,
                            FileName = element.GetFile()?.FileName,
                            Name = element.Name,
                            IsActive = element.IsActive()
                        };
                        if (string.IsNullOrEmpty(item.FileName))
                        {
                            item.FileName = global::Resources.GetString(136206929);
                        }
                        modelItems.Add(item);
                    }
                    // At least one model adds a leading placeholder entry.
                    if (modelItems.Count > 0)
                    {
                        items.Add(new ElementModelItem
                        {
                            FileName = global::Resources.GetString(136303176)
                        });
                    }
                    // An extra entry without an Element is added when no model's file name equals
                    // ModelName; All returns true for an empty list, so zero models give just
                    // [extra]. Example: ModelName "A" with files "B" and "C" gives [placeholder,
                    // extra, B, C].
                    if (modelItems.All((ElementModelItem item) => item.FileName != this.ModelName))
                    {
                        items.Add(new ElementModelItem
                        {
                            FileName = global::Resources.GetString(136206184),
                            Name = null,
                            IsActive = false,
                            Element = null
                        });
                    }
                    items.AddRange(modelItems);
                }
                // Picks the first entry whose element id text equals the saved model id. With
                // ExportSettings null, the value compared is null and no entry can match, because
                // a valid entry's id is never null, so items[0] is used. Example: saved id 42
                // picks the entry whose element id is 42.
                ModelItem selected = items.FirstOrDefault((ModelItem item) => item.IsValid() && item.GetId() == this.ExportSettings?.GetModelId().ToString()) ?? items[0];
                return new System.ValueTuple<List<ModelItem>, ModelItem>(items, selected);
            }

            /// <summary>
            /// Runs on the context captured by asyncOperation; the field is read once so a removal
            /// between the null check and the call cannot make it invoke null. Subscribers receive
            /// a null sender and null arguments.
            /// </summary>
            private void RaiseNextEnabledChanged(object state)
            {
                EventHandler eventHandler = this.nextEnabledChanged;
                if (eventHandler == null)
                {
                    return;
                }
                eventHandler(null, null);
            }

            /// <summary>
            /// Model entry identified by a string identifier instead of an element's id; it exposes
            /// its element through GetElement like ElementModelItem does.
            /// </summary>
            public sealed class ModelFileItem : ModelItem, IEquatable<ModelItem>
            {
                private string fileName;

                private string identifier;

                private ModelElement element;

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

                public string GetIdentifier()
                {
                    return this.identifier;
                }

                public void SetIdentifier(string value)
                {
                    this.identifier = value;
                }

                public ModelElement GetModelElement()
                {
                    return this.element;
                }

                public void SetModelElement(ModelElement value)
                {
                    this.element = value;
                }

                public string GetFileName()
                {
                    return this.FileName;
                }

                public string GetId()
                {
                    return this.GetIdentifier();
                }

                public ModelElement GetElement()
                {
                    return this.GetModelElement();
                }

                /// <summary>
                /// Valid only when both the file name and the identifier are non-blank.
                /// </summary>
                public bool IsValid()
                {
                    return !string.IsNullOrWhiteSpace(this.GetFileName()) && !string.IsNullOrWhiteSpace(this.GetIdentifier());
                }

                public bool Equals(ModelItem other)
                {
                    if (other == null)
                    {
                        return false;
                    }
                    // Equality is decided by id text alone, so it can match an ElementModelItem
                    // whose element id prints the same string.
                    return other.GetId() == this.GetIdentifier();
                }
            }

            /// <summary>
            /// Model entry backed by a ModelElement; entries built without an Element serve as
            /// placeholders, are never valid and never match a saved model id.
            /// </summary>
            public sealed class ElementModelItem : ModelItem, IEquatable<ModelItem>
            {
                private string fileName;

                public bool IsActive;

                public string Name;

                public ModelElement Element;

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
                /// Returns the element id as text, or null when there is no Element.
                /// </summary>
                public string GetId()
                {
                    int? id = this.Element?.GetId();
                    string text = (id != null) ? id.ToString() : null;
                    return text;
                }

                public ModelElement GetElement()
                {
                    return this.Element;
                }

                public bool IsValid()
                {
                    return this.Element != null;
                }

                public bool Equals(ModelItem other)
                {
                    if (other == null)
                    {
                        return false;
                    }
                    // When both sides lack an element, both ids are null and the entries compare
                    // equal.
                    return other.GetId() == this.Element?.GetId().ToString();
                }
            }
        }

        /// <summary>
        /// Carries the text handed to MessageRaised handlers.
        /// </summary>
        public sealed class MessageEventArgs : EventArgs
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
    }
}

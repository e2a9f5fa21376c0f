/*
 * Backs a wizard page where the user picks the scope of a drawing export, with the page delegating
 * all state to its nested view model held in DataContext. RefreshSelectionAsync runs a background
 * pass that finds the model view whose name ends the active window's title, checks for
 * reference-model objects and then rebuilds the three-entry choice list on the UI dispatcher. A
 * static Tekla event hook, enabled by StartSelectionWatch, queues UpdateSelection whenever the
 * model selection changes. Every change of NextEnabled is posted back through an AsyncOperation
 * and surfaces as the page's DataChanged event. SaveOptions copies the chosen index, elements and
 * view into the shared DrawingExportModel before raising Refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace App.ExportWizard
{
    public partial class ExportScopePage : UserControl, IExportView, IViewModel
    {
        public ExportScopePage()
        {
            // In the designer no view model is created, so DataContext stays unset and the members
            // that call GetViewModel are only usable at runtime.
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                SetViewModel(new ExportScopePage.ExportViewModel());
                // Forwards the view model's selection-changed notifications as this page's
                // DataChanged, which is how NextEnabled changes reach the wizard.
                GetViewModel().AddSelectionChanged(new EventHandler((sender, e) => this.DataChanged?.Invoke(sender, e)));
            }
        }

        public event RefreshHandler Refreshed;

        public event EventHandler DataChanged;

        public ExportScopePage.ExportViewModel GetViewModel() => (ExportScopePage.ExportViewModel)DataContext;

        public void SetViewModel(ExportScopePage.ExportViewModel page) => DataContext = page;

        public DrawingExportModel Options
        {
            get => this.GetViewModel().Options;
            set => this.GetViewModel().Options = value;
        }

        public string Title => StringTable.Get(522402954);

        public bool NextEnabled => this.GetViewModel().NextEnabled;

        /// <summary>
        /// The page stays required until the shared options are marked as saved.
        /// </summary>
        public bool IsRequired =>
            !this.GetViewModel().Options.IsSaved;

        public void Activate()
        {
        }

        public void SaveOptions()
        {
            // Nothing is written unless a Refreshed listener exists. Index 1 or 2 sets
            // auto-numbering, index 0 clears it.
            if (this.Refreshed != null)
            {
                this.Options.IsAutoNumbered = this.GetViewModel().SelectedIndex > 0;
                this.Options.SelectedObjects = this.GetViewModel().ExportElements;
                // KeyId and KeyName become null when RefreshSelectionAsync matched no view against
                // the window title.
                this.GetViewModel().Options.KeyId = this.GetViewModel().selectedView?.Identifier.ID;
                this.GetViewModel().Options.KeyName = this.GetViewModel().selectedView?.Name;
                this.Refreshed();
            }
        }

        public void RefreshSelectionAsync()
        {
            // The first refresh also turns on the selection watch, so later selection changes keep
            // the list current.
            if (!this.GetViewModel().isWatching)
                this.GetViewModel().StartSelectionWatch();

            // Clearing List raises its change notification, emptying the bound list while the
            // background pass runs.
            this.GetViewModel().List = null;
            // The page's Dispatcher travels as the work-item state; the view model ignores the
            // call if the state is anything else.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().RefreshSelectionAsync), (object)this.Dispatcher);
        }

        public void UpdateSelection()
        {
            this.GetViewModel().UpdateSelection(null);
        }

        public void StopSelectionWatch()
        {
            this.GetViewModel().StopSelectionWatch();
        }

        private void ViewComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Recomputes the selection off the UI thread, handing over the Dispatcher so results
            // can be returned to it.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().UpdateSelection), (object)this.Dispatcher);
        }

        public sealed partial class ExportViewModel : ViewModelBase, IViewModel
        {
            private ObservableItems<ExportScopePage.ExportViewModel.ViewItem> list;
            private DrawingExportModel options;
            private List<ModelObject> objects;
            private bool bNextEnabled;
            private int iSelectedIndex;
            private bool bNoSelectedObjectsVisible;
            private bool bLinkWarningVisible;
            private Dispatcher dispatcher;
            /// <summary>
            /// Created while the field initializers run, so it captures the synchronization context
            /// that is current when the view model is constructed; the page builds it in its
            /// constructor.
            /// </summary>
            private AsyncOperation _eventHandlerManager = AsyncOperationManager.CreateOperation((object)null);
            public bool isWatching;
            private EventHandler selectionChanged;
            private Tekla.Structures.Model.Events.SelectionChangeDelegate selectionChangeHandler;
            public View selectedView;
            /// <summary>
            /// Static, so all instances share one Tekla event registration and one SelectionChange
            /// subscription list.
            /// </summary>
            private static Tekla.Structures.Model.Events events = new Tekla.Structures.Model.Events();

            public DrawingExportModel Options
            {
                get => this.options;
                set => this.options = value;
            }

            public ObservableItems<ExportScopePage.ExportViewModel.ViewItem> List
            {
                get => this.list;
                set
                {
                    if (this.list == value)
                        return;
                    this.list = value;
                    this.OnPropertyChanged(StringTable.Get(522406796));
                }
            }

            public List<ModelObject> ExportElements
            {
                get => this.objects;
                set => this.objects = value;
            }

            /// <summary>
            /// Lock-free add: retries Delegate.Combine until the CompareExchange finds the field
            /// unchanged since it was read, so concurrent subscribers are not lost.
            /// </summary>
            public void AddSelectionChanged(EventHandler handler)
            {
                EventHandler current = this.selectionChanged;
                EventHandler comparand;
                do
                {
                    comparand = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Combine((Delegate)comparand, (Delegate)handler);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, eventHandler, comparand);
                }
                while (current != comparand);
            }

            /// <summary>
            /// Same retry loop as AddSelectionChanged, using Delegate.Remove; removing a handler
            /// that is not present leaves the list as it was.
            /// </summary>
            public void RemoveSelectionChanged(EventHandler handler)
            {
                EventHandler current = this.selectionChanged;
                EventHandler comparand;
                do
                {
                    comparand = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Remove((Delegate)comparand, (Delegate)handler);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, eventHandler, comparand);
                }
                while (current != comparand);
            }

            public bool LinkWarningVisible
            {
                get => this.bLinkWarningVisible;
                set
                {
                    if (value == this.bLinkWarningVisible)
                        return;
                    this.bLinkWarningVisible = value;
                    this.OnPropertyChanged(StringTable.Get(522403014));
                }
            }

            public bool NoSelectedObjectsVisible
            {
                get => this.bNoSelectedObjectsVisible;
                set
                {
                    if (this.bNoSelectedObjectsVisible == value)
                        return;
                    this.bNoSelectedObjectsVisible = value;
                    this.OnPropertyChanged(StringTable.Get(522403037));
                }
            }

            public int SelectedIndex
            {
                get => this.iSelectedIndex;
                set
                {
                    if (this.iSelectedIndex == value)
                        return;
                    this.iSelectedIndex = value;
                    this.OnPropertyChanged(StringTable.Get(522403006));
                    // Indexes 0 and 1 force NextEnabled on; index 2 or higher leaves it untouched.
                    // For example, moving from 2 to 1 enables Next, while moving from 1 to 2 keeps
                    // the current value.
                    if (this.iSelectedIndex >= 2)
                        return;
                    this.NextEnabled = true;
                }
            }

            public bool NextEnabled
            {
                get => this.bNextEnabled;
                set
                {
                    if (this.bNextEnabled == value)
                        return;
                    this.bNextEnabled = value;
                    this.OnPropertyChanged(StringTable.Get(522407746));
                    // The notification goes out through Post on the captured context rather than
                    // directly, so DataChanged listeners are called there even when NextEnabled
                    // changes on a thread-pool thread.
                    this._eventHandlerManager.Post(new SendOrPostCallback(this.RaiseSelectionChanged), (object)null);
                }
            }

            internal override void RefreshSelectionAsync(object stateObject)
            {
                // Runs on a thread-pool thread; a state that is not a Dispatcher ends the pass
                // before any state changes.
                if (!(stateObject is Dispatcher returnUIExecutor))
                    return;
                this.SelectedIndex = 1;
                // Next stays disabled while the Tekla queries below run and is re-enabled once
                // they finish.
                this.NextEnabled = false;
                IEnumerable<View> all = DrawingMetadataService.GetViews(this.Options.TeklaModel);
                IntPtr modelWindowDataHwnd = DrawingMetadataService.GetActiveWindowHandle();
                string name = ModelAccessor.GetInstance().GetWindowTitle(modelWindowDataHwnd);
                // Picks the first view whose name the active window title ends with; for a title
                // ending in "Plan 1", a view named "Plan 1" matches. It stays null when no view
                // matches or GetViews returns null.
                this.selectedView = all?.FirstOrDefault<View>((Func<View, bool>)(x => name.EndsWith(x.Name)));
                // AutoFetch is switched off only for the reference-object count and switched back
                // on right after it.
                ModelObjectEnumerator.AutoFetch = false;
                // The flag is true if the model holds at least one reference model or reference
                // model object, and it later drives the link warning.
                bool flag = this.Options.TeklaModel.GetModelObjectSelector().GetAllObjectsWithType(new System.Type[2]
                {
                    typeof (ReferenceModelObject),
                    typeof (Tekla.Structures.Model.ReferenceModel)
                }).GetSize() > 0;
                this.NextEnabled = true;
                ModelObjectEnumerator.AutoFetch = true;
                // Only the first dispatcher is kept; the selection-change handler reuses it.
                this.dispatcher = this.dispatcher ?? returnUIExecutor;
                // The list and the warning flag are bound to the UI, so both are set inside the
                // callback passed to RunOnDispatcher.
                this.RunOnDispatcher(returnUIExecutor, (Action)(() =>
                {
                    this.List = new ObservableItems<ExportScopePage.ExportViewModel.ViewItem>(new List<ExportScopePage.ExportViewModel.ViewItem>
                    {
                        new ExportScopePage.ExportViewModel.ViewItem {Name = StringTable.Get(522403161)},
                        new ExportScopePage.ExportViewModel.ViewItem {Name = StringTable.Get(522403124)},
                        new ExportScopePage.ExportViewModel.ViewItem {Name = StringTable.Get(522403074)}
                    });
                    this.LinkWarningVisible = flag;
                }));
            }

            public void StartSelectionWatch()
            {
                this.isWatching = true;
                // Dropping any earlier handler first keeps repeated starts from subscribing twice
                // to the shared static events.
                if (this.selectionChangeHandler != null)
                    ExportScopePage.ExportViewModel.events.SelectionChange -= this.selectionChangeHandler;
                this.selectionChangeHandler =
                    new Tekla.Structures.Model.Events.SelectionChangeDelegate(() =>
                    {
                        // The dispatcher remembered by RefreshSelectionAsync is passed on; it is
                        // null if no refresh has run yet.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateSelection),
                            (object)this.dispatcher);
                        // After each selection change, the main window is activated again if
                        // another window is current.
                        if (ModelAccessor.GetCurrentWindowHandle() != SessionHelper.GetMainWindowHandle())
                            ModelAccessor.GetInstance().ActivateWindow(SessionHelper.GetMainWindowHandle());
                    });
                ExportScopePage.ExportViewModel.events.SelectionChange += this.selectionChangeHandler;
                ExportScopePage.ExportViewModel.events.Register();
            }

            public void StopSelectionWatch()
            {
                this.isWatching = false;
                if (this.selectionChangeHandler != null)
                {
                    ExportScopePage.ExportViewModel.events.SelectionChange -= this.selectionChangeHandler;
                    this.selectionChangeHandler = null;
                }
                // UnRegister is called even when no handler was attached.
                ExportScopePage.ExportViewModel.events.UnRegister();
            }

            private void RaiseSelectionChanged(object state)
            {
                // Invoked through Post with a null sender and null args; it does nothing when no
                // subscriber exists.
                if (this.selectionChanged == null)
                    return;
                this.selectionChanged((object)null, (EventArgs)null);
            }

            public sealed class ViewItem : ItemBase
            {
                private int elementCount;
                private string name;

                public int ElementCount
                {
                    get => this.elementCount;
                    set
                    {
                        if (this.elementCount == value)
                            return;
                        this.elementCount = value;
                        // Two change notifications are raised here; the Name getter reads
                        // elementCount, so its displayed text changes along with the count.
                        this.OnPropertyChanged(StringTable.Get(522403099));
                        this.OnPropertyChanged(StringTable.Get(522411310));
                    }
                }

                public override string Name
                {
                    get
                    {
                        // A positive count is appended between two table strings, e.g. a count of
                        // 3 gives name + separator + "3" + suffix; zero or a negative count shows
                        // the bare name.
                        if (this.elementCount > 0)
                            return this.name + StringTable.Get(522403048) + this.elementCount.ToString() + StringTable.Get(522403070);
                        return this.name;
                    }
                    set => this.name = value;
                }
            }
        }
    }
}

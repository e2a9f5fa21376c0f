/*
 * A Tekla Structures user control that acts as one export step. It lets the user pick one of three
 * list entries, finds the model view that is active, checks whether the model holds reference
 * models, and writes the choice into the shared Options on confirmation. The control passes its
 * calls on to its Settings view model, which it holds as the DataContext. GetModelViews starts the
 * flow: it subscribes to model selection events if needed and runs the view query on the thread
 * pool, passing the Dispatcher so the list is built on the UI thread. Selection changes queue a
 * count update, and SelectedViewChanged is raised when NextEnabled changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;

namespace Norsarel
{
    public sealed partial class ExportRalravioModel : UserControl, IExportStep, IHasOptions
    {
        public ExportRalravioModel()
        {
            InitializeComponent();

            // In the designer no Settings is created, so CurrentSettings stays null and nothing
            // subscribes to events.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                SetDataContext(new Settings());
                // The subscription is tied to this first Settings; a later SetDataContext with
                // another instance does not move it.
                CurrentSettings.SelectedViewChanged += Settings_SelectedViewChanged;
            }
        }

        public event Action ConfirmSelection;
        public event EventHandler SelectedViewChanged;

        private void Settings_SelectedViewChanged(object sender, EventArgs e)
            => SelectedViewChanged?.Invoke(sender, e);


        /// <summary>
        /// A direct cast, so a DataContext of any other type throws InvalidCastException.
        /// </summary>
        public Settings CurrentSettings => (Settings)DataContext;

        public void SetDataContext(Settings settings) => DataContext = settings;

        public Options Options
        {
            get => CurrentSettings.Options;
            set => CurrentSettings.Options = value;
        }

        public string Title => "Calbedex share point";



        public bool NextEnabled => CurrentSettings.NextEnabled;

        /// <summary>
        /// True whenever the Options do not support selection.
        /// </summary>
        public bool HasLinks => !Options.SupportsSelection;

        /// <summary>
        /// Runs the count update off the UI thread and passes this control's Dispatcher as the work
        /// item state.
        /// </summary>
        private void SelectionChange(object sender, SelectionChangedEventArgs e) =>
            ThreadPool.QueueUserWorkItem(new WaitCallback(CurrentSettings.UpdateSelectionCount), Dispatcher);

        public void Activate()
        {
        }

        public void ApplySelection()
        {
            // With no subscriber the Options are left unchanged.
            if (ConfirmSelection != null)
            {
                // Index 0 maps to false; indexes 1 and 2 both map to true.
                Options.ExportWorkingModelState = CurrentSettings.SelectedIndex > 0;
                Options.ExportElementGeoReferenceType = CurrentSettings.ExportElements;
                // The view fields become null when no active view was matched.
                Options.SelectedWorkingStateViewId = CurrentSettings.SelectedView?.Identifier.ID;
                Options.SelectedWorkingStateViewName = CurrentSettings.SelectedView?.Name;

                ConfirmSelection();
            }
        }
        public void GetModelViews()
        {
            // The flag prevents a second subscription when this is called more than once.
            if (!CurrentSettings.IsObservingSelection) CurrentSettings.ObserveSelection();
            // The list is cleared at once, and the background query fills it in again later.
            CurrentSettings.List = null;
            ThreadPool.QueueUserWorkItem(new WaitCallback(CurrentSettings.GetModelViews), Dispatcher);
        }
        /// <summary>
        /// Called with null state on the caller's thread, unlike the queued calls that pass a
        /// Dispatcher.
        /// </summary>
        public void RefreshSelection() => CurrentSettings.UpdateSelectionCount(null);

        public void StopObservingSelection() => CurrentSettings.StopObservingSelection();

        public sealed partial class Settings : ViewModelBase, IHasOptions
        {
            /// <summary>
            /// Static, so every Settings instance shares one selection event source.
            /// </summary>
            private static Events events = new Events();

            private ObservableCollection<SelectableView> list;
            private bool nextEnabled;
            private bool linkWarningVisible;
            private bool noSelectedObjectsVisible;
            private int selectedIndex;
            private Dispatcher dispatcher;
            public bool IsObservingSelection;
            private Options options;
            private List<ModelObject> exportElements;
            public Tekla.Structures.Model.UI.View SelectedView;
            /// <summary>
            /// Captures the synchronization context of the thread that builds Settings, which is
            /// the UI thread when the constructor creates it.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            public event EventHandler SelectedViewChanged;

            public Options Options
            {
                get => options;
                set => options = value;
            }

            public ObservableCollection<SelectableView> List
            {
                get => list;
                set
                {
                    if (list == value)
                        return;
                    list = value;
                    OnPropertyChanged(EncryptedStrings.Get(2006443702));
                }
            }

            public List<ModelObject> ExportElements
            {
                get => exportElements;
                set => exportElements = value;
            }

            public bool LinkWarningVisible
            {
                get => linkWarningVisible;
                set
                {
                    if (value != linkWarningVisible)
                    {
                        linkWarningVisible = value;
                        OnPropertyChanged(EncryptedStrings.Get(2006446581));
                    }
                }
            }

            public bool NoSelectedObjectsVisible
            {
                get => noSelectedObjectsVisible;
                set
                {
                    if (noSelectedObjectsVisible == value)
                        return;
                    noSelectedObjectsVisible = value;
                    OnPropertyChanged(EncryptedStrings.Get(2006446572));
                }
            }

            public int SelectedIndex
            {
                get => selectedIndex;
                set
                {
                    if (selectedIndex == value)
                        return;
                    selectedIndex = value;
                    OnPropertyChanged(EncryptedStrings.Get(2006446541));
                    // Indexes 0 and 1 turn Next back on. Index 2 leaves it as it was.
                    if (selectedIndex < 2)
                        NextEnabled = true;
                }
            }

            public bool NextEnabled
            {
                get => nextEnabled;
                set
                {
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    OnPropertyChanged(EncryptedStrings.Get(2006442759));
                    // Every real change of NextEnabled raises SelectedViewChanged through the
                    // captured context, not on the thread that set the value.
                    asyncOperation.Post(new SendOrPostCallback(RaiseSelectedViewChanged), null);
                }
            }

            /// <summary>
            /// Runs on a thread pool thread. It needs a Dispatcher as its state and does nothing
            /// without one.
            /// </summary>
            internal override void GetModelViews(object state)
            {
                Dispatcher currentDispatcher = state as Dispatcher;
                if (currentDispatcher == null)
                    return;

                // If the index was not already 1, this also sets NextEnabled to true, and the next
                // line then disables it while the query runs.
                SelectedIndex = 1;
                NextEnabled = false;
                IEnumerable<Tekla.Structures.Model.UI.View> views = ModelViews.GetViews(Options.Model);
                IntPtr viewHandle = ModelViews.GetActiveViewHandle();
                string windowTitle = WindowApi.GetInstance().GetWindowText(viewHandle);
                // Picks the first view whose name ends the active window's title. For a title
                // ending in "View 1", a view named "View 1" matches.
                SelectedView = views != null ? views.FirstOrDefault(view => windowTitle.EndsWith(view.Name)) : null;
                // Auto-fetch is turned off only for the reference model query and turned back on
                // right after it.
                ModelObjectEnumerator.AutoFetch = false;
                // Any ReferenceModelObject or ReferenceModel in the model counts as a reference
                // model.
                bool hasReferenceModels = Options.Model.GetModelObjectSelector()
                    .GetAllObjectsWithType(new Type[] { typeof(ReferenceModelObject), typeof(ReferenceModel) })
                    .GetSize() > 0;
                NextEnabled = true;
                ModelObjectEnumerator.AutoFetch = true;
                // Only the first Dispatcher received is kept. OnSelectionChange passes this stored
                // one, which is null until this method has run.
                dispatcher = dispatcher ?? currentDispatcher;
                // The list and the warning flag are bound to the UI, so they are set on the
                // dispatcher thread.
                base.InvokeOnDispatcher(currentDispatcher, () =>
                {
                    List<SelectableView> items = new List<SelectableView>();
                    items.Add(new SelectableView { Name = EncryptedStrings.Get(2006447696) });
                    items.Add(new SelectableView { Name = EncryptedStrings.Get(2006447687) });
                    items.Add(new SelectableView { Name = EncryptedStrings.Get(2006447673) });
                    List = new ObservableCollection<SelectableView>(items);
                    LinkWarningVisible = hasReferenceModels;
                });
            }

            public void ObserveSelection()
            {
                IsObservingSelection = true;
                // Register follows the handler so no change is missed once events flow.
                events.SelectionChange += new Events.SelectionChangeDelegate(OnSelectionChange);
                events.Register();
            }

            public void StopObservingSelection()
            {
                IsObservingSelection = false;
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added earlier.
                events.SelectionChange -= new Events.SelectionChangeDelegate(OnSelectionChange);
                events.UnRegister();
            }

            public void OnSelectionChange()
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateSelectionCount), dispatcher);
                // Brings the Tekla main window to the front after each selection change if it is
                // not already in front.
                if (WindowApi.GetForegroundWindow() != TeklaMainWindow.GetHandle())
                    WindowApi.GetInstance().SetForegroundWindow(TeklaMainWindow.GetHandle());
            }

            private void RaiseSelectedViewChanged(object state)
            {
                SelectedViewChanged?.Invoke(null, null);
            }

            public sealed class SelectableView : SelectableItem
            {
                private int elementCount;
                private string name;

                public int ElementCount
                {
                    get => elementCount;
                    set
                    {
                        if (elementCount == value)
                            return;
                        elementCount = value;
                        // Two change notifications are raised so that bindings which depend on the
                        // count both refresh.
                        OnPropertyChanged(EncryptedStrings.Get(2006447662));
                        OnPropertyChanged(EncryptedStrings.Get(2006351664));
                    }
                }

                public override string Name
                {
                    get
                    {
                        // A count of 5 gives the name, then the first fixed string, then "5", then
                        // the second fixed string. Zero or less gives the bare name.
                        if (elementCount > 0)
                            return name + EncryptedStrings.Get(2006447619) + elementCount.ToString() + EncryptedStrings.Get(2006447629);
                        return name;
                    }
                    set => name = value;
                }
            }
        }
    }
}

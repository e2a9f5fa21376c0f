/*
 * Hosts a seven-step export wizard: a WPF user control holds an array of pages and a nested view
 * model whose SelectedIndex picks the current step and which step's visibility flag is set.
 * GoBack, Finish and Cancel, and the Prev, Next, Title and Export queries, all read SelectedIndex
 * from the view model and forward to or read from the page at that index. Changing SelectedIndex
 * makes the view model recompute its flags and raise its state event, which the control relays as
 * its view-changed event so listeners can re-query those properties. Every page receives the same
 * AppState instance, so options set on one step are visible to the others.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace ExportWizard
{
    public sealed partial class WizardControl : UserControl
    {
        /// <summary>
        /// Raised from OnSelectionChanged, which runs whenever the view model reports a state
        /// change, so subscribers learn that PrevEnabled, NextEnabled, Title and the other queries
        /// may now return new values.
        /// </summary>
        private EventHandler viewChanged;
        private EventHandler selectionChanged;
        /// <summary>
        /// Indexed by SelectedIndex; the order here must match the case numbers in
        /// WizardViewModel.UpdateVisibility, where index 0 is the building step and index 6 is the
        /// export step.
        /// </summary>
        internal IWizardPage[] Pages;

        /// <summary>
        /// One instance shared by reference with every page in the constructor and returned as-is
        /// by GetOptions.
        /// </summary>
        private AppState options = new AppState();

        public WizardControl()
        {
            InitializeComponent();

            // In the designer the constructor stops here, so no view model is set and Pages stays
            // null; any member that reads SelectedIndex or Pages would then fail.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            SetViewModel(new WizardViewModel());

            Pages = new IWizardPage[]
            {
                BuildingStep, AgendaStep, GeometryStep, DrawingStep, LevelMappingStep, DocumentStep, ExportStep,
            };

            viewChanged?.Invoke(null, null);

            // Relays the view model's state event to viewChanged through OnStateChanged and
            // OnSelectionChanged, dropping the original sender and arguments.
            GetViewModel().AddStateChanged((s, e) => OnStateChanged(null, null));

            foreach (var x in Pages)
            {
                // Assigns the same AppState object to each page, not a copy per page.
                x.Options = options;
            }
        }

        /// <summary>
        /// Lock-free subscribe: it combines the handler into a snapshot and retries if another
        /// thread replaced the field before the CompareExchange, so no concurrent add is lost.
        /// </summary>
        public void AddSelectionChanged(EventHandler value)
        {
            EventHandler handler2;
            EventHandler handler = selectionChanged;
            do
            {
                handler2 = handler;
                EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                // CompareExchange returns the field's value before the swap; if that differs from
                // the snapshot, the loop runs again with the newer list.
                handler = Interlocked.CompareExchange(ref selectionChanged, value2, handler2);
            }
            while (handler != handler2);
        }
        public void RemoveSelectionChanged(EventHandler value)
        {
            EventHandler handler2;
            EventHandler handler = selectionChanged;
            do
            {
                handler2 = handler;
                EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                handler = Interlocked.CompareExchange(ref selectionChanged, value2, handler2);
            }
            while (handler != handler2);
        }

        public void AddViewChanged(EventHandler value)
        {
            EventHandler handler2;
            EventHandler handler = viewChanged;
            do
            {
                handler2 = handler;
                EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                handler = Interlocked.CompareExchange(ref viewChanged, value2, handler2);
            }
            while (handler != handler2);
        }
        public void RemoveViewChanged(EventHandler value)
        {
            EventHandler handler2;
            EventHandler handler = viewChanged;
            do
            {
                handler2 = handler;
                EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                handler = Interlocked.CompareExchange(ref viewChanged, value2, handler2);
            }
            while (handler != handler2);
        }

        /// <summary>
        /// Stored only in the view model; assigning the value it already holds changes nothing and
        /// raises no events.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return GetViewModel().SelectedIndex;
            }
            set
            {
                GetViewModel().SelectedIndex = value;
            }
        }

        /// <summary>
        /// Casts DataContext directly, so this throws if DataContext was replaced with another type
        /// and returns null if it was never set.
        /// </summary>
        public WizardViewModel GetViewModel()
        {
            return (WizardViewModel)DataContext;
        }

        public void SetViewModel(WizardViewModel viewModel)
        {
            DataContext = viewModel;
        }

        public AppState GetOptions()
        {
            return options;
        }

        public bool PrevEnabled => SelectedIndex > 0;
        /// <summary>
        /// A negative index disables Next; otherwise the current page decides.
        /// </summary>
        public bool NextEnabled => SelectedIndex < 0 ? false : Pages[SelectedIndex].NextEnabled;

        public string Title => SelectedIndex < 0 ? "" : Pages[SelectedIndex].Title;

        /// <summary>
        /// True only when the current page is an ExportPage instance.
        /// </summary>
        public bool ExportEnabled => Pages[SelectedIndex] is ExportPage;

        public bool CancelEnabled => true;

        /// <summary>
        /// Finish and Cancel below both forward to the current page and do nothing when
        /// SelectedIndex is negative.
        /// </summary>
        public void Finish()
        {
            if (SelectedIndex >= 0)
            {
                Pages[SelectedIndex].Finish();
            }
        }

        /// <summary>
        /// Steps back one page, then keeps stepping back past pages that report IsSkipped; page 0
        /// is never tested, so it is always a valid landing point.
        /// </summary>
        public void GoBack()
        {
            var index = Math.Max(0, SelectedIndex - 1);
            // Example: from index 4, with pages 3 and 2 skipped, the loop tests 3, then 2, stops
            // at 1 and selects it; from index 0 or 1 the result is 0.
            while (index > 0)
            {
                if (Pages[index].IsSkipped())
                {
                    index--;
                }
                else
                {
                    break;
                }
            }
            SelectedIndex = index;
            // Runs even when the index did not change, such as GoBack on page 0; in that case the
            // setter returns early and no view-changed event is raised.
            Pages[SelectedIndex].OnNavigatedBack();
        }

        public void Cancel()
        {
            if (SelectedIndex >= 0)
            {
                Pages[SelectedIndex].Cancel();
            }
        }

        /// <summary>
        /// Adapter from the view model's state event to the control's view-changed event.
        /// </summary>
        private void OnStateChanged(object sender, object e)
        {
            OnSelectionChanged(null, null);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            viewChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Keeps the selected step index and one visibility flag per step; each setter notifies
        /// only on a real change, and a change of SelectedIndex rebuilds all flags.
        /// </summary>
        public sealed class WizardViewModel : ViewModelBase
        {
            private bool nextReady;
            private bool buildingSelectionVisible;
            private bool agendaVisible;
            private bool geometrySelectionVisible;
            private bool drawingSelectionVisible;
            private bool levelMappingVisible;
            private bool documentPropertiesVisible;
            private bool confirmStartVisible;
            private int selectedIndex;

            public WizardViewModel()
            {
                UpdateVisibility();
            }

            /// <summary>
            /// Raised at the end of every UpdateVisibility call; WizardControl subscribes to it.
            /// </summary>
            private EventHandler stateChanged;
            public void AddStateChanged(EventHandler value)
            {
                EventHandler handler2;
                EventHandler handler = stateChanged;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref stateChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            public void RemoveStateChanged(EventHandler value)
            {
                EventHandler handler2;
                EventHandler handler = stateChanged;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref stateChanged, value2, handler2);
                }
                while (handler != handler2);
            }

            /// <summary>
            /// Not set by UpdateVisibility; it changes only when other code assigns it.
            /// </summary>
            public bool NextReady
            {
                get { return nextReady; }
                set
                {
                    if (nextReady == value) return;
                    nextReady = value;
                    OnPropertyChanged(nameof(WizardViewModel.NextReady));
                }
            }

            public bool BuildingSelectionVisible
            {
                get { return buildingSelectionVisible; }
                set
                {
                    if (buildingSelectionVisible == value) return;
                    buildingSelectionVisible = value;
                    OnPropertyChanged(nameof(BuildingSelectionVisible));
                }
            }

            public bool AgendaVisible
            {
                get { return agendaVisible; }
                set
                {
                    if (agendaVisible == value) return;
                    agendaVisible = value;
                    OnPropertyChanged(nameof(AgendaVisible));
                }
            }

            public bool GeometrySelectionVisible
            {
                get { return geometrySelectionVisible; }
                set
                {
                    if (geometrySelectionVisible == value) return;
                    geometrySelectionVisible = value;
                    OnPropertyChanged(nameof(GeometrySelectionVisible));
                }
            }

            public bool DrawingSelectionVisible
            {
                get { return drawingSelectionVisible; }
                set
                {
                    if (drawingSelectionVisible == value) return;
                    drawingSelectionVisible = value;
                    OnPropertyChanged(nameof(DrawingSelectionVisible));
                }
            }

            public bool LevelMappingVisible
            {
                get { return levelMappingVisible; }
                set
                {
                    if (levelMappingVisible == value) return;
                    levelMappingVisible = value;
                    OnPropertyChanged(nameof(LevelMappingVisible));
                }
            }

            public bool DocumentPropertiesVisible
            {
                get { return documentPropertiesVisible; }
                set
                {
                    if (documentPropertiesVisible == value) return;
                    documentPropertiesVisible = value;
                    OnPropertyChanged(nameof(DocumentPropertiesVisible));
                }
            }

            public bool ConfirmStartVisible
            {
                get { return confirmStartVisible; }
                set
                {
                    if (confirmStartVisible == value) return;
                    confirmStartVisible = value;
                    OnPropertyChanged(nameof(ConfirmStartVisible));
                }
            }

            /// <summary>
            /// Both OnPropertyChanged and UpdateVisibility run only when the new value differs from
            /// the stored one.
            /// </summary>
            public int SelectedIndex
            {
                get { return selectedIndex; }
                set
                {
                    if (selectedIndex == value) return;
                    selectedIndex = value;
                    OnPropertyChanged(nameof(SelectedIndex));
                    // Runs after the index notification, so listeners to the state event see the
                    // flags that match the new index.
                    UpdateVisibility();
                }
            }

            /// <summary>
            /// Clears every flag, then sets the one matching SelectedIndex; any index outside 0 to
            /// 6, including negative values, leaves all flags false.
            /// </summary>
            private void UpdateVisibility()
            {
                // Clearing first keeps at most one flag true. Moving from 2 to 3, for example,
                // notifies GeometrySelectionVisible going false and DrawingSelectionVisible going
                // true; flags already false raise nothing.
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;

                // From the constructor, selectedIndex is still 0, so the building step is visible
                // from the start.
                switch (SelectedIndex)
                {
                    case 0:
                        BuildingSelectionVisible = true;
                        break;
                    case 1:
                        AgendaVisible = true;
                        break;
                    case 2:
                        GeometrySelectionVisible = true;
                        break;
                    case 3:
                        DrawingSelectionVisible = true;
                        break;
                    case 4:
                        LevelMappingVisible = true;
                        break;
                    case 5:
                        DocumentPropertiesVisible = true;
                        break;
                    case 6:
                        ConfirmStartVisible = true;
                        break;
                }

                // Raised on every call, even if no flag changed; from the constructor no handler
                // is attached yet, so nothing receives this first call.
                stateChanged?.Invoke(this, null);
            }

            /// <summary>
            /// Intentionally empty override; the parameter is ignored.
            /// </summary>
            internal override void Activate(object parameter)
            {
            }
        }
    }
}

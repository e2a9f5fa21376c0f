/*
 * Drives a seven-step export wizard. The constructor makes a WizardState the DataContext, lists
 * the step views in a fixed order and hands every step the same options. SelectedIndex lives in
 * the state, whose setter recomputes which page flag is true and raises its visibility event; the
 * control forwards that event to its loaded handlers. Navigation and the enabled flags read the
 * step at the current index, so Steps and the cases in UpdateVisibility must stay aligned.
 */
namespace App.ExportWizard
{
    using System;
    using System.Windows;
    /// <summary>
    /// Interaction logic for qg3DH4W072D3P9S8XA8DUF6Q5KF4U0RZ11ELTN1RXH3W2U62B7MTJRD27W8QS4NJW7PYJKRVTH2DLUH7CH5DYJUY949Z0JTY410D80.xaml
    /// </summary>
    public sealed partial class WizardControl : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Combined delegate of selection-changed subscribers, changed only through the lock-free
        /// add and remove methods below.
        /// </summary>
        private System.EventHandler selectionChanged;

        /// <summary>
        /// Combined delegate of loaded subscribers; RaiseLoaded invokes it each time the state
        /// reports a visibility change.
        /// </summary>
        private System.EventHandler loaded;

        /// <summary>
        /// Step views in wizard order. Index i here is the page that UpdateVisibility shows for
        /// SelectedIndex i, so reordering one list requires reordering the other.
        /// </summary>
        internal IExportView[] Steps;

        /// <summary>
        /// Options object created with the control; the constructor assigns it to every step and
        /// GetOptions returns it.
        /// </summary>
        private DrawingExportModel options = new DrawingExportModel();

        public WizardControl()
        {
            this.InitializeComponent();
            // In design mode nothing below runs, so Steps stays null and DataContext holds no
            // WizardState.
            if(!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                this.SetState(new WizardControl.WizardState());
                this.Steps = new IExportView[]{this.BuildingSelectionPage, this.AgendaPage, this.GeometryPage, this.DrawingPage, this.LevelMappingPage, this.DocumentPropertiesPage, this.ConfirmStartPage};
                if(loaded != null) loaded(null, null);
                // This subscription happens only after the state was built, so the state's first
                // UpdateVisibility raises nothing here and only later index changes reach the
                // loaded handlers. A state passed to SetState afterwards has no such subscription.
                this.GetState().AddVisibilityChangedHandler(this.OnVisibilityChanged);
                foreach(var page in this.Steps) {
                    page.Options = this.options;
                }
            }
        }

        /// <summary>
        /// Lock-free add: read the current delegate, build a combined one, and install it with
        /// CompareExchange only if the field still holds what was read. If another thread changed
        /// it in between, retry with that newer value so no subscription is lost. The other three
        /// handler methods use the same loop with Combine or Remove.
        /// </summary>
        public void AddSelectionChangedHandler(System.EventHandler handler) {
            System.EventHandler current = this.selectionChanged;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, combined, expected);
            } while ((object)current != expected);
        }

        public void RemoveSelectionChangedHandler(System.EventHandler handler) {
            System.EventHandler current = this.selectionChanged;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, remaining, expected);
            } while ((object)current != expected);
        }

        public void AddLoadedHandler(System.EventHandler handler) {
            System.EventHandler current = this.loaded;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.loaded, combined, expected);
            } while ((object)current != expected);
        }

        public void RemoveLoadedHandler(System.EventHandler handler) {
            System.EventHandler current = this.loaded;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.loaded, remaining, expected);
            } while ((object)current != expected);
        }

        /// <summary>
        /// The index is stored in the WizardState held in DataContext, not in this control, so it
        /// follows whatever SetState installed. Setting it goes through the state's setter, which
        /// updates the page flags.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.GetState().SelectedIndex; }
            set { this.GetState().SelectedIndex = value; }
        }

        /// <summary>
        /// The explicit cast throws if DataContext holds another type and yields null if it is
        /// unset, as in design mode.
        /// </summary>
        public WizardControl.WizardState GetState() {
            return (WizardControl.WizardState)this.DataContext;
        }

        public void SetState(WizardControl.WizardState state) {
            this.DataContext = state;
        }

        public DrawingExportModel GetOptions() {
            return this.options;
        }

        public bool PrevEnabled
        {
            get { return this.SelectedIndex > 0; }
        }

        public bool NextEnabled
        {
            // A negative index means no step is current, so Next is off; otherwise the current
            // step decides.
            get { return this.SelectedIndex >= 0 ? this.Steps[this.SelectedIndex].NextEnabled : false; }
        }

        public string Title
        {
            // Example: SelectedIndex -1 gives the title Start, and 3 gives the title of
            // DrawingPage.
            get { return this.SelectedIndex >= 0 ? this.Steps[this.SelectedIndex].Title : "Start"; }
        }

        public bool ExportEnabled
        {
            get { return this.Steps[SelectedIndex] is ConfirmStartStep; }
        }

        public bool CancelEnabled
        {
            get { return true; }
        }

        public void CancelCurrentStep() {
            // A negative index means no current step, so nothing is called.
            if(this.SelectedIndex >= 0)
                this.Steps[SelectedIndex].__n4f53ae9806866fabed97fe0c();
        }

        /// <summary>
        /// Example: from index 4, start at 3. If Steps[3].__na6bd003a2b8d8cded54d2dd8 returns true,
        /// move to 2; if Steps[2] returns false, stop there, set SelectedIndex to 2 and call
        /// __n36d46b6bcacd023fa14643bd on Steps[2]. Step 0 is never asked, so the result is never
        /// below 0, and from index 0 the index stays 0.
        /// </summary>
        public void GoBack() {
            int index = Math.Max(0, SelectedIndex-1);
            while(index > 0 && Steps[index].__na6bd003a2b8d8cded54d2dd8()) {
                index--;
            }
            this.SelectedIndex = index;
            Steps[SelectedIndex].__n36d46b6bcacd023fa14643bd();
        }

        public void ExportCurrentStep() {
            if(this.SelectedIndex >= 0)
                Steps[SelectedIndex].__n66a4ae793150276cfe1f5ed4();
        }

        /// <summary>
        /// Adapts the state's visibility event to the loaded handlers; the sender and arguments are
        /// dropped.
        /// </summary>
        private void OnVisibilityChanged(object sender, object e) {
            RaiseLoaded(null, null);
        }

        private void RaiseLoaded(object sender, EventArgs e) {
            // The delegate is copied to a local first so that a handler removed by another thread
            // between the null test and the call cannot leave a null delegate to invoke. Handlers
            // receive a null sender and null arguments.
            System.EventHandler handler = loaded;
            if((object)handler == null) {
                return;
            }
            handler(null, null);
        }

        /// <summary>
        /// Bindable wizard state: the selected index plus one visibility flag per page, of which at
        /// most one is true.
        /// </summary>
        public sealed class WizardState : ViewModelBase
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

            /// <summary>
            /// selectedIndex starts at 0 and the setter skips equal values, so this call is what
            /// makes the first page visible. visibilityChanged is still null here, so no event
            /// fires.
            /// </summary>
            public WizardState() {
                this.UpdateVisibility();
            }

            public void AddVisibilityChangedHandler(System.EventHandler handler) {
                System.EventHandler current = this.visibilityChanged;
                System.EventHandler expected;
                do {
                    expected = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref this.visibilityChanged, combined, expected);
                } while ((object)current != expected);
            }

            public void RemoveVisibilityChangedHandler(System.EventHandler handler) {
                System.EventHandler current = this.visibilityChanged;
                System.EventHandler expected;
                do {
                    expected = current;
                    System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref this.visibilityChanged, remaining, expected);
                } while ((object)current != expected);
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private System.EventHandler visibilityChanged;

            public bool NextReady
            {
                get { return nextReady; }
                set
                {
                    // Equal values return early, so __n672b189930caa966fefbc369 runs only on a
                    // real change; every flag setter below follows this pattern.
                    if (nextReady == value) return; nextReady = value;
                    __n672b189930caa966fefbc369("NextReady");
                }
            }

            public bool BuildingSelectionVisible
            {
                get { return buildingSelectionVisible; }
                set
                {
                    if (buildingSelectionVisible == value) return; buildingSelectionVisible = value;
                    __n672b189930caa966fefbc369("BuildingSelectionVisible");
                }
            }

            public bool AgendaVisible
            {
                get { return agendaVisible; }
                set
                {
                    if (agendaVisible == value) return; agendaVisible = value;
                    __n672b189930caa966fefbc369("AgendaVisible");
                }
            }

            public bool GeometrySelectionVisible
            {
                get { return geometrySelectionVisible; }
                set
                {
                    if (geometrySelectionVisible == value) return; geometrySelectionVisible = value;
                    __n672b189930caa966fefbc369("GeometrySelectionVisible");
                }
            }

            public bool DrawingSelectionVisible
            {
                get { return drawingSelectionVisible; }
                set
                {
                    if (drawingSelectionVisible == value) return; drawingSelectionVisible = value;
                    __n672b189930caa966fefbc369("DrawingSelectionVisible");
                }
            }

            public bool LevelMappingVisible
            {
                get { return levelMappingVisible; }
                set
                {
                    if (levelMappingVisible == value) return; levelMappingVisible = value;
                    __n672b189930caa966fefbc369("LevelMappingVisible");
                }
            }

            public bool DocumentPropertiesVisible
            {
                get { return documentPropertiesVisible; }
                set
                {
                    if (documentPropertiesVisible == value) return; documentPropertiesVisible = value;
                    __n672b189930caa966fefbc369("DocumentPropertiesVisible");
                }
            }

            public bool ConfirmStartVisible
            {
                get { return confirmStartVisible; }
                set
                {
                    if (confirmStartVisible == value) return; confirmStartVisible = value;
                    __n672b189930caa966fefbc369("ConfirmStartVisible");
                }
            }

            public int SelectedIndex
            {
                get { return selectedIndex; }
                set
                {
                    // Changing the index recomputes the flags and raises visibilityChanged;
                    // assigning the same index does neither.
                    if (selectedIndex == value) return; selectedIndex = value;
                    __n672b189930caa966fefbc369("SelectedIndex");
                    this.UpdateVisibility();
                }
            }

            /// <summary>
            /// Clears all seven flags, then sets the one for the current index. Example: going from
            /// 2 to 3 turns GeometrySelectionVisible false and DrawingSelectionVisible true, and
            /// the other clears do nothing because those flags were already false. An index outside
            /// 0 to 6 leaves every page hidden.
            /// </summary>
            private void UpdateVisibility() {
                this.BuildingSelectionVisible = false;
                this.AgendaVisible = false;
                this.GeometrySelectionVisible = false;
                this.DrawingSelectionVisible = false;
                this.ConfirmStartVisible = false;
                this.LevelMappingVisible = false;
                this.DocumentPropertiesVisible = false;
                switch(this.SelectedIndex)
                {
                    case 0:
                    this.BuildingSelectionVisible = true;
                    break;
                    case 1:
                    this.AgendaVisible = true;
                    break;
                    case 2:
                    this.GeometrySelectionVisible = true;
                    break;
                    case 3:
                    this.DrawingSelectionVisible = true;
                    break;
                    case 4:
                    this.LevelMappingVisible = true;
                    break;
                    case 5:
                    this.DocumentPropertiesVisible = true;
                    break;
                    case 6:
                    this.ConfirmStartVisible = true;
                    break;
                }
                // The event is raised once per call, after all flags are final, so listeners see a
                // consistent set. The null-conditional call covers the case where no handler is
                // subscribed.
                this.visibilityChanged?.Invoke(this, null);
            }

            internal override void OnStateChanged(object e)
            {
            }
        }
    }
}

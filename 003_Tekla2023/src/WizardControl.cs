namespace App.Wizard
{
    /// <summary>
    /// Main view
    /// </summary>
    public sealed class WizardControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Current view model
        /// </summary>
        public sealed class WizardState : ViewModelBase
        {
            public WizardState()
            {
                UpdateVisibility();
            }
            public void AddStateChanged(System.EventHandler handler)
            {
                System.EventHandler current = stateChanged;
                System.EventHandler expected;
                do
                {
                    expected = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref stateChanged, combined, expected);
                }
                while ((object)current != expected);
            }
            public void RemoveStateChanged(System.EventHandler handler)
            {
                System.EventHandler current = stateChanged;
                System.EventHandler expected;
                do
                {
                    expected = current;
                    System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref stateChanged, remaining, expected);
                }
                while ((object)current != expected);
            }
            public bool NextReady
            {
                get
                {
                    return nextReady;
                }
                set
                {
                    if (nextReady == value) { return; }
                    nextReady = value;
                    RaisePropertyChanged("NextReady");
                }
            }
            private bool nextReady;
            /// <summary>
            /// Building selection is visible
            /// </summary>
            public bool BuildingSelectionVisible
            {
                get
                {
                    return buildingSelectionVisible;
                }
                set
                {
                    if (buildingSelectionVisible == value) { return; }
                    buildingSelectionVisible = value;
                    RaisePropertyChanged("BuildingSelectionVisible");
                }
            }
            private bool buildingSelectionVisible;
            /// <summary>
            /// Agenda export is visible
            /// </summary>
            public bool AgendaVisible
            {
                get
                {
                    return agendaVisible;
                }
                set
                {
                    if (agendaVisible == value) { return; }
                    agendaVisible = value;
                    RaisePropertyChanged("AgendaVisible");
                }
            }
            private bool agendaVisible;
            /// <summary>
            /// Geometry selection is visible
            /// </summary>
            public bool GeometrySelectionVisible
            {
                get
                {
                    return geometrySelectionVisible;
                }
                set
                {
                    if (geometrySelectionVisible == value) { return; }
                    geometrySelectionVisible = value;
                    RaisePropertyChanged("GeometrySelectionVisible");
                }
            }
            private bool geometrySelectionVisible;
            /// <summary>
            /// Drawing selection is visible
            /// </summary>
            public bool DrawingSelectionVisible
            {
                get
                {
                    return drawingSelectionVisible;
                }
                set
                {
                    if (drawingSelectionVisible == value) { return; }
                    drawingSelectionVisible = value;
                    RaisePropertyChanged("DrawingSelectionVisible");
                }
            }
            private bool drawingSelectionVisible;
            /// <summary>
            /// Level mapping is visible
            /// </summary>
            public bool LevelMappingVisible
            {
                get
                {
                    return levelMappingVisible;
                }
                set
                {
                    if (levelMappingVisible == value) { return; }
                    levelMappingVisible = value;
                    RaisePropertyChanged("LevelMappingVisible");
                }
            }
            private bool levelMappingVisible;
            /// <summary>
            /// Document properties are visible
            /// </summary>
            public bool DocumentPropertiesVisible
            {
                get
                {
                    return documentPropertiesVisible;
                }
                set
                {
                    if (documentPropertiesVisible == value) { return; }
                    documentPropertiesVisible = value;
                    RaisePropertyChanged("DocumentPropertiesVisible");
                }
            }
            private bool documentPropertiesVisible;
            /// <summary>
            /// Confirm start is visible
            /// </summary>
            public bool ConfirmStartVisible
            {
                get
                {
                    return confirmStartVisible;
                }
                set
                {
                    if (confirmStartVisible == value) { return; }
                    confirmStartVisible = value;
                    RaisePropertyChanged("ConfirmStartVisible");
                }
            }
            private bool confirmStartVisible;
            /// <summary>
            /// Index of the current page
            /// </summary>
            public int SelectedIndex
            {
                get
                {
                    return selectedIndex;
                }
                set
                {
                    if (selectedIndex == value) { return; }
                    selectedIndex = value;
                    RaisePropertyChanged("SelectedIndex");
                    UpdateVisibility();
                }
            }
            private int selectedIndex;
            private void UpdateVisibility()
            {
                // Reset
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;
                switch (SelectedIndex)
                {
                    case 0: BuildingSelectionVisible = true; break;
                    case 1: AgendaVisible = true; break;
                    case 2: GeometrySelectionVisible = true; break;
                    case 3: DrawingSelectionVisible = true; break;
                    case 4: LevelMappingVisible = true; break;
                    case 5: DocumentPropertiesVisible = true; break;
                    case 6: ConfirmStartVisible = true; break;
                }
                stateChanged?.Invoke(this, null);
            }
            private System.EventHandler stateChanged;
            internal void OnActivated(object parameter)
            {
            }
        }
        public void AddSelectionChanged(System.EventHandler handler)
        {
            System.EventHandler current = selectionChanged;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, combined, expected);
            }
            while ((object)current != expected);
        }
        public void RemoveSelectionChanged(System.EventHandler handler)
        {
            System.EventHandler current = selectionChanged;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, remaining, expected);
            }
            while ((object)current != expected);
        }
        public void AddInitialized(System.EventHandler handler)
        {
            System.EventHandler current = initialized;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref initialized, combined, expected);
            }
            while ((object)current != expected);
        }
        public void RemoveInitialized(System.EventHandler handler)
        {
            System.EventHandler current = initialized;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref initialized, remaining, expected);
            }
            while ((object)current != expected);
        }
        public int SelectedIndex
        {
            get
            {
                return GetState().SelectedIndex;
            }
            set
            {
                GetState().SelectedIndex = value;
            }
        }
        public WizardControl.WizardState GetState()
        {
            return (WizardState)DataContext;
        }
        public void SetState(WizardState state)
        {
            DataContext = state;
        }
        private System.EventHandler selectionChanged;
        public DrawingExport GetOptions()
        {
            return options;
        }
        internal IExportStep[] Pages;
        private DrawingExport options = new DrawingExport();
        private System.EventHandler initialized;
        /// <summary>
        /// Create and prepare view
        /// </summary>
        public WizardControl()
        {
            InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                SetState(new WizardState());
                Pages = new IExportStep[] { BuildingView, AgendaView, GeometryView, DrawingView, LevelMappingView, DocumentPropertiesView, ExportView };
                initialized?.Invoke(null, null);
                GetState().AddStateChanged(OnStateChanged);
                foreach (IExportStep page in Pages)
                {
                    page.Options = options;
                }
            }
        }
        /// <summary>
        /// Previous click is enabled
        /// </summary>
        public bool PrevEnabled
        {
            get
            {
                return SelectedIndex > 0;
            }
        }
        /// <summary>
        /// Next click is enabled
        /// </summary>
        public bool NextEnabled
        {
            get
            {
                return (SelectedIndex >= 0) ? Pages[SelectedIndex].NextEnabled : false;
            }
        }
        /// <summary>
        /// Title of current page
        /// </summary>
        public string Title
        {
            get
            {
                return SelectedIndex >= 0 ? Pages[SelectedIndex].Title : "";
            }
        }
        /// <summary>
        /// Export is currently enabled
        /// </summary>
        public bool ExportEnabled
        {
            get
            {
                return Pages[SelectedIndex] is SyncOptionsPanel;
            }
        }
        /// <summary>
        /// Cancel is currently enabled
        /// </summary>
        public bool CancelEnabled
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Deactivates the current page
        /// </summary>
        public void DeactivateCurrent()
        {
            if (SelectedIndex >= 0)
            {
                Pages[SelectedIndex].OnDeactivated();
            }
        }
        /// <summary>
        /// User wants to go to previous page
        /// </summary>
        public void PreviousPage()
        {
            int i = System.Math.Max(0, SelectedIndex - 1);
            while (i > 0 && Pages[i].IsSkipped())
            {
                --i;
            }
            SelectedIndex = i;
            Pages[SelectedIndex].OnActivated();
        }
        /// <summary>
        /// User wants to go to next page
        /// </summary>
        public void ActivateCurrent()
        {
            if (SelectedIndex >= 0)
            {
                Pages[SelectedIndex].Proceed();
            }
        }
        private void OnStateChanged(object sender, object args)
        {
            RaiseInitialized(null, null);
        }
        private void MoveToNextPage()
        {
            int i = SelectedIndex + 1;
            while (Pages[i].IsSkipped())
            {
                ++i;
            }
            SelectedIndex = i;
            selectionChanged?.Invoke(null, null);
            if (SelectedIndex >= 0)
            {
                Pages[SelectedIndex].BeginLoad();
            }
        }
        private void RaiseInitialized(object sender, System.EventArgs args)
        {
            initialized?.Invoke(null, null);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Tekla%202023;component/controls/conversionview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventHandler(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                this.BuildingView = ((App.Wizard.ExportWizardView)(target));
                return;
            case 2:
                this.AgendaView = ((global::Wizard.BasePointPage)(target));
                return;
            case 3:
                this.GeometryView = ((App.Wizard.ExportSourceStep)(target));
                return;
            case 4:
                this.DrawingView = ((global::a.DrawingStep)(target));
                return;
            case 5:
                this.LevelMappingView = ((App.Wizard.LevelMappingPage)(target));
                return;
            case 6:
                this.DocumentPropertiesView = ((App.Wizard.UploadView)(target));
                return;
            case 7:
                this.ExportView = ((App.Wizard.SyncOptionsPanel)(target));
                return;
            default:
                this.contentLoaded = true;
                return;
            }
        }
        internal ExportWizardView BuildingView;
        internal global::Wizard.BasePointPage AgendaView;
        internal ExportSourceStep GeometryView;
        internal global::a.DrawingStep DrawingView;
        internal LevelMappingPage LevelMappingView;
        internal UploadView DocumentPropertiesView;
        internal SyncOptionsPanel ExportView;
        private bool contentLoaded;
    }
}

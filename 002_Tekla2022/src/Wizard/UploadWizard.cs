#pragma warning disable CS1591

namespace Wizard {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;


    /// <summary>
    /// UploadWizard
    /// </summary>
    public sealed class UploadWizard : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private System.EventHandler selectionChanged;
        
        private System.EventHandler initialized;
        
        internal IUploadView[] Steps;

        internal ImportPage ImportStep;
        
        internal BasePointPage SelectionStep;
        
        internal ExportControl AgendaStep;
        
        internal GeometryPage GeometryStep;
        
        internal LevelMappingDialog DrawingStep;
        
        internal UploadPage LevelMappingStep;
        
        internal OptionsPanel ExportStep;

        private bool contentLoaded;

        private DrawingExportJob options = new DrawingExportJob();

        public UploadWizard() {
            this.InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                this.SetViewModel(new UploadWizard.WizardViewModel());
                this.Steps = new IUploadView[] {
                        this.ImportStep,
                        this.SelectionStep,
                        this.AgendaStep,
                        this.GeometryStep,
                        this.DrawingStep,
                        this.LevelMappingStep,
                        this.ExportStep};
                if (this.initialized != null) {
                    this.initialized(null, null);
                }
                this.GetViewModel().AddStateChanged(new System.EventHandler(this.OnViewModelStateChanged));
                foreach (IUploadView target in this.Steps) {
                    target.Options = this.options;
                }
            }
        }
        public void AddSelectionChanged(System.EventHandler handler) {
            System.EventHandler existing = this.selectionChanged;
            System.EventHandler take;
            do {
                take = existing;
                System.EventHandler perform = ((System.EventHandler)(System.Delegate.Combine(take, handler)));
                existing = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, perform, take);
            }
            while ((existing != take));
        }

        public void RemoveSelectionChanged(System.EventHandler handler) {
            System.EventHandler existing = this.selectionChanged;
            System.EventHandler take;
            do {
                take = existing;
                System.EventHandler perform = ((System.EventHandler)(System.Delegate.Remove(take, handler)));
                existing = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, perform, take);
            }
            while ((existing != take));
        }

        public void AddInitialized(System.EventHandler handler) {
            System.EventHandler existing = this.initialized;
            System.EventHandler take;
            do {
                take = existing;
                System.EventHandler perform = ((System.EventHandler)(System.Delegate.Combine(take, handler)));
                existing = System.Threading.Interlocked.CompareExchange(ref this.initialized, perform, take);
            }
            while ((existing != take));
        }

        public void RemoveInitialized(System.EventHandler handler) {
            System.EventHandler existing = this.initialized;
            System.EventHandler take;
            do {
                take = existing;
                System.EventHandler perform = ((System.EventHandler)(System.Delegate.Remove(take, handler)));
                existing = System.Threading.Interlocked.CompareExchange(ref this.initialized, perform, take);
            }
            while ((existing != take));
        }

        public int SelectedIndex {
            get {
                return this.GetViewModel().SelectedIndex;
            }

            set {
                this.GetViewModel().SelectedIndex = value;
            }
        }

        public UploadWizard.WizardViewModel GetViewModel() {
            return ((UploadWizard.WizardViewModel)(this.DataContext));
        }

        public void SetViewModel(UploadWizard.WizardViewModel model) {
            this.DataContext = model;
        }

        public DrawingExportJob GetSharedOptions() {
            return this.options;
        }

        public bool PrevEnabled {
            get {
                return this.SelectedIndex > 0;
            }
        }

        public bool NextEnabled {
            get {
                if (this.SelectedIndex < 0) {
                    return false;
                }

                return this.Steps[this.SelectedIndex].NextEnabled;
            }
        }

        public string Title {
            get {
                if (this.SelectedIndex < 0) {
                    return Messages.GetString(136199020);
                }

                return this.Steps[this.SelectedIndex].Title;
            }
        }

        public bool ExportEnabled {
            get {
                return this.Steps[this.SelectedIndex] is OptionsPanel;
            }
        }

        public bool CancelEnabled {
            get {
                return true;
            }
        }

        public void RunSelectedStep() {
            if (this.SelectedIndex < 0) {
                return;
            }

            this.Steps[this.SelectedIndex].Complete();
        }

        public void GoToPreviousStep() {
            int target = System.Math.Max(0, this.SelectedIndex - 1);
            for (; ((target > 0) 
                        && this.Steps[target].ShouldSkip()); target = (target - 1)) {
            }

            this.SelectedIndex = target;
            this.Steps[this.SelectedIndex].Activate();
        }

        public void ApplySelectedStep() {
            if (this.SelectedIndex < 0) {
                return;
            }

            this.Steps[this.SelectedIndex].Apply();
        }

        private void OnViewModelStateChanged(object sender, object e) {
            this.RaiseInitialized(null, null);
        }

        private void GoToNextStep() {
            int index = (this.SelectedIndex + 1);
            for (; this.Steps[index].ShouldSkip(); index = (index + 1)) {
            }

            this.SelectedIndex = index;
            if (this.selectionChanged != null) {
                this.selectionChanged(null, null);
            }

            if ((this.SelectedIndex >= 0)) {
                this.Steps[this.SelectedIndex].Load();
            }
        }

        private void RaiseInitialized(object sender, System.EventArgs e) {
            if ((this.initialized != null)) {
                this.initialized(null, null);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
			if (contentLoaded) { return; }
			contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Messages.GetString(136305707), System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        
        #pragma warning disable 1591
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ImportStep = ((ImportPage)(target));
            return;
            case 2:
            this.SelectionStep = ((BasePointPage)(target));
            return;
            case 3:
            this.AgendaStep = ((ExportControl)(target));
            return;
            case 4:
            this.GeometryStep = ((GeometryPage)(target));
            return;
            case 5:
            this.DrawingStep = ((LevelMappingDialog)(target));
            return;
            case 6:
            this.LevelMappingStep = ((UploadPage)(target));
            return;
            case 7:
            this.ExportStep = ((OptionsPanel)(target));
            return;
            }
            this.contentLoaded = true;
        }
        
        #pragma warning restore 1591
        
        public sealed class WizardViewModel : NotifyingBase {
            
            private bool nextReady;
            
            private bool buildingSelectionVisible;
            
            private bool agendaVisible;
            
            private bool geometrySelectionVisible;
            
            private bool drawingSelectionVisible;
            
            private bool levelMappingVisible;
            
            private bool documentPropertiesVisible;
            
            private bool confirmStartVisible;
            
            private int selectedIndex;
            
            private System.EventHandler stateChanged;

            public WizardViewModel() {
                this.UpdateVisibility();
            }

            public void AddStateChanged(System.EventHandler handler) {
                System.EventHandler existing = this.stateChanged;
                System.EventHandler take;
                do {
                    take = existing;
                    System.EventHandler perform = ((System.EventHandler)(System.Delegate.Combine(take, handler)));
                    existing = System.Threading.Interlocked.CompareExchange(ref this.stateChanged, perform, take);
                }
                while ((existing != take));
            }

            public void RemoveStateChanged(System.EventHandler handler) {
                System.EventHandler existing = this.stateChanged;
                System.EventHandler take;
                do {
                    take = existing;
                    System.EventHandler perform = ((System.EventHandler)(System.Delegate.Remove(take, handler)));
                    existing = System.Threading.Interlocked.CompareExchange(ref this.stateChanged, perform, take);
                }
                while ((existing != take));
            }

            public bool NextReady {
                get {
                    return this.nextReady;
                }
                set {
                    if ((this.nextReady == value)) {
                        return;
                    }

                    this.nextReady = value;
                    this.RaisePropertyChanged(Messages.GetString(136305887));
                }
            }

            public bool BuildingSelectionVisible {
                get {
                    return this.buildingSelectionVisible;
                }
                set {
                    if ((this.buildingSelectionVisible == value)) {
                        return;
                    }

                    this.buildingSelectionVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305903));
                }
            }

            public bool AgendaVisible {
                get {
                    return this.agendaVisible;
                }
                set {
                    if ((this.agendaVisible == value)) {
                        return;
                    }

                    this.agendaVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305792));
                }
            }

            public bool GeometrySelectionVisible {
                get {
                    return this.geometrySelectionVisible;
                }
                set {
                    if ((this.geometrySelectionVisible == value)) {
                        return;
                    }

                    this.geometrySelectionVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305820));
                }
            }

            public bool DrawingSelectionVisible {
                get {
                    return this.drawingSelectionVisible;
                }
                set {
                    if ((this.drawingSelectionVisible == value)) {
                        return;
                    }

                    this.drawingSelectionVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305853));
                }
            }

            public bool LevelMappingVisible {
                get {
                    return this.levelMappingVisible;
                }
                set {
                    if ((this.levelMappingVisible == value)) {
                        return;
                    }

                    this.levelMappingVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305759));
                }
            }

            public bool DocumentPropertiesVisible {
                get {
                    return this.documentPropertiesVisible;
                }
                set {
                    if ((this.documentPropertiesVisible == value)) {
                        return;
                    }

                    this.documentPropertiesVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305781));
                }
            }

            public bool ConfirmStartVisible {
                get {
                    return this.confirmStartVisible;
                }
                set {
                    if ((this.confirmStartVisible == value)) {
                        return;
                    }

                    this.confirmStartVisible = value;
                    this.RaisePropertyChanged(Messages.GetString(136305685));
                }
            }

            public int SelectedIndex {
                get {
                    return this.selectedIndex;
                }
                set {
                    if ((this.selectedIndex == value)) {
                        return;
                    }

                    this.selectedIndex = value;
                    this.RaisePropertyChanged(Messages.GetString(136306427));
                    this.UpdateVisibility();
                }
            }

            private void UpdateVisibility() {
                this.BuildingSelectionVisible = false;
                this.AgendaVisible = false;
                this.GeometrySelectionVisible = false;
                this.DrawingSelectionVisible = false;
                this.ConfirmStartVisible = false;
                this.LevelMappingVisible = false;
                this.DocumentPropertiesVisible = false;
                switch (this.SelectedIndex) {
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

                if ((this.stateChanged != null)) {
                    this.stateChanged(this, null);
                }
            }
            
            internal override void OnPrepared(object sender) {
            }
        }
    }
}

#pragma warning restore CS1591

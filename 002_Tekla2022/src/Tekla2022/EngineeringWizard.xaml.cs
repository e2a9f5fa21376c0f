using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Wizard {
    public sealed class WizardControl :
  System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        #region  Nitty Gritty Details.

        public sealed class WizardState : ViewModelBase {
            private bool _NextReady;

            private bool _BuildingSelectionVisible;

            private bool _AgendaVisible;

            private bool _GeometrySelectionVisible;

            private bool _DrawingSelectionVisible;

            private bool _LevelMappingVisible;

            private bool _DocumentPropertiesVisible;

            private bool _ConfirmStartVisible;

            private int _SelectedIndex;

            private EventHandler SelectedIndexChanged;

            public WizardState() {
                WireAllProperties();
            }

            public void AddPropertyChangedHandler(EventHandler x) {
                while (true) {
                    var act = SelectedIndexChanged;
                    var comb = (EventHandler)Delegate.Combine(
                      act, x);
                    var was = System.Threading.Interlocked
                      .CompareExchange(
                      ref SelectedIndexChanged, comb, act);
                    if (was == act) {
                        break;
                    }
                }
            }

            public void RemovePropertyChangedHandler(EventHandler x) {
                while (true) {
                    var act = SelectedIndexChanged;
                    var comb = (EventHandler)
                      Delegate.Remove(act, x);
                    var was = System.Threading.Interlocked
                      .CompareExchange(
                      ref SelectedIndexChanged, comb, act);
                    if (was == act) {
                        break;
                    }
                }
            }

            public bool NextReady {
                get {
                    return _NextReady;
                }
                set {
                    if (_NextReady == value) {
                        return;
                    }

                    _NextReady = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106700));
                }
            }

            public bool BuildingSelectionVisible {
                get {
                    return _BuildingSelectionVisible;
                }
                set {
                    if (_BuildingSelectionVisible == value) {
                        return;
                    }

                    _BuildingSelectionVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106716));
                }
            }

            public bool AgendaVisible {
                get {
                    return _AgendaVisible;
                }
                set {
                    if (_AgendaVisible == value) {
                        return;
                    }

                    _AgendaVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106301));
                }
            }

            public bool GeometrySelectionVisible {
                get {
                    return _GeometrySelectionVisible;
                }
                set {
                    if (_GeometrySelectionVisible == value) {
                        return;
                    }

                    _GeometrySelectionVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106249));
                }
            }

            public bool DrawingSelectionVisible {
                get {
                    return _DrawingSelectionVisible;
                }
                set {
                    if (_DrawingSelectionVisible == value) {
                        return;
                    }

                    _DrawingSelectionVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106346));
                }
            }

            public bool LevelMappingVisible {
                get {
                    return _LevelMappingVisible;
                }
                set {
                    if (_LevelMappingVisible == value) {
                        return;
                    }

                    _LevelMappingVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106316));
                }
            }

            public bool DocumentPropertiesVisible {
                get {
                    return _DocumentPropertiesVisible;
                }
                set {
                    if (_DocumentPropertiesVisible == value) {
                        return;
                    }

                    _DocumentPropertiesVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106322));
                }
            }

            public bool ConfirmStartVisible {
                get {
                    return _ConfirmStartVisible;
                }
                set {
                    if (_ConfirmStartVisible == value) {
                        return;
                    }

                    _ConfirmStartVisible = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556106418));
                }
            }

            public int SelectedIndex {
                get {
                    return _SelectedIndex;
                }
                set {
                    if (_SelectedIndex == value) {
                        return;
                    }

                    _SelectedIndex = value;
                    OnPropertyChanged(
                      StringTable.Resolve(-1556103724));
                    WireAllProperties();
                }
            }

            void WireAllProperties() {
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;
                switch (SelectedIndex) {
                    case 0: {
                        BuildingSelectionVisible = true;
                        break;
                    }

                    case 1: {
                        AgendaVisible = true;
                        break;
                    }

                    case 2: {
                        GeometrySelectionVisible = true;
                        break;
                    }

                    case 3: {
                        DrawingSelectionVisible = true;
                        break;
                    }

                    case 4: {
                        LevelMappingVisible = true;
                        break;
                    }

                    case 5: {
                        DocumentPropertiesVisible = true;
                        break;
                    }

                    case 6: {
                        ConfirmStartVisible = true;
                        break;
                    }
                }

                SelectedIndexChanged?.Invoke(this, null);
            }

            internal override void OnDataChanged(object x) {
            }
        }

        private EventHandler _selectionChanged;

        private EventHandler _ready;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal ExportPage buildingSelectionPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal AgendaPage agendaPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal GeometrySelectionPage geometrySelectionPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal SelectDrawingsPage drawingSelectionPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal LevelMappingPanel levelMappingPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal DocumentPropertyPage documentPropertiesPage;

        [SuppressMessage(
          "Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
          Justification = "Assigned to in Xaml")]
        internal ConfirmStartPage confirmStartPage;

        public WizardControl() {
            InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                SetViewModel(new WizardState());
                steps = new IExportPage[] {
          buildingSelectionPage, agendaPage, geometrySelectionPage, drawingSelectionPage,
          levelMappingPage, documentPropertiesPage, confirmStartPage
        };

                _ready?.Invoke(null, null);
                GetViewModel().AddPropertyChangedHandler(
                  OnSelectedPageChanged);
                foreach (var v in steps) {
                    v.Options = _options;
                }
            }
        }

        public void AddSelectionChangedHandler(EventHandler x) {
            while (true) {
                var act = _selectionChanged;
                var comb = (EventHandler)Delegate.Combine(act, x);
                var was = System.Threading.Interlocked
                  .CompareExchange(ref _selectionChanged, comb, act);
                if (was == act) {
                    break;
                }
            }
        }

        public void RemoveSelectionChangedHandler(EventHandler x) {
            while (true) {
                var act = _selectionChanged;
                var comb = (EventHandler)Delegate.Remove(act, x);
                var was = System.Threading.Interlocked
                  .CompareExchange(ref _selectionChanged, comb, act);
                if (was == act) {
                    break;
                }
            }
        }

        public void AddReadyHandler(EventHandler x) {
            while (true) {
                var act = _ready;
                var comb = (EventHandler)Delegate.Combine(act, x);
                var was = System.Threading.Interlocked
                  .CompareExchange(ref _ready, comb, act);
                if (was == act) {
                    break;
                }
            }
        }

        public void RemoveReadyHandler(EventHandler x) {
            while (true) {
                var act = _ready;
                var comb = (EventHandler)Delegate.Remove(act, x);
                var was = System.Threading.Interlocked
                  .CompareExchange(ref _ready, comb, act);
                if (was == act) {
                    break;
                }
            }
        }

        public int SelectedIndex {
            get {
                return GetViewModel().SelectedIndex;
            }
            set {
                GetViewModel().SelectedIndex = value;
            }
        }

        public WizardState GetViewModel() {
            return ((WizardState)this.DataContext);
        }

        public void SetViewModel(WizardState x) {
            this.DataContext = x;
        }
        #endregion


        #region IWizardStart
        internal IExportPage[] steps;
        WizardOptions _options = new WizardOptions();
        #endregion

        public WizardOptions GetOptions() {
            return _options;
        }

        public bool PrevEnabled {
            get {
                return SelectedIndex > 0;
            }
        }

        public bool NextEnabled {
            get {
                if (SelectedIndex < 0) {
                    return false;
                }

                return steps[SelectedIndex].NextEnabled;
            }
        }

        public string Title {
            get {
                if (SelectedIndex < 0) {
                    return StringTable.Resolve(-1556095463);
                }

                return steps[SelectedIndex].Title;
            }
        }

        public bool ExportEnabled {
            get {
                return steps[SelectedIndex] is ConfirmStartPage;
            }
        }

        public bool CancelEnabled {
            get {
                return true;
            }
        }

        public void FinishCurrentPage() {
            if (SelectedIndex < 0) {
                return;
            }

            steps[SelectedIndex].OnDeactivated();
        }

        public void GoBack() {
            var index = Math.Max(0, SelectedIndex - 1);
            while (index > 0 && steps[index].IsSkipped()) {
                index--;
            }

            SelectedIndex = index;
            steps[SelectedIndex].OnActivated();
        }

        public void ResetCurrentPage() {
            if (SelectedIndex < 0) {
                return;
            }

            steps[SelectedIndex].ValidateAndApply();
        }

        void OnSelectedPageChanged(object sender, object e) {
            OnReady(null, null);
        }

        void OnReady(object sender, EventArgs e) {
            _ready?.Invoke(null, null);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(
              StringTable.Resolve(-1556106392),
              System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandlerDelegate(
          System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(
              delegateType, this, handler);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this.buildingSelectionPage = ((ExportPage)(target));
                    return;
                case 2:
                    this.agendaPage = ((AgendaPage)(target));
                    return;
                case 3:
                    this.geometrySelectionPage = ((GeometrySelectionPage)(target));
                    return;
                case 4:
                    this.drawingSelectionPage = ((SelectDrawingsPage)(target));
                    return;
                case 5:
                    this.levelMappingPage = ((LevelMappingPanel)(target));
                    return;
                case 6:
                    this.documentPropertiesPage = ((DocumentPropertyPage)(target));
                    return;
                case 7:
                    this.confirmStartPage = ((ConfirmStartPage)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        bool _contentLoaded;
    }
}

namespace a {
    public sealed partial class ExportWizardView : 
                    System.Windows.Controls.UserControl {
        internal asa[] pages;

        private dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd options = new dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd();

        public event System.EventHandler PageChanged;

        public event System.EventHandler StateChanged;

        public ExportWizardView() {
            InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) {
                State = new WizardState();
                pages = new asa[] {
                        buildingSelectionPage,
                        agendaPage,
                        geometrySelectionPage,
                        drawingSelectionPage,
                        levelMappingPage,
                        documentPropertiesPage,
                        confirmStartPage};
                if ((StateChanged != null)) {
                    StateChanged(null, null);
                }
                State.Changed += OnStateChanged;
                for (int index = 0; (index < pages.Length); index = (index + 1)) {
                    pages[index].Options = options;
                }
            }
        }
        
        public int SelectedIndex {
            get {
                return State.SelectedIndex;
            }
            set {
                State.SelectedIndex = value;
            }
        }
        
        public WizardState State {
            get {
                return ((WizardState)(this.DataContext));
            }
            set {
                this.DataContext = value;
            }
        }
        
        public dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd Options {
            get {
                return this.options;
            }
        }
        
        public bool PrevEnabled {
            get {
                return (SelectedIndex > 0);
            }
        }
        
        public bool NextEnabled {
            get {
                if ((SelectedIndex < 0)) {
                    return false;
                }
                return this.pages[SelectedIndex].NextEnabled;
            }
        }
        
        public string Title {
            get {
                if ((SelectedIndex < 0)) {
                    return StringTable.GetString(-995932053);
                }
                return this.pages[SelectedIndex].Title;
            }
        }
        
        public bool ExportEnabled {
            get {
                return (this.pages[SelectedIndex] is dje_q6AQDSMTNBTDJMYFB4NQM93ZQFRSSD9GP9K6JSLT83VPWK5942S7QGMYK435LT2DABT8GJE95ZC3N593XSULBL8MW7A6NNCVL3H98T62_ejd);
            }
        }
        
        public bool CancelEnabled {
            get {
                return true;
            }
        }
        
        public void Next() {
            if ((SelectedIndex < 0)) {
                return;
            }
            this.pages[SelectedIndex].__n42b55065104c81b24f4c4d7d();
        }
        
        public void Previous() {
            int index = System.Math.Max(0, (SelectedIndex - 1));
            for (
            ; ((index > 0) 
                        && this.pages[index].__n9df4650bb9d52012a6a8989a()); 
            index = (index - 1)) {
            }
            SelectedIndex = index;
            this.pages[SelectedIndex].__n396e93f308465586f818da94();
        }
        
        public void Export() {
            if ((SelectedIndex < 0)) {
                return;
            }
            this.pages[SelectedIndex].__n49eba27dc9cf5bc072d436e7();
        }
        
        private void OnStateChanged(object sender, object e) {
            RaiseStateChanged(null, null);
        }
        
        private void GoToNextPage() {
            int index = (SelectedIndex + 1);
            for (
            ; this.pages[index].__n9df4650bb9d52012a6a8989a(); index++) {
            }
            SelectedIndex = index;
            PageChanged?.Invoke(null, null);
            if ((SelectedIndex >= 0)) {
                this.pages[SelectedIndex].__n2b331fa839334a5a9e3a3aa8();
            }
        }
        
        private void RaiseStateChanged(object sender, System.EventArgs e) {
            if ((this.StateChanged == null)) {
                return;
            }
            this.StateChanged(null, null);
        }
        
        public sealed class WizardState : 
                        uf {
            private bool nextReady;
            
            private bool buildingSelectionVisible;
            
            private bool agendaVisible;
            
            private bool geometrySelectionVisible;
            
            private bool drawingSelectionVisible;
            
            private bool levelMappingVisible;
            
            private bool documentPropertiesVisible;
            
            private bool confirmStartVisible;
            
            private int selectedIndex;
            
            public event System.EventHandler Changed;
            
            public WizardState() {
                UpdateVisibility();
            }
            
            public bool NextReady {
                get {
                    return this.nextReady;
                }
                set {
                    if ((nextReady == value)) {
                        return;
                    }
                    this.nextReady = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971112));
                }
            }
            
            public bool BuildingSelectionVisible {
                get {
                    return this.buildingSelectionVisible;
                }
                set {
                    if ((buildingSelectionVisible == value)) {
                        return;
                    }
                    this.buildingSelectionVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971096));
                }
            }
            
            public bool AgendaVisible {
                get {
                    return this.agendaVisible;
                }
                set {
                    if ((agendaVisible == value)) {
                        return;
                    }
                    this.agendaVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971193));
                }
            }
            
            public bool GeometrySelectionVisible {
                get {
                    return this.geometrySelectionVisible;
                }
                set {
                    if ((geometrySelectionVisible == value)) {
                        return;
                    }
                    this.geometrySelectionVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971173));
                }
            }
            
            public bool DrawingSelectionVisible {
                get {
                    return this.drawingSelectionVisible;
                }
                set {
                    if ((drawingSelectionVisible == value)) {
                        return;
                    }
                    this.drawingSelectionVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971142));
                }
            }
            
            public bool LevelMappingVisible {
                get {
                    return this.levelMappingVisible;
                }
                set {
                    if ((levelMappingVisible == value)) {
                        return;
                    }
                    this.levelMappingVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971240));
                }
            }
            
            public bool DocumentPropertiesVisible {
                get {
                    return this.documentPropertiesVisible;
                }
                set {
                    if ((documentPropertiesVisible == value)) {
                        return;
                    }
                    this.documentPropertiesVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971214));
                }
            }
            
            public bool ConfirmStartVisible {
                get {
                    return this.confirmStartVisible;
                }
                set {
                    if ((confirmStartVisible == value)) {
                        return;
                    }
                    this.confirmStartVisible = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971310));
                }
            }
            
            public int SelectedIndex {
                get {
                    return this.selectedIndex;
                }
                set {
                    if ((selectedIndex == value)) {
                        return;
                    }
                    this.selectedIndex = value;
                    this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995971588));
                    UpdateVisibility();
                }
            }
            
            private void UpdateVisibility() {
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;
                switch (SelectedIndex) {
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
                    default:
                        break;
                }
                if ((Changed == null)) {
                    return;
                }
                Changed(this, null);
            }
            
            internal override void __n2b331fa839334a5a9e3a3aa8(object argument) {
            }
        }
    }
}

namespace a
{
    public sealed class ExportWizardControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        internal aqa[] tabs;
        internal a.dje_qYYVVTG9JMQ62T83364VRTM78WJ9PF2DJ8GMQRM4NPKYHSTTHXHMRS5ZGPJURULKX25RLBEE4QLGD3HC26GBEEJ55T3EWFG6SUWH9QB2_ejd Tab_01_BuiltObject;
        internal a.dje_qM4YXWYPELPWMS2DSH2RLRSQULX7FERHV4SKUSVREV3EA8D256Z3EXXVP25DZ6E9SZS2CH4Q36RKTF_ejd Tab_02_Agenda;
        internal a.dje_qF54TCE7FAYBPDVNWR8ETSFJESQXAG5LHSATSZ59BNS432Q5QL7EDJTE8AHMTEPQ3RMP6KR2B6N48976WG44KYQVPUGCSLBVKNSLNM2A_ejd Tab_03_Select3D;
        internal a.dje_qMY9LRRHLK2SC9MJJPFEZRDAQ4997L8WCC99BHF78FKSQ8VAKMCLVUG6NMDTYTC2L4QSQWE4DNRDWAAM3GTKKAHUTZGWEECRXSMKJMUA_ejd Tab_04_SelectDrawing;
        internal a.dje_qX9CVDKQT3XHBPTV7MMK58DUMM34XR2QRFTLCVDVA8Z5MZW8XWHCALBGQV525UPF7DKS847QKRVHUCT9ER5HZ97JH94TX5ZBSUJQP7UA_ejd Tab_05_LevelMapping;
        internal a.dje_q95H7LGHSFEJX4K5Q43YBYN87JRVF7A2WHL357KKRMNDKL4NYXK2VZB96W96ZV3DLCA8M6KYHYQNGBPKBLBVAF8VWUVX2P2G2953CXWQ_ejd Tab_06_DocumentProperties;
        internal a.dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd Tab_07_Confirm;
        private bool _contentLoaded;
        private a.dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd _options = new a.dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd();

        public event System.EventHandler PageChanged;
        public event System.EventHandler StateChanged;

        public ExportWizardControl()
        {
            InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                ViewModel = new WizardViewModel();
                tabs = new aqa[] { Tab_01_BuiltObject, Tab_02_Agenda, Tab_03_Select3D, Tab_04_SelectDrawing, Tab_05_LevelMapping, Tab_06_DocumentProperties, Tab_07_Confirm };
                StateChanged?.Invoke(null, null);
                ViewModel.TabVisibilityChanged += new System.EventHandler(OnViewModelChanged);
                foreach (aqa tab in tabs)
                {
                    tab.Options = _options;
                }
            }
        }

        public int SelectedIndex
        {
            get
            {
                return ViewModel.SelectedIndex;
            }
            set
            {
                ViewModel.SelectedIndex = value;
            }
        }

        public WizardViewModel ViewModel
        {
            get
            {
                return (WizardViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        public a.dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd Options
        {
            get
            {
                return _options;
            }
        }

        public bool PrevEnabled
        {
            get
            {
                return SelectedIndex > 0;
            }
        }

        public bool NextEnabled
        {
            get
            {
                if (SelectedIndex < 0)
                {
                    return false;
                }
                return tabs[SelectedIndex].NextEnabled;
            }
        }

        public string Title
        {
            get
            {
                if (SelectedIndex < 0)
                {
                    return StringTable.GetString(659951289);
                }
                return tabs[SelectedIndex].Title;
            }
        }

        public bool ExportEnabled
        {
            get
            {
                return tabs[SelectedIndex] is a.dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd;
            }
        }

        public bool CancelEnabled
        {
            get
            {
                return true;
            }
        }

        public void Export()
        {
            if (SelectedIndex >= 0)
            {
                tabs[SelectedIndex].__n5033fb761ff68dbc00a86df7();
            }
        }

        public void Previous()
        {
            int index = System.Math.Max(0, SelectedIndex - 1);
            while (index > 0 && tabs[index].__n598d346023ce6abdd0cf2d99())
            {
                index--;
            }
            SelectedIndex = index;
            tabs[SelectedIndex].__nfa59ef434c2654e651986a28();
        }

        public void Cancel()
        {
            if (SelectedIndex >= 0)
            {
                tabs[SelectedIndex].__nf6842e12bb8fa3d2c3ac7042();
            }
        }

        private void OnViewModelChanged(object sender, object e)
        {
            OnStateChanged(null, null);
        }

        private void Next()
        {
            int index = SelectedIndex + 1;
            while (tabs[index].__n598d346023ce6abdd0cf2d99())
            {
                index++;
            }
            SelectedIndex = index;
            PageChanged?.Invoke(null, null);
            if (SelectedIndex >= 0)
            {
                tabs[SelectedIndex].__n718d265d3163558bcd5480d5();
            }
        }

        private void OnStateChanged(object sender, System.EventArgs e)
        {
            StateChanged?.Invoke(null, null);
        }

        public sealed class WizardViewModel : acg
        {
            private bool _nextReady = false;
            private bool _buildingSelectionVisible = false;
            private bool _agendaVisible = false;
            private bool _geometrySelectionVisible = false;
            private bool _drawingSelectionVisible = false;
            private bool _levelMappingVisible = false;
            private bool _documentPropertiesVisible = false;
            private bool _confirmStartVisible = false;
            private int _selectedIndex;

            public WizardViewModel()
            {
                InitializeTab();
            }

            public event System.EventHandler TabVisibilityChanged;

            public bool NextReady
            {
                get
                {
                    return _nextReady;
                }
                set
                {
                    if (_nextReady == value) return;
                    _nextReady = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972807));
                }
            }
            public bool BuildingSelectionVisible
            {
                get
                {
                    return _buildingSelectionVisible;
                }
                set
                {
                    if (_buildingSelectionVisible == value) return;
                    _buildingSelectionVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972791));
                }
            }
            public bool AgendaVisible
            {
                get
                {
                    return _agendaVisible;
                }
                set
                {
                    if (_agendaVisible == value) return;
                    _agendaVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972758));
                }
            }
            public bool GeometrySelectionVisible
            {
                get
                {
                    return _geometrySelectionVisible;
                }
                set
                {
                    if (_geometrySelectionVisible == value) return;
                    _geometrySelectionVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972746));
                }
            }
            public bool DrawingSelectionVisible
            {
                get
                {
                    return _drawingSelectionVisible;
                }
                set
                {
                    if (_drawingSelectionVisible == value) return;
                    _drawingSelectionVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972969));
                }
            }
            public bool LevelMappingVisible
            {
                get
                {
                    return _levelMappingVisible;
                }
                set
                {
                    if (_levelMappingVisible == value) return;
                    _levelMappingVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972935));
                }
            }
            public bool DocumentPropertiesVisible
            {
                get
                {
                    return _documentPropertiesVisible;
                }
                set
                {
                    if (_documentPropertiesVisible == value) return;
                    _documentPropertiesVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972897));
                }
            }
            public bool ConfirmStartVisible
            {
                get
                {
                    return _confirmStartVisible;
                }
                set
                {
                    if (_confirmStartVisible == value) return;
                    _confirmStartVisible = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659972865));
                }
            }
            public int SelectedIndex
            {
                get
                {
                    return this._selectedIndex;
                }
                set
                {
                    if (this._selectedIndex == value) return;
                    _selectedIndex = value;
                    __n49e5de07f6be8ee481a0a422(StringTable.GetString(659975335));

                    InitializeTab();
                }
            }
            private void InitializeTab()
            {
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;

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

                TabVisibilityChanged?.Invoke(this, null);
            }

            internal override void __n718d265d3163558bcd5480d5(object parameter)
            {
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.GetString(659973115), System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.Tab_01_BuiltObject = ((a.dje_qYYVVTG9JMQ62T83364VRTM78WJ9PF2DJ8GMQRM4NPKYHSTTHXHMRS5ZGPJURULKX25RLBEE4QLGD3HC26GBEEJ55T3EWFG6SUWH9QB2_ejd)(target));
                    return;
                case 2:
                    this.Tab_02_Agenda = ((a.dje_qM4YXWYPELPWMS2DSH2RLRSQULX7FERHV4SKUSVREV3EA8D256Z3EXXVP25DZ6E9SZS2CH4Q36RKTF_ejd)(target));
                    return;
                case 3:
                    this.Tab_03_Select3D = ((a.dje_qF54TCE7FAYBPDVNWR8ETSFJESQXAG5LHSATSZ59BNS432Q5QL7EDJTE8AHMTEPQ3RMP6KR2B6N48976WG44KYQVPUGCSLBVKNSLNM2A_ejd)(target));
                    return;
                case 4:
                    this.Tab_04_SelectDrawing = ((a.dje_qMY9LRRHLK2SC9MJJPFEZRDAQ4997L8WCC99BHF78FKSQ8VAKMCLVUG6NMDTYTC2L4QSQWE4DNRDWAAM3GTKKAHUTZGWEECRXSMKJMUA_ejd)(target));
                    return;
                case 5:
                    this.Tab_05_LevelMapping = ((a.dje_qX9CVDKQT3XHBPTV7MMK58DUMM34XR2QRFTLCVDVA8Z5MZW8XWHCALBGQV525UPF7DKS847QKRVHUCT9ER5HZ97JH94TX5ZBSUJQP7UA_ejd)(target));
                    return;
                case 6:
                    this.Tab_06_DocumentProperties = ((a.dje_q95H7LGHSFEJX4K5Q43YBYN87JRVF7A2WHL357KKRMNDKL4NYXK2VZB96W96ZV3DLCA8M6KYHYQNGBPKBLBVAF8VWUVX2P2G2953CXWQ_ejd)(target));
                    return;
                case 7:
                    this.Tab_07_Confirm = ((a.dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }
    }
}

#pragma warning disable 1591

namespace ChangeSummary {
    
    
    public sealed class WizardControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal IDrawingView[] Steps;
        
        internal ExportWizardPage BuildingPage;
        
        internal AgendaStep AgendaPage;
        
        internal ViewSelectionPage GeometryPage;
        
        internal DrawingUploadView DrawingPage;
        
        internal LevelMappingView LevelMappingPage;
        
        internal DocumentPropertiesStep DocumentPropertiesPage;
        
        internal ConfirmStartPage ExportPage;
        
        private bool contentLoaded;

        private DrawingPackage options = new DrawingPackage();

        public WizardControl() {
            this.InitializeComponent();
            if(!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) {
                SetState(new WizardControl.WizardState());
                Steps = new IDrawingView[] {
                        BuildingPage,
                        AgendaPage,
                        GeometryPage,
                        DrawingPage,
                        LevelMappingPage,
                        DocumentPropertiesPage,
                        ExportPage};
                if(this.ready != null)
					this.ready(null, null);
                GetState().AddPropertyChanged(this.OnStatePropertyChanged);
                IDrawingView[] steps = Steps;
                for (int i = 0; i < steps.Length; i++) {
                    steps[i].Options = options;
                }
            }
        }
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.EventHandler stepChanged;

		public void AddStepChanged(System.EventHandler handler) {
			System.EventHandler current = this.stepChanged;
			System.EventHandler previous;
			do {
				previous = current;
				System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref this.stepChanged, combined, previous);
			}
			while ((object)current != (object)previous);
		}
		public void RemoveStepChanged(System.EventHandler handler) {
			System.EventHandler current = this.stepChanged;
			System.EventHandler previous;
			do {
				previous = current;
				System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref this.stepChanged, remaining, previous);
			}
			while ((object)current != (object)previous);
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.EventHandler ready;
		public void AddReady(System.EventHandler handler) {
			System.EventHandler current = this.ready;
			System.EventHandler previous;
			do {
				previous = current;
				System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref this.ready, combined, previous);
			}
			while ((object)current != (object)previous);
		}
		public void RemoveReady(System.EventHandler handler) {
			System.EventHandler current = this.ready;
			System.EventHandler previous;
			do {
				previous = current;
				System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref this.ready, remaining, previous);
			}
			while ((object)current != (object)previous);
		}

        public int SelectedIndex {
            get {
                return GetState().SelectedIndex;
            }
            set {
				GetState().SelectedIndex = value;
            }
        }
		
		public WizardControl.WizardState GetState() => (WizardControl.WizardState)this.DataContext;

        public void SetState(WizardControl.WizardState state) {
			this.DataContext = state;
		}
        
		public DrawingPackage GetOptions() {
			return this.options;
		}

        // Controller functions
        
        public bool PrevEnabled {
            get {
                return SelectedIndex > 0;
            }
        }

        public bool NextEnabled {
            get {
				if(SelectedIndex < 0) {
					return false;
				}
				return Steps[SelectedIndex].NextEnabled;
            }
        }

        public string Title {
            get {
				if(SelectedIndex >= 0) {
					return Steps[SelectedIndex].Title;
				}
				return @"Modelupdatering: ";
            }
        }

        public bool ExportEnabled {
            get {
				return Steps[SelectedIndex] is ConfirmStartPage;
            }
        }

        public bool CancelEnabled {
            get {
                return true;
            }
        }

        public void Export() {
            if (SelectedIndex >= 0) {
                Steps[SelectedIndex].OnExport();
            }
        }

        public void GoPrevious() {
            int i = System.Math.Max(0, SelectedIndex - 1);
            while (i > 0 && Steps[i].ShouldSkip()) {
                i--;
            }
            SelectedIndex = i;
            Steps[SelectedIndex].OnNavigatedBack();
        }

        public void Cancel() {
            if (SelectedIndex >= 0) Steps[SelectedIndex].OnCancel();
        }
		
		private void OnStatePropertyChanged(object sender, object e) => this.RaiseReady(null, null);

        private void RaiseReady(object sender, System.EventArgs e) {
			System.EventHandler handler = this.ready;
			if((object)handler != null) {
				handler(null, null);
			}
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
			bool loaded = contentLoaded;
			if(loaded) {
			}
			else {
				contentLoaded = true;
            	System.Uri resourceLocator = new System.Uri(@"/Tekla2019;component/agd/x_agd_view.g.cs", System.UriKind.Relative);
            	System.Windows.Application.LoadComponent(this, resourceLocator);
			}
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler) => System.Delegate.CreateDelegate(delegateType, this, handler);
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch(connectionId) {
			case 1:
				BuildingPage = ((ExportWizardPage)(target));
				return;
			case 2:
				AgendaPage = ((AgendaStep)(target));
				return;
			case 3:
				GeometryPage = ((ViewSelectionPage)(target));
				return;
			case 4:
				DrawingPage = ((DrawingUploadView)(target));
				return;
			case 5:
				LevelMappingPage = ((LevelMappingView)(target));
				return;
			case 6:
				DocumentPropertiesPage = ((DocumentPropertiesStep)(target));
				return;
			case 7:
				ExportPage = ((ConfirmStartPage)(target));
				return;
			}
			this.contentLoaded = true;
		}

		public sealed class WizardState : NotifyBase {
			private bool nextReady;
			public bool NextReady {
                get {
                    return this.nextReady;
                }
                set {
					bool unchanged = nextReady == value;
					if (unchanged) {
					} else {
						this.nextReady = value;
                        OnPropertyChanged(@"NextReady");
                    }
                }
            }

			private bool buildingSelectionVisible;
			public bool BuildingSelectionVisible {
                get {
                    return this.buildingSelectionVisible;
                }
                set {
					bool unchanged = buildingSelectionVisible == value;
					if (unchanged) {
					} else {
						this.buildingSelectionVisible = value;
                        OnPropertyChanged(@"BuildingSelectionVisible");
                    }
                }
            }
			
			private bool agendaVisible;
            public bool AgendaVisible {
                get {
                    return this.agendaVisible;
                }
                set {
					bool unchanged = agendaVisible == value;
					if (unchanged) {
					} else {
						this.agendaVisible = value;
                        OnPropertyChanged(@"AgendaVisible");
                    }
                }
            }
			
			private bool geometrySelectionVisible;
            public bool GeometrySelectionVisible {
                get {
                    return this.geometrySelectionVisible;
                }
                set {
					bool unchanged = geometrySelectionVisible == value;
					if (unchanged) {
					} else {
						this.geometrySelectionVisible = value;
                        OnPropertyChanged(@"GeometrySelectionVisible");
                    }
                }
            }

			private bool drawingSelectionVisible;
            public bool DrawingSelectionVisible {
                get {
                    return this.drawingSelectionVisible;
                }
                set {
					bool unchanged = drawingSelectionVisible == value;
					if (unchanged) {
					} else {
						this.drawingSelectionVisible = value;
                        OnPropertyChanged(@"DrawingSelectionVisible");
                    }
                }
            }

			private bool levelMappingVisible;
            public bool LevelMappingVisible {
                get {
                    return this.levelMappingVisible;
                }
                set {
					bool unchanged = levelMappingVisible == value;
					if (unchanged) {
					} else {
						this.levelMappingVisible = value;
                        OnPropertyChanged(@"LevelMappingVisible");
                    }
                }
            }

			private bool documentPropertiesVisible;
            public bool DocumentPropertiesVisible {
                get {
                    return this.documentPropertiesVisible;
                }
                set {
					bool unchanged = documentPropertiesVisible == value;
					if (unchanged) {
					} else {
						this.documentPropertiesVisible = value;
                        OnPropertyChanged(@"DocumentPropertiesVisible");
                    }
                }
            }

			private bool confirmStartVisible;
            public bool ConfirmStartVisible {
                get {
                    return this.confirmStartVisible;
                }
                set {
					bool unchanged = confirmStartVisible == value;
					if (unchanged) {
					} else {
						this.confirmStartVisible = value;
                        OnPropertyChanged(@"ConfirmStartVisible");
                    }
                }
            }

		    private int selectedIndex;
            public int SelectedIndex {
                get {
                    return this.selectedIndex;
                }
                set {
					bool unchanged = selectedIndex == value;
					if (unchanged) {
					} else {
						this.selectedIndex = value;
                        OnPropertyChanged(@"SelectedIndex");
                        UpdateVisibility();
                    }
                }
            }

			public WizardState() => UpdateVisibility();
			
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		    private System.EventHandler propertyChanged;

		    public void AddPropertyChanged(System.EventHandler handler) {
			    System.EventHandler current = this.propertyChanged;
			    System.EventHandler previous;
			    do {
				    previous = current;
				    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
				    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, combined, previous);
			    }
			    while ((object)current != (object)previous);
		    }
		    public void RemovePropertyChanged(System.EventHandler handler) {
			    System.EventHandler current = this.propertyChanged;
			    System.EventHandler previous;
			    do {
				    previous = current;
				    System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
				    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, remaining, previous);
			    }
			    while ((object)current != (object)previous);
		    }
		    private void UpdateVisibility() {
                this.BuildingSelectionVisible = false;
                this.AgendaVisible = false;
                this.GeometrySelectionVisible = false;
                this.DrawingSelectionVisible = false;
                this.ConfirmStartVisible = false;
                this.LevelMappingVisible = false;
                this.DocumentPropertiesVisible = false;
                switch (SelectedIndex) {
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
                propertyChanged?.Invoke(this, null);
            }
		    internal override void OnActivated(object parameter) {}
        }
    }
}

#pragma warning restore 1591

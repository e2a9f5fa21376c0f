#pragma warning disable 1591

namespace ChangeSummary {
    
    
    public sealed class WizardWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        private TeklaPluginApp pluginApp;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int stepIndex;
        
        internal System.Windows.Controls.Button PreviousButton;
        
        internal System.Windows.Controls.Button NextButton;
        
        internal System.Windows.Controls.Button ClearButton;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Button ExportButton;
        
        internal System.Windows.Controls.Button HelpButton;
        
        private bool contentLoaded;

        public WizardWindow(TeklaPluginApp app) {
            pluginApp = app;
            SetStepIndex(1);

            this.InitializeComponent();
        }

        public int GetStepIndex() {
            return this.stepIndex;
        }

        private void SetStepIndex(int index) => stepIndex = index;

        private void OnPreviousClick(object sender, System.Windows.RoutedEventArgs e) {
        }

        private void OnNextClick(object sender, System.Windows.RoutedEventArgs e) {
        }

        private void OnHelpClick(object sender, System.Windows.RoutedEventArgs e) {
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
            	System.Uri resourceLocator = new System.Uri(@"/Tekla2019;component/agd/x_agd_view.xaml", System.UriKind.Relative);
            	System.Windows.Application.LoadComponent(this, resourceLocator);
			}
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch(connectionId) {
			case 1:
				PreviousButton = (System.Windows.Controls.Button)target;
				PreviousButton.Click += new System.Windows.RoutedEventHandler(OnPreviousClick);
				return;
			case 2:
				NextButton = (System.Windows.Controls.Button)target;
				NextButton.Click += new System.Windows.RoutedEventHandler(OnNextClick);
				return;
			case 3:
				ClearButton = (System.Windows.Controls.Button)target;
				ClearButton.Click += new System.Windows.RoutedEventHandler(
									delegate(object sender, System.Windows.RoutedEventArgs e)
									{ }
									);
				return;
			case 4:
				CancelButton = (System.Windows.Controls.Button)target;
				CancelButton.Click += new System.Windows.RoutedEventHandler(
									delegate(object sender, System.Windows.RoutedEventArgs e)
									{ }
									);
				return;
			case 5:
				ExportButton = (System.Windows.Controls.Button)target;
				ExportButton.Click += new System.Windows.RoutedEventHandler(
									delegate(object sender, System.Windows.RoutedEventArgs e)
									{ }
									);
				return;
			case 6:
				HelpButton = (System.Windows.Controls.Button)target;
				HelpButton.Click += new System.Windows.RoutedEventHandler(OnHelpClick);
				return;
			}
			this.contentLoaded = true;
		}
    }
}

#pragma warning restore 1591

using System;
namespace PririLorExport
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// ProjectSetupWindowNewEdit
    /// </summary>
    public sealed class ProjectSetupWindowNewEdit : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        PluginApplication _application;
        private int number = 0;
        internal System.Windows.Controls.Button ProjectSetupBackToAuthentication;
        internal System.Windows.Controls.Button ProjectSetupNext;
        internal System.Windows.Controls.Button ProjectSetupFinish;
        internal System.Windows.Controls.Button ProjectSetupCancel;
        internal System.Windows.Controls.Button ProjectSetupBackToProject;
        internal System.Windows.Controls.Button ProjectSetupBackToProjectLogOut;
        private bool _contentLoaded;

        public ProjectSetupWindowNewEdit(PluginApplication application)
        {
            _application = application;
            setNumber(1);
            InitializeComponent();
        }

        public int getNumber()
        {
            return this.number;
        }

        private void setNumber(int value)
        {
            number = value;
        }

        private void ProjectSetupBackToProjectLogOut_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ProjectSetupCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        private void AuthenticationLogin(object sender, RoutedEventArgs e)
        {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/Garmeza;component/projectsetupwindownewedit.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ProjectSetupBackToAuthentication = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupBackToAuthentication.Click += new System.Windows.RoutedEventHandler(AuthenticationLogin);
            return;
            case 2:
            this.ProjectSetupNext = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupNext.Click += new System.Windows.RoutedEventHandler((s, e) => { return; });
            return;
            case 3:
            this.ProjectSetupFinish = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupFinish.Click += new System.Windows.RoutedEventHandler((s, e) => { return; });
            return;
            case 4:
            this.ProjectSetupCancel = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupCancel.Click += new System.Windows.RoutedEventHandler(this.ProjectSetupCancel_Click);
            return;
            case 5:
            this.ProjectSetupBackToProject = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupBackToProject.Click += new System.Windows.RoutedEventHandler((s, e) => { return; });
            return;
            case 6:
            this.ProjectSetupBackToProjectLogOut = ((System.Windows.Controls.Button)(target));
            this.ProjectSetupBackToProjectLogOut.Click += new System.Windows.RoutedEventHandler(this.ProjectSetupBackToProjectLogOut_Click);
            return;
            default:
            this._contentLoaded = true;
            break;
            }
        }
    }
}

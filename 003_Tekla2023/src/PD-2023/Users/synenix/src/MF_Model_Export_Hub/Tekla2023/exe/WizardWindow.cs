/*
 * Drives a multi-page wizard window: the embedded wizard control owns the pages and the export
 * options, and a view model set as DataContext mirrors its button states, title and selected index
 * for binding. The constructor builds the view model, stores the native window handle in a static
 * field and, outside the designer, subscribes to the wizard's initialized and selection events
 * before pulling the first button states. Navigation handlers move the wizard and then repaint the
 * side menu from MenuSelectedIndex. Export hides the window with IsPartial set to true, while
 * cancel and any close release the geometry view and set it to false. The internal setters push
 * model and project data into the options object.
 */
namespace App.Wizard
{
    public sealed partial class WizardWindow : global::System.Windows.Window
    {
        public sealed class WizardViewModel : ViewModelBase
        {
            private global::System.Windows.Media.ImageSource logo;
            private bool prevEnabled;
            private bool nextEnabled;
            private bool cancelEnabled;
            private bool exportEnabled;
            private int menuSelectedIndex;
            private string title;

            public global::System.Windows.Media.ImageSource CalbedexLogo
            {
                get
                {
                    return this.logo;
                }

                set
                {
                    // Compares by reference, so a distinct but equal ImageSource still raises a
                    // change.
                    if ((object)this.logo == (object)value)
                    {
                        return;
                    }

                    this.logo = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300082330));
                }
            }

            public bool PrevEnabled
            {
                get
                {
                    return this.prevEnabled;
                }

                set
                {
                    if (this.prevEnabled == value)
                    {
                        return;
                    }

                    this.prevEnabled = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300082314));
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return this.nextEnabled;
                }

                set
                {
                    if (this.nextEnabled == value)
                    {
                        return;
                    }

                    this.nextEnabled = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300091754));
                }
            }

            public bool CancelEnabled
            {
                get
                {
                    return this.cancelEnabled;
                }

                set
                {
                    if (this.cancelEnabled == value)
                    {
                        return;
                    }

                    this.cancelEnabled = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300082424));
                }
            }

            public bool ExportEnabled
            {
                get
                {
                    return this.exportEnabled;
                }

                set
                {
                    if (this.exportEnabled == value)
                    {
                        return;
                    }

                    this.exportEnabled = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300082412));
                }
            }

            public int MenuSelectedIndex
            {
                // Mirrors the wizard's SelectedIndex; UpdateMenu reads it to decide which menu
                // label is highlighted.
                get
                {
                    return this.menuSelectedIndex;
                }

                set
                {
                    if (this.menuSelectedIndex == value)
                    {
                        return;
                    }

                    this.menuSelectedIndex = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300082384));
                }
            }

            public string Title
            {
                get
                {
                    return this.title;
                }

                set
                {
                    if (this.title == value)
                    {
                        return;
                    }

                    this.title = value;
                    this.OnPropertyChanged(ResourceStrings.GetString(1300092578));
                }
            }

            internal void OnInitialize(object x)
            {
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances and holds the handle of the most recently
        /// constructed window.
        /// </summary>
        private static global::System.IntPtr windowHandle;
        private global::System.EventHandler<global::System.EventArgs> completed;

        public WizardWindow()
        {
            this.InitializeComponent();
            // The same separator resource is later searched for by ShowErrorInTitle, which relies
            // on this suffix being present.
            this.Title = this.Title + ResourceStrings.GetString(1300097633)
                + ValidationState.GetPluginVersionString();
            this.SetViewModel(new WizardWindow.WizardViewModel());
            this.GetViewModel().CalbedexLogo = ImageLoader.Load(ResourceStrings.GetString(1300081976));
            // EnsureHandle creates the native window before it is shown, so the handle is
            // available straight after construction.
            SetWindowHandle(new global::System.Windows.Interop.WindowInteropHelper(this).EnsureHandle());
            if (!global::System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                this.wizard.AddInitialized(new global::System.EventHandler(this.Wizard_Initialized));
                this.wizard.AddSelectionChanged(new global::System.EventHandler(this.Wizard_SelectionChanged));
                // Called directly once so the view model holds the wizard's initial button states
                // even if the wizard was initialized before the subscription.
                this.Wizard_Initialized(null, null);
            }

            this.UpdateMenu();
        }

        public static global::System.IntPtr GetWindowHandle()
        {
            return WizardWindow.windowHandle;
        }

        private static void SetWindowHandle(global::System.IntPtr handle)
        {
            WizardWindow.windowHandle = handle;
        }

        public DrawingExport GetWizard()
        {
            return this.wizard.GetOptions();
        }

        public WizardWindow.WizardViewModel GetViewModel()
        {
            return (WizardWindow.WizardViewModel)this.DataContext;
        }

        public void SetViewModel(WizardWindow.WizardViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        public void AddCompletedHandler(global::System.EventHandler<global::System.EventArgs> handler)
        {
            this.completed += handler;
        }

        public void RemoveCompletedHandler(global::System.EventHandler<global::System.EventArgs> handler)
        {
            this.completed -= handler;
        }

        /// <summary>
        /// Has an event-handler signature so it can be attached to events; without a geometry view
        /// it does nothing.
        /// </summary>
        public void ReleaseResources(object sender, global::System.EventArgs e)
        {
            this.wizard.GeometryView?.OnDeactivated();
        }

        public void ShowErrorInTitle(object sender, ExportWizardView.MessageEventArgs e)
        {
            // Precondition: Title must still contain the separator; LastIndexOf returns -1
            // otherwise, and Substring then throws.
            int separatorIndex = this.Title.LastIndexOf(ResourceStrings.GetString(1300097633), global::System.StringComparison.Ordinal);
            // The tail keeps the separator itself (trimmed of whitespace), so the comparison
            // string below must match the whole tail.
            string suffix = this.Title.Substring(separatorIndex).Trim();
            // The title changes only when the tail equals that resource string and differs from
            // the message; any other tail is left alone.
            if (suffix == e.Message || suffix != ResourceStrings.GetString(1300081952))
            {
                return;
            }

            // Replace swaps every occurrence of the tail text in the title, not just the final
            // one.
            this.Title = this.Title.Replace(suffix, e.Message);
        }

        private void PreviousButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            // Deactivates the page while it is still current, before the wizard moves back.
            this.wizard.DeactivateCurrent();
            this.wizard.PreviousPage();
            // Syncs the menu here; if the wizard also raises SelectionChanged, the setter's
            // equality check makes the repeat harmless.
            this.GetViewModel().MenuSelectedIndex = this.wizard.SelectedIndex;
            this.UpdateMenu();
        }

        private void NextButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            // Unlike the previous button, this does not touch the menu; the menu changes only when
            // the wizard raises SelectionChanged.
            this.wizard.ActivateCurrent();
        }

        private void ExportButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            this.GetWizard().IsPartial = true;
            this.ReleaseResources(null, null);
            // Hide keeps the window and its options alive for the caller to read, but a later
            // Close runs OnClosing and resets IsPartial to false, so the flag must be read first.
            this.Hide();
        }

        private void Wizard_SelectionChanged(object sender, global::System.EventArgs e)
        {
            this.GetViewModel().MenuSelectedIndex = this.wizard.SelectedIndex;
            this.UpdateMenu();
        }

        private void CancelButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            this.GetWizard().IsPartial = false;
            this.ReleaseResources(null, null);
            // Close runs OnClosing, which releases resources and clears IsPartial again.
            this.Close();
        }

        protected override void OnClosing(global::System.ComponentModel.CancelEventArgs e)
        {
            // Runs for every close, including the title-bar button, so a closed window always
            // leaves IsPartial false.
            this.ReleaseResources(null, null);
            this.GetWizard().IsPartial = false;
            base.OnClosing(e);
        }

        private void Wizard_Initialized(object sender, global::System.EventArgs e)
        {
            // Dispatcher.Invoke runs UpdateButtons synchronously on the window's thread, so the
            // event may be raised from another thread.
            this.Dispatcher.Invoke(new global::System.Windows.Forms.MethodInvoker(this.UpdateButtons), global::System.Array.Empty<object>());
        }

        internal void SetModelInfo(global::Tekla.Structures.Geometry3d.Point options)
        {
            this.GetWizard().Options = options;
        }

        internal void SetProjectNames(string projectNumber, string projectTitle)
        {
            this.GetWizard().ProjectNumber = projectNumber;
            this.GetWizard().ProjectTitle = projectTitle;
        }

        internal void LoadModel(global::Tekla.Structures.Model.Model model)
        {
            // The model must be non-null; its project GUID becomes ProjectName, and the drawing
            // list is loaded after the model is assigned.
            this.GetWizard().Model = model;
            this.GetWizard().ProjectName = model.GetProjectInfo().GUID;
            this.GetWizard().SetDrawings(BasePointHelper.GetDrawings());
        }

        internal void SetUpdateFlag(bool includeParts)
        {
            this.GetWizard().IncludeParts = includeParts;
        }

        private void UpdateMenu()
        {
            // Assumes every menu item is a Label and that wizard.Pages has at least as many
            // entries as the menu; each index maps to one page.
            for (int x = 0; x < this.menuList.Items.Count; x++)
            {
                ((global::System.Windows.Controls.Label)this.menuList.Items[x]).Foreground = new global::System.Windows.Media.SolidColorBrush(
                    this.GetViewModel().MenuSelectedIndex == x ? 
                    global::System.Windows.Media.Colors.White : 
                    this.wizard.Pages[x].IsSkipped() ?
                    global::System.Windows.Media.Colors.DarkGray : 
                    global::System.Windows.Media.Colors.Black);

                ((global::System.Windows.Controls.Label)this.menuList.Items[x]).Background = new global::System.Windows.Media.SolidColorBrush(
                    this.GetViewModel().MenuSelectedIndex == x ? 
                    global::System.Windows.Media.Color.FromRgb(8, 36, 107) : 
                    global::System.Windows.Media.Colors.Transparent);
            }
        }

        private void UpdateButtons()
        {
            // Each view-model setter raises a change only when the value differs, so repeated
            // calls with the same wizard state cause no binding updates.
            this.GetViewModel().NextEnabled = this.wizard.NextEnabled;
            this.GetViewModel().PrevEnabled = this.wizard.PrevEnabled;
            this.GetViewModel().ExportEnabled = this.wizard.ExportEnabled;
            this.GetViewModel().CancelEnabled = this.wizard.CancelEnabled;
            this.GetViewModel().Title = this.wizard.Title;
        }
    }
}

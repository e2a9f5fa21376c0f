/*
 * Hosts a multi-page wizard window. The constructor makes a WizardState the DataContext and loads
 * a logo into it. Outside the designer, it subscribes to the menu model so the model's button
 * flags and title are copied into that state. The Back button and menu selection changes update
 * MenuSelectedIndex and repaint the menu labels, while SetModel, SetSelection, SetHeaderInfo and
 * SetEditable fill the ExportOptions session from the menu model. Export hides the window with
 * Accepted true; Cancel or any close leaves it false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace Wizard
{
    /// <summary>
    /// Interaction logic for BeamToolView.xaml
    /// </summary>
    public sealed partial class BeamToolView : Window
    {
        /// <summary>
        /// Static and shared by all instances, so each newly constructed view overwrites it with
        /// its own handle.
        /// </summary>
        private static IntPtr windowHandle;
        private EventHandler<EventArgs> finished;

        public BeamToolView()
        {
            InitializeComponent();
            // Appends a resolved string and the build version to the title set in XAML;
            // UpdateTitleStatus later searches for that same resolved string to find the status
            // tail.
            this.Title = this.Title + StringTable.Resolve(-1556087925) + BuildInfo.GetVersion();
            // Must come before any GetViewState call, which casts DataContext and would otherwise
            // return null.
            SetViewState(new WizardState());
            GetViewState().CalbedexLogo = ImageLoader.LoadEmbeddedImage(StringTable.Resolve(-1556103982));
            // EnsureHandle creates the native handle now, before the window is shown, so
            // GetWindowHandle is valid right after construction.
            SetWindowHandle(new WindowInteropHelper(this).EnsureHandle());
            // Menu model handlers are wired only at runtime; the direct call syncs the button
            // flags and title at once instead of waiting for the first ready event.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                menuModel.AddReadyHandler(new EventHandler(showSelectedMenu));
                menuModel.AddSelectionChangedHandler(new EventHandler(innerMenu_SelectionChanged));
                showSelectedMenu(null, null);
            }
            BeamToolView_Navigate();
        }

        public static IntPtr GetWindowHandle()
        {
            return windowHandle;
        }

        private static void SetWindowHandle(IntPtr aHandle)
        {
            windowHandle = aHandle;
        }

        public ExportOptions GetSession()
        {
            return menuModel.GetOptions();
        }

        public WizardState GetViewState()
        {
            return (WizardState)this.DataContext;
        }

        public void SetViewState(WizardState aState)
        {
            this.DataContext = aState;
        }

        public void AddFinished(EventHandler<EventArgs> aHandler)
        {
            finished += aHandler;
        }

        public void RemoveFinished(EventHandler<EventArgs> aHandler)
        {
            finished -= aHandler;
        }

        public void NotifyMenuChanged(object sender, EventArgs e)
        {
            menuModel.geometrySelectionPage?.Refresh();
        }

        /// <summary>
        /// The status runs from the last occurrence of the resolved title string to the end,
        /// trimmed, so it includes that string. The title changes only when this status equals one
        /// other resolved string and differs from the message. Replace then swaps every occurrence
        /// of the status in the title, not only the tail.
        /// </summary>
        public void UpdateTitleStatus(object sender, ExportPage.ExportMessageEventArgs e)
        {
            int index = this.Title.LastIndexOf(StringTable.Resolve(-1556087925), StringComparison.Ordinal);
            string status = this.Title.Substring(index).Trim();
            if (status == e.Message || status != StringTable.Resolve(-1556103990))
                return;
            this.Title = this.Title.Replace(status, e.Message);
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // The current page is finished before moving back, then the model's new index is
            // copied into the view state so the repaint highlights the right label.
            menuModel.FinishCurrentPage();
            menuModel.GoBack();
            GetViewState().MenuSelectedIndex = menuModel.SelectedIndex;
            BeamToolView_Navigate();
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            menuModel.ResetCurrentPage();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the window and its session alive for the caller and does not run
            // OnClosing, so Accepted stays true.
            GetSession().Accepted = true;
            NotifyMenuChanged(null, null);
            Hide();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            GetSession().Accepted = false;
            NotifyMenuChanged(null, null);
            // Close runs OnClosing, which refreshes the geometry page a second time and sets
            // Accepted to false again.
            Close();
        }

        private void innerMenu_SelectionChanged(object sender, EventArgs e)
        {
            GetViewState().MenuSelectedIndex = menuModel.SelectedIndex;
            BeamToolView_Navigate();
        }

        internal void SetSelection(Selection aSelection)
        {
            GetSession().Selection = aSelection;
        }

        internal void SetHeaderInfo(string aCompanyFolder, string aServerFolder)
        {
            GetSession().InCompanyFolder = aCompanyFolder;
            GetSession().ServerFolder = aServerFolder;
        }

        internal void SetModel(Tekla.Structures.Model.Model aTeklaModel)
        {
            GetSession().TeklaModel = aTeklaModel;
            // Reads the project GUID from the model just stored, then loads saved favorites into
            // the session in that order.
            GetSession().ProjectGUID = aTeklaModel.GetProjectInfo().GUID;
            GetSession().PopulatePreviousFavorites(ModelSelection.LoadFavorites());
        }

        internal void SetEditable(bool aEditable)
        {
            GetSession().Editable = aEditable;
        }

        private void BeamToolView_Navigate()
        {
            // Assumes every menu item is a Label and that steps has an entry for each item index.
            // Example: with index 1 selected and step 2 disabled, label 0 is black, label 1 is
            // white on dark blue, and label 2 is dark gray; unselected labels get a transparent
            // background.
            for (int i = 0; i < menuList.Items.Count; i++)
            {
                ((Label)menuList.Items[i]).Foreground = new SolidColorBrush(
                    GetViewState().MenuSelectedIndex == i ? System.Windows.Media.Colors.White : menuModel.steps[i].IsEnabled() ? System.Windows.Media.Colors.Black : System.Windows.Media.Colors.DarkGray);
                ((Label)menuList.Items[i]).Background = new SolidColorBrush(
                    GetViewState().MenuSelectedIndex == i ? System.Windows.Media.Color.FromRgb(8, 36, 107) : System.Windows.Media.Colors.Transparent);
            }
        }
        /// <summary>
        /// Every close path, including the title-bar button, ends with Accepted false; the geometry
        /// page refresh runs before the flag is cleared.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            NotifyMenuChanged(null, null);
            GetSession().Accepted = false;
            base.OnClosing(e);
        }
        private void showSelectedMenu(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the copy synchronously on the thread that owns the window,
            // whichever thread raised the event; MethodInvoker serves only as a parameterless
            // delegate type.
            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(this.performShowSelectedMenu), new object[] { });
        }
        private void performShowSelectedMenu()
        {
            GetViewState().NextEnabled = menuModel.NextEnabled;
            GetViewState().PrevEnabled = menuModel.PrevEnabled;
            GetViewState().ExportEnabled = menuModel.ExportEnabled;
            GetViewState().CancelEnabled = menuModel.CancelEnabled;
            GetViewState().Title = menuModel.Title;
        }

        /// <summary>
        /// Bindable state for the window; each setter returns early on an equal value, so
        /// PropertyChanged fires only on real changes, with the property name resolved from the
        /// string table.
        /// </summary>
        public sealed class WizardState : ViewModelBase
        {
            private ImageSource calbedexLogo;
            private bool prevEnabled;
            private bool nextEnabled;
            private bool cancelEnabled;
            private bool exportEnabled;
            private int menuSelectedIndex;
            private string title;

            public ImageSource CalbedexLogo
            {
                get { return calbedexLogo; }
                set
                {
                    // ImageSource is compared by reference here, so only the very same instance
                    // counts as unchanged.
                    if (calbedexLogo == value)
                        return;
                    calbedexLogo = value;
                    OnPropertyChanged(StringTable.Resolve(-1556103312));
                }
            }

            public bool PrevEnabled
            {
                get { return prevEnabled; }
                set
                {
                    if (prevEnabled == value)
                        return;
                    prevEnabled = value;
                    OnPropertyChanged(StringTable.Resolve(-1556103328));
                }
            }

            public bool NextEnabled
            {
                get { return nextEnabled; }
                set
                {
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    OnPropertyChanged(StringTable.Resolve(-1556102528));
                }
            }

            public bool CancelEnabled
            {
                get { return cancelEnabled; }
                set
                {
                    if (cancelEnabled == value)
                        return;
                    cancelEnabled = value;
                    OnPropertyChanged(StringTable.Resolve(-1556103406));
                }
            }

            public bool ExportEnabled
            {
                get { return exportEnabled; }
                set
                {
                    if (exportEnabled == value)
                        return;
                    exportEnabled = value;
                    OnPropertyChanged(StringTable.Resolve(-1556103418));
                }
            }

            public int MenuSelectedIndex
            {
                get { return menuSelectedIndex; }
                set
                {
                    // Setting the index alone does not repaint the labels; BeamToolView_Navigate
                    // must be called afterwards, as the Back and selection handlers do.
                    if (menuSelectedIndex == value)
                        return;
                    menuSelectedIndex = value;
                    OnPropertyChanged(StringTable.Resolve(-1556103366));
                }
            }

            public string Title
            {
                get { return title; }
                set
                {
                    // String equality is by value, so assigning an equal title, or null over null,
                    // raises nothing.
                    if (title == value)
                        return;
                    title = value;
                    OnPropertyChanged(StringTable.Resolve(-1556101304));
                }
            }
        }
    }
}

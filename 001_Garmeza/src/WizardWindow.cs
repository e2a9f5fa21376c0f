/*
 * Hosts a multi-page export wizard whose view model mirrors the wizard's button states, title and
 * selected menu index for binding. Construction sets the localized title and logo and stores the
 * native window handle in a static field. Outside the designer it also subscribes to the wizard's
 * ready and navigated events and runs the ready handler once, so the buttons start in sync.
 * Navigation handlers update MenuSelectedIndex and recolor the menu labels. The close, finish and
 * closing paths set CancelTasks on the shared export options and reset the step being built, while
 * callers fill those options through the internal setters.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Tekla.Structures.Model;

namespace PririLorExport;

/// <summary>
///     Interaction logic for WizardWindow.xaml
/// </summary>
public sealed partial class WizardWindow : Window
{
    #region Fields

    /// <summary>
    /// Static, so the handle of the most recently constructed window replaces any earlier one.
    /// </summary>
    private static nint _windowHandle;
    /// <summary>
    /// Backing delegate for state-changed handlers, changed only through the lock-free add and
    /// remove methods below.
    /// </summary>
    private EventHandler<EventArgs> _stateChanged;

    #endregion

    #region Constructors

    public WizardWindow()
    {
        InitializeComponent();
        // TrimTitleSuffix later searches for this same localized separator to find where the
        // version suffix starts.
        Title += Localizer.GetString(-587897191) + TitleInfo.GetVersion();
        SetViewModel(new WizardViewModel());
        GetViewModel().CalbedexLogo = ImageLoader.LoadImage(Localizer.GetString(-587957248));
        // EnsureHandle creates the native window before it is shown, so the handle is available
        // right away.
        SetWindowHandle(new WindowInteropHelper(this).EnsureHandle());

        if (!DesignerProperties.GetIsInDesignMode(this))
        {
            Wizard.AddReady(OnWizardReady);
            Wizard.AddNavigated(OnWizardNavigated);
            // Called once directly so the view model's button states and title are filled before
            // any ready event arrives.
            OnWizardReady(null, null);
        }

        // Colors the menu for the initial MenuSelectedIndex, which is 0 unless something set it
        // earlier.
        SelectCurrentPage();
    }

    #endregion

    #region Methods

    public static nint GetWindowHandle()
    {
        return _windowHandle;
    }

    private static void SetWindowHandle(nint value)
    {
        _windowHandle = value;
    }

    public ExportOptions GetExportSettings()
    {
        return Wizard.GetOptions();
    }

    public WizardViewModel GetViewModel()
    {
        // A null DataContext yields null, and a DataContext of another type throws
        // InvalidCastException.
        return (WizardViewModel)DataContext;
    }

    public void SetViewModel(WizardViewModel value)
    {
        DataContext = value;
    }

    /// <summary>
    ///     Adds a state changed handler
    /// </summary>
    /// <param name="e">Handler to add</param>
    public void AddStateChangedHandler(EventHandler<EventArgs> e)
    {
        // Compare-and-swap loop: it combines the handler with a snapshot and swaps only if the
        // field still holds that snapshot, otherwise it retries. Example: if another thread adds
        // handler B between the read and the swap, CompareExchange returns the list containing B,
        // the loop repeats, and the stored result holds both handlers.
        var eventHandler = _stateChanged;

        EventHandler<EventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler<EventArgs>)Delegate.Combine(eventHandler2, e);
            eventHandler = Interlocked.CompareExchange(ref _stateChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    public void RemoveStateChangedHandler(EventHandler<EventArgs> e)
    {
        // Same retry loop as adding; Delegate.Remove leaves the list unchanged when the handler is
        // absent and gives null when the last handler is removed.
        var eventHandler = _stateChanged;

        EventHandler<EventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler<EventArgs>)Delegate.Remove(eventHandler2, e);
            eventHandler = Interlocked.CompareExchange(ref _stateChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    /// <summary>
    ///     Resets the step that is being built
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">Data to event</param>
    public void ResetWizardPanel(object sender, EventArgs e)
    {
        // Null-conditional, so nothing happens when no step is being built.
        Wizard.BuildingStep?.Reset();
    }

    /// <summary>
    ///     Replaces the title suffix with the status message
    /// </summary>
    /// <param name="sender">Status sender</param>
    /// <param name="e">Status message</param>
    public void TrimTitleSuffix(object sender, UploadPage.StatusEventArgs e)
    {
        // The constructor appended this separator followed by the version, so its last occurrence
        // marks the start of the suffix.
        var titleSplit = Title.LastIndexOf(Localizer.GetString(-587897191), StringComparison.Ordinal);
        var version = Title.Substring(titleSplit).Trim();

        // Replacement happens only when the suffix equals one particular localized string and is
        // not already the message; any other suffix is left as it is.
        if (version == e.Message || version != Localizer.GetString(-587957224))
            return;

        // String.Replace swaps every occurrence of the suffix text in the title, not only the
        // trailing one.
        Title = Title.Replace(version, e.Message);
    }

    /// <summary>
    ///     Menu selection changes
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">Data to event</param>
    private void OnWizardNavigated(object sender, EventArgs e)
    {
        // The index goes into the view model first, because SelectCurrentPage reads the selection
        // from there.
        GetViewModel().MenuSelectedIndex = Wizard.SelectedIndex;
        SelectCurrentPage();
    }

    /// <summary>Handles the Click event of the PrevButton control.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void PrevButton_Click(object sender, RoutedEventArgs e)
    {
        // Commits the current page before GoBack, then refreshes the index and the menu colors the
        // same way OnWizardNavigated does.
        Wizard.CommitCurrentPage();
        Wizard.GoBack();
        GetViewModel().MenuSelectedIndex = Wizard.SelectedIndex;
        SelectCurrentPage();
    }

    /// <summary>Handles the Click event of the NextButton control.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void NextButton_Click(object sender, RoutedEventArgs e)
    {
        // Moving forward is left to the wizard, so the menu updates here only through
        // OnWizardNavigated.
        Wizard.LeaveCurrentPage();
    }

    /// <summary>Handles the Click event of the CloseButton control.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        // Hides rather than closes, because closing would run OnClosing and reset CancelTasks to
        // false; hiding keeps the window, its view model and the true value alive.
        GetExportSettings().CancelTasks = true;
        ResetWizardPanel(null, null);
        Hide();
    }

    /// <summary>Handles the Click event of the FinishButton control.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void FinishButton_Click(object sender, RoutedEventArgs e)
    {
        // Close also runs OnClosing, which resets the panel and clears CancelTasks a second time.
        GetExportSettings().CancelTasks = false;
        ResetWizardPanel(null, null);
        Close();
    }

    /// <summary>
    ///     When window is closing
    /// </summary>
    /// <param name="e">args</param>
    protected override void OnClosing(CancelEventArgs e)
    {
        ResetWizardPanel(null, null);
        // Every real close, including the window's own close box, leaves CancelTasks false.
        GetExportSettings().CancelTasks = false;
        base.OnClosing(e);
    }

    private void OnWizardReady(object sender, EventArgs e)
    {
        // Invoke runs UpdateButtons synchronously on the window's UI thread, whichever thread
        // raised the ready event.
        Dispatcher.Invoke(UpdateButtons);
    }

    internal void SetExportProfile(ExportProfile value)
    {
        GetExportSettings().ExportProfile = value;
    }

    internal void SetProjectNames(string projectName, string modelName)
    {
        GetExportSettings().ProjectName = projectName;
        GetExportSettings().ModelName = modelName;
    }

    internal void SetModel(Model model)
    {
        GetExportSettings().Model = model;
        // A null model throws here, after Model has already been stored.
        GetExportSettings().ProjectGuid = model.GetProjectInfo().GUID;
        // The objects come from ModelQueries, not from the model argument.
        GetExportSettings().SetModelObjects(ModelQueries.GetModelObjects());
    }

    internal void SetDefaultsEnabled(bool value)
    {
        GetExportSettings().DefaultsEnabled = value;
    }

    /// <summary>
    ///     Select current page
    /// </summary>
    private void SelectCurrentPage()
    {
        // Expects every MenuList item to be a Label and Wizard.Pages to have at least as many
        // entries as the menu.
        for (var i = 0; i < MenuList.Items.Count; i++)
        {
            var label = (Label)MenuList.Items[i];
            // The selected entry gets white text on a fixed blue background; other entries are
            // dark gray when their page allows upload, else black, on a transparent background.
            label.Foreground = new SolidColorBrush(GetViewModel().MenuSelectedIndex == i
                ? Colors.White
                : Wizard.Pages[i].IsUploadAllowed()
                    ? Colors.DarkGray
                    : Colors.Black);
            label.Background = new SolidColorBrush(GetViewModel().MenuSelectedIndex == i
                ? Color.FromRgb(8, 36, 107)
                : Colors.Transparent);
        }
    }

    /// <summary>
    ///     Copies the wizard's button states and title to the view model
    /// </summary>
    private void UpdateButtons()
    {
        GetViewModel().NextEnabled = Wizard.NextEnabled;
        GetViewModel().PrevEnabled = Wizard.PrevEnabled;
        GetViewModel().ExportEnabled = Wizard.ExportEnabled;
        GetViewModel().CancelEnabled = Wizard.CancelEnabled;
        GetViewModel().Title = Wizard.Title;
    }

    #endregion

    /// <summary>
    /// ViewModel
    /// </summary>
    public sealed class WizardViewModel : ViewModelBase
    {
        #region Fields

        private ImageSource _calbedexLogo;
        private bool _prevEnabled;
        private bool _nextEnabled;
        private bool _cancelEnabled;
        private bool _exportEnabled;
        private int _menuSelectedIndex;
        private string _title;

        #endregion

        #region Properties

        /// <summary>
        /// Each setter below returns early on an unchanged value and otherwise raises
        /// OnPropertyChanged with a localized property name, so bindings refresh only on real
        /// changes.
        /// </summary>
        public ImageSource CalbedexLogo
        {
            get => _calbedexLogo;
            set
            {
                if (_calbedexLogo == value) return;
                _calbedexLogo = value;
                OnPropertyChanged(Localizer.GetString(-587956830));
            }
        }

        public bool PrevEnabled
        {
            get => _prevEnabled;
            set
            {
                if (_prevEnabled == value) return;
                _prevEnabled = value;
                OnPropertyChanged(Localizer.GetString(-587956814));
            }
        }

        public bool NextEnabled
        {
            get => _nextEnabled;
            set
            {
                if (_nextEnabled == value) return;
                _nextEnabled = value;
                OnPropertyChanged(Localizer.GetString(-587961910));
            }
        }

        public bool CancelEnabled
        {
            get => _cancelEnabled;
            set
            {
                if (_cancelEnabled == value) return;
                _cancelEnabled = value;
                OnPropertyChanged(Localizer.GetString(-587956800));
            }
        }

        public bool ExportEnabled
        {
            get => _exportEnabled;
            set
            {
                if (_exportEnabled == value) return;
                _exportEnabled = value;
                OnPropertyChanged(Localizer.GetString(-587956780));
            }
        }

        public int MenuSelectedIndex
        {
            get => _menuSelectedIndex;
            set
            {
                if (_menuSelectedIndex == value) return;
                _menuSelectedIndex = value;
                OnPropertyChanged(Localizer.GetString(-587956760));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged(Localizer.GetString(-587959284));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty, because all state arrives through the properties set by the window.
        /// </summary>
        internal override void Initialize(object parameter)
        {
        }

        #endregion
    }
}

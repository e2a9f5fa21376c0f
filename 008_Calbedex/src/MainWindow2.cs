/*
 * Hosts a step wizard in a WPF window and mirrors the wizard's state into a nested view model that
 * serves as the DataContext. The constructor builds the view model, forces a native handle into a
 * static field, subscribes to the wizard's ready and step-changed events and syncs once. Those
 * handlers copy the wizard's button flags and title into the view model and recolor the step menu.
 * Setter methods called from outside fill the DrawingPackage returned by wizard.GetOptions(), and
 * the Export, Cancel and closing paths set its IsVisible flag and refresh the geometry page.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Colors = System.Windows.Media.Colors;

namespace ChangeSummary;

public sealed partial class MainWindow2 : Window
{
    /// <summary>
    /// Each setter returns early on an equal value, so PropertyChanged is raised only on an actual
    /// change; Title compares strings by value, not by reference.
    /// </summary>
    public sealed class WizardViewModel : NotifyBase
    {
        private ImageSource _calbedexLogo;
        private bool _isPrevEnabled;
        private bool _isNextEnabled;
        private bool _isCancelEnabled;
        private bool _isExportEnabled;
        private int _menuSelectedIndex;
        private string _title;

        public ImageSource CalbedexLogo
        {
            get => _calbedexLogo;
            set
            {
                if (_calbedexLogo == value) return;

                _calbedexLogo = value;
                OnPropertyChanged(nameof(CalbedexLogo));
            }
        }

        public bool PrevEnabled
        {
            get => _isPrevEnabled;
            set
            {
                if (_isPrevEnabled == value) return;

                _isPrevEnabled = value;
                OnPropertyChanged(nameof(PrevEnabled));
            }
        }

        public bool NextEnabled
        {
            get => _isNextEnabled;
            set
            {
                if (_isNextEnabled == value) return;

                _isNextEnabled = value;
                OnPropertyChanged(nameof(NextEnabled));
            }
        }


        public bool CancelEnabled
        {
            get => _isCancelEnabled;
            set
            {
                if (_isCancelEnabled == value) return;

                _isCancelEnabled = value;
                OnPropertyChanged(nameof(CancelEnabled));
            }
        }

        public bool ExportEnabled
        {
            get => _isExportEnabled;
            set
            {
                if (_isExportEnabled == value) return;

                _isExportEnabled = value;
                OnPropertyChanged(nameof(ExportEnabled));
            }
        }


        public int MenuSelectedIndex
        {
            get => _menuSelectedIndex;
            set
            {
                if (_menuSelectedIndex == value) return;

                _menuSelectedIndex = value;
                OnPropertyChanged(nameof(MenuSelectedIndex));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (_title == value) return;

                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Left empty, so a raised property change triggers no extra work in this view model.
        /// </summary>
        internal override void OnPropertyRaised(object sender)
        {
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance and holds the handle of the most recently
    /// constructed window.
    /// </summary>
    private static IntPtr _windowHandle;

    private EventHandler<EventArgs> _navigated;

    public MainWindow2()
    {
        InitializeComponent();
        // Appends the assembly version to the title set in XAML, giving "XamlTitle > version".
        Title = $"{Title} > {BuildInfo.GetAssemblyVersionString()}";
        // The view model must be set before the next line, because GetViewModel casts DataContext
        // and would otherwise return null.
        SetViewModel(new WizardViewModel());
        GetViewModel().CalbedexLogo = ImageLoader.GetImageSource("Calbedex_Logo");
        var windowInteropHelper = new WindowInteropHelper(this);
        // This is to create handle for the host to fix bug where _windowHandle returns 0 if the window is a Tekla2019 modal window.
        SetWindowHandle(windowInteropHelper.EnsureHandle());
        // In the designer the wizard events are not hooked up, but UpdateButtons below still runs.
        if (!DesignerProperties.GetIsInDesignMode(this))
        {
            wizard.AddReady(StepBoxOnSelectionChanged);
            wizard.AddStepChanged(StepBoxOnChildContentChanged);
            // Syncs once right away with null arguments, so the view model holds the wizard's
            // flags before any wizard event fires.
            StepBoxOnSelectionChanged(null, null);
        }

        UpdateButtons();
    }

    public static IntPtr GetWindowHandle()
    {
        return _windowHandle;
    }

    private static void SetWindowHandle(IntPtr windowHandle)
    {
        _windowHandle = windowHandle;
    }

    public DrawingPackage GetSessionState()
    {
        return wizard.GetOptions();
    }

    /// <summary>
    /// A hard cast, so a DataContext of another type throws InvalidCastException and a null
    /// DataContext returns null.
    /// </summary>
    public WizardViewModel GetViewModel()
    {
        return (WizardViewModel)DataContext;
    }

    public void SetViewModel(WizardViewModel dataContext)
    {
        DataContext = dataContext;
    }

    #region Event handling

    public void AddNavigated(EventHandler<EventArgs> handler)
    {
        _navigated += handler;
    }

    public void RemoveNavigated(EventHandler<EventArgs> handler)
    {
        _navigated -= handler;
    }

    public void NotifyWizardChanged(object sender, EventArgs args)
    {
        // The null-conditional call skips the refresh when no geometry page exists.
        wizard.GeometryPage?.Refresh();
    }

    public void ShowError(object sender, ExportWizardPage.MessageEventArgs e)
    {
        // Finds the last separator surrounded by spaces; the text from there to the end, trimmed,
        // is the segment compared below.
        var pos = Title.LastIndexOf($" {EnvironmentConstants.TitleSeparatorText} ", StringComparison.Ordinal);
        var tail = Title.Substring(pos).Trim();

        // Leaves Title alone when the message is already shown or when the last segment is
        // anything other than the separator followed by InitDataChangedCheck.
        if (tail == e.Message || tail != $"{EnvironmentConstants.TitleSeparatorText} {EnvironmentConstants.InitDataChangedCheck}") return;

        // String.Replace swaps every occurrence of that segment, separator included, for the
        // message; a title ending in " S C" (S separator, C check text) then ends in the message
        // alone, so later errors no longer match.
        Title = Title.Replace(tail, e.Message);
    }

    private void Previous_Button_Click(object sender, RoutedEventArgs e)
    {
        // Export runs before stepping back, and the menu index is read from the wizard after the
        // move.
        wizard.Export();
        wizard.GoPrevious();
        GetViewModel().MenuSelectedIndex = wizard.SelectedIndex;
        UpdateButtons();
    }

    private void Next_Button_Click(object sender, RoutedEventArgs e)
    {
        wizard.Cancel();
    }

    private void StepBoxOnChildContentChanged(object sender, EventArgs e)
    {
        GetViewModel().MenuSelectedIndex = wizard.SelectedIndex;
        UpdateButtons();
    }

    private void Export_Button_Click(object sender, RoutedEventArgs e)
    {
        // Hide rather than Close, so OnClosing does not run and IsVisible stays true.
        GetSessionState().IsVisible = true;
        NotifyWizardChanged(null, null);
        Hide();
    }

    private void Cancel_Button_Click(object sender, RoutedEventArgs e)
    {
        GetSessionState().IsVisible = false;
        NotifyWizardChanged(null, null);
        // Close raises OnClosing, which refreshes the geometry page again and sets IsVisible to
        // false a second time.
        Close();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        // Here the refresh runs before IsVisible is cleared, the reverse of the Cancel button's
        // order.
        NotifyWizardChanged(null, null);
        GetSessionState().IsVisible = false;
        base.OnClosing(e);
    }

    private void StepBoxOnSelectionChanged(object sender, EventArgs e)
    {
        // Dispatcher.Invoke runs MethodInvoker synchronously on the window's UI thread and blocks
        // the caller until it finishes, so the wizard may raise its event from another thread.
        Dispatcher.Invoke(MethodInvoker);
    }

    internal void SetTaskHandle(TaskHandle taskHandle)
    {
        GetSessionState().ItemSettings = taskHandle;
    }

    internal void SetProjectInfo(string projectCode, string projectName)
    {
        GetSessionState().ProjectCode = projectCode;
        GetSessionState().ProjectName = projectName;
    }

    internal void SetModel(Tekla.Structures.Model.Model model)
    {
        GetSessionState().Model = model;
        // The model must be non-null, since it is dereferenced for its project GUID.
        GetSessionState().ModelPath = model.GetProjectInfo().GUID;
        GetSessionState().SetDrawings(FileLookup.GetDrawings());
    }

    internal void SetBusy(bool isBusy)
    {
        // The busy flag is stored in IsExported.
        GetSessionState().IsExported = isBusy;
    }

    #endregion

    /// <summary>
    /// Expects every menu item to be a Label and wizard.Steps to have at least as many entries as
    /// the menu. The selected item gets white text on dark blue (8, 36, 107); the others get
    /// transparent backgrounds with dark gray text when their step IsInDesignMode and black
    /// otherwise. New brushes are created on every call.
    /// </summary>
    private void UpdateButtons()
    {
        for (var i = 0; i < menuList.Items.Count; i++)
            ((Label)menuList.Items[i]).Foreground = new SolidColorBrush(
                GetViewModel().MenuSelectedIndex == i
                    ? Colors.White
                    : wizard.Steps[i].IsInDesignMode()
                        ? Colors.DarkGray
                        : Colors.Black);

        for (var i = 0; i < menuList.Items.Count; i++)
            ((Label)menuList.Items[i]).Background = new SolidColorBrush(
                GetViewModel().MenuSelectedIndex == i
                    ? Color.FromRgb(8, 36, 107)
                    : Colors.Transparent);
    }

    private void MethodInvoker()
    {
        // The setters skip unchanged values, so only real changes reach the bindings.
        GetViewModel().NextEnabled = wizard.NextEnabled;
        GetViewModel().PrevEnabled = wizard.PrevEnabled;
        GetViewModel().ExportEnabled = wizard.ExportEnabled;
        GetViewModel().CancelEnabled = wizard.CancelEnabled;

        GetViewModel().Title = wizard.Title;
    }
}

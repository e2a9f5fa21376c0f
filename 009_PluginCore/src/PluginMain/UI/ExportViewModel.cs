using System.Collections.ObjectModel;
using System.Windows.Media;

/// <summary>
/// View model of the export status window (Tekla2020.ExportStatusWindow; the same window as
/// 010 ExportWizard.ExportProgressWindow and 002 Wizard.ProcessingWindow): the logo, the steps of the
/// export with their state, and what the window's buttons and progress line show.
/// Global namespace: its windows live in several namespaces.
/// </summary>
public sealed class ExportViewModel : ViewModelBase
{
    private ImageSource _calbedexLogo;
    private ObservableCollection<ExportTaskItem> _statuses = new ObservableCollection<ExportTaskItem>();
    private bool _success;
    private bool _processing;
    private bool _previewReady;
    private bool _enableExit;
    private string _processingText = string.Empty;

    public ImageSource CalbedexLogo
    {
        get => _calbedexLogo;
        set => SetProperty(ref _calbedexLogo, value);
    }

    public ObservableCollection<ExportTaskItem> Statuses
    {
        get => _statuses;
        set => SetProperty(ref _statuses, value);
    }

    public bool Success
    {
        get => _success;
        set => SetProperty(ref _success, value);
    }

    public bool Processing
    {
        get => _processing;
        set => SetProperty(ref _processing, value);
    }

    public bool PreviewReady
    {
        get => _previewReady;
        set => SetProperty(ref _previewReady, value);
    }

    public bool EnableExit
    {
        get => _enableExit;
        set => SetProperty(ref _enableExit, value);
    }

    public string ProcessingText
    {
        get => _processingText;
        set => SetProperty(ref _processingText, value);
    }
}

/// <summary>One step of the export as the status window lists it: its icon, text and failure detail.</summary>
public sealed class ExportTaskItem
{
    public ImageSource IconPath { get; set; }

    public string Status { get; set; }

    public bool ShowDetail { get; set; }

    public string Detail { get; set; }
}

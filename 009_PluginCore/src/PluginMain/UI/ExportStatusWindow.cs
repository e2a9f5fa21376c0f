/*
 * Shows a WPF window that follows one export's progress and, once the export completes, polls the
 * server for the model's conversion state. SetStatus stores each ExportProgress it receives and
 * rebuilds the view model's Statuses list, turning every task into an ExportTaskItem with an icon,
 * a text and an error detail derived from the same progress. A DispatcherTimer started in the
 * constructor reads the stored progress every five seconds and, after COMPLETED, queries
 * ApiCommunication until the processing state stops being a converting one. The notification id
 * saved by that query feeds the address opened by the second button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using ModelProcessingStatus = Wizard.ModelProcessingStatus;

namespace Tekla2020
{
    public sealed partial class ExportStatusWindow : Window
    {
        /// <summary>
        /// DispatcherTimer raises Tick on the dispatcher of the thread that created it, which is
        /// the window's thread here, so TriggerUpdater can set view-model properties directly.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _updater = new System.Windows.Threading.DispatcherTimer();

        private readonly string _modelName;
        private readonly int _exportId;
        private readonly SessionInfo handler;
        private readonly DalixShardService _dalixShardService;

        /// <summary>
        /// Stays null until SetStatus is first called, and TriggerUpdater does nothing until then.
        /// </summary>
        private ExportProgress _exportProgress;

        /// <summary>
        /// Zero until a server poll succeeds, and read by Button_Click_1 when it builds the viewer
        /// address.
        /// </summary>
        private int _notificationId;

        public ExportStatusWindow(string modelName, int exportId, SessionInfo handler, 
            DalixShardService dalixShardService)
        {
            this._modelName = modelName;
            this._exportId = exportId;
            this.handler = handler;
            this._dalixShardService = dalixShardService;

            this.InitializeComponent();
            // GetViewModel casts DataContext, so every view-model access below depends on this
            // assignment running first.
            this.SetViewModel(new ExportViewModel());

            this.GetViewModel().CalbedexLogo = ImageLoader.Load("/Tekla2020;component/ButtonGFX/logo_simple.png");

            // Sample rows appear only in the designer, and at run time Statuses is filled by
            // SetStatus instead.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                List = new List<ExportTaskItem> { 
                        new ExportTaskItem() {
                            IconPath = ImageLoader.Load("/Tekla2020;component/ButtonGFX/check.png"),
                            Status = "Properties and Csv Exported.",
                        },
                        new ExportTaskItem() {
                            IconPath = ImageLoader.Load("/Tekla2020;component/ButtonGFX/check.png"),
                            Status = "Properties and Csv Exported.",
                            ShowDetail = true
                        },
                        new ExportTaskItem() {
                            IconPath = ImageLoader.Load("/Tekla2020;component/ButtonGFX/SBtn.png"),
                            Status = "Validating Model."
                        },
                        new ExportTaskItem() {
                            IconPath = ImageLoader.Load("/Tekla2020;component/ButtonGFX/SBtn.png"),
                            Status = "Complete",
                        },
                        new ExportTaskItem() {
                            IconPath = ImageLoader.Load("/Tekla2020;component/ButtonGFX/SBtn.png"),
                            Status = "asdasdafgbsdfg",
                        }
                    };
            }

            // Starting state: a spinner is shown and exit stays disabled until the progress
            // reports VALIDATING or the poll reaches a final state.
            this.GetViewModel().Success = false;

            this._updater.Interval = new TimeSpan(0, 0, 5);
            this._updater.Tick += new EventHandler(TriggerUpdater);
            this._updater.Start();

            this.GetViewModel().PreviewReady = false;
            this.GetViewModel().Processing = true;
            this.GetViewModel().EnableExit = false;
            this.GetViewModel().ProcessingText = string.Empty;
        }

        public ExportViewModel GetViewModel()
        {
            // A null DataContext gives null, and any other type throws InvalidCastException.
            return (ExportViewModel)this.DataContext;
        }

        public void SetViewModel(ExportViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Write-only: each set wraps the list in a new ObservableCollection that replaces the
        /// whole Statuses collection rather than editing it.
        /// </summary>
        public List<ExportTaskItem> List
        {
            set
            {
                this.GetViewModel().Statuses = new System.Collections.ObjectModel.ObservableCollection<ExportTaskItem>(value);
            }
        }

        private void TriggerUpdater(object sender, EventArgs e)
        {
            if (this._exportProgress != null)
            {
                // Success tracks COMPLETED on every tick, and Processing is cleared here and then
                // set again only while the server query below runs.
                this.GetViewModel().Success = this._exportProgress.Status == LorvazaExportStatus.COMPLETED;
                this.GetViewModel().Processing = false;

                // PreviewReady turns true once a final state is reached, which stops further
                // queries on later ticks.
                if (this._exportProgress.Status == LorvazaExportStatus.COMPLETED && !this.GetViewModel().PreviewReady)
                {
                    this.GetViewModel().Processing = true;
                    try
                    {
                        ApiCommunication communication = new ApiCommunication(this._modelName, this._dalixShardService.ServerAddress, 0);
                        DalixResponse dresp = communication.GetDalix2020Data(this._exportId);
                        // Saved on every poll so the viewer button always uses the latest id.
                        this._notificationId = dresp.GetNotificationId();

                        // AwaitingAcceptance and any unlisted state share the default and clear
                        // the text.
                        switch (dresp.Status)
                        {
                            case ModelProcessingStatus.ProcessingModels:
                                this.GetViewModel().ProcessingText = "Converting Model";
                                break;
                            case ModelProcessingStatus.ProcessingPreview:
                                this.GetViewModel().ProcessingText = "Converting Model for Preview";
                                break;
                            case ModelProcessingStatus.ProcessingFull:
                                this.GetViewModel().ProcessingText = "Converting Model for Full Upload";
                                break;
                            case ModelProcessingStatus.Failed:
                                this.GetViewModel().ProcessingText = "Failed:" + dresp.GetErrorMessage();
                                break;
                            case ModelProcessingStatus.AwaitingAcceptance:
                            default:
                                this.GetViewModel().ProcessingText = string.Empty;
                                break;
                        }
                        // Only ProcessingModels and ProcessingPreview keep polling.
                        // ProcessingFull, Failed, AwaitingAcceptance and any other state end it,
                        // so ProcessingFull still shows its text while the preview is marked
                        // ready.
                        if (dresp.Status != ModelProcessingStatus.ProcessingModels && dresp.Status != ModelProcessingStatus.ProcessingPreview)
                        {
                            this.GetViewModel().Processing = false;
                            this.GetViewModel().PreviewReady = true;
                            this.GetViewModel().EnableExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the query ends polling just as a final state does,
                        // with the message shown as the processing text.
                        this.GetViewModel().ProcessingText = "Failed:" + ex.Message;
                        this.GetViewModel().Processing = false;
                        this.GetViewModel().PreviewReady = true;
                        this.GetViewModel().EnableExit = true;
                    }
                }
                else if (this._exportProgress.Status == LorvazaExportStatus.VALIDATING)
                {
                    // Lets the user close the window while validation is still running.
                    this.GetViewModel().EnableExit = true;
                }
            }
        }

        /// <summary>
        /// Must run on the window's thread, because the List setter reaches DataContext.
        /// status.Tasks must also be non-null, since it is enumerated directly.
        /// </summary>
        internal void SetStatus(ExportProgress status)
        {
            this._exportProgress = status;

            List<ExportTaskItem> list = new List<ExportTaskItem>();
            foreach (ExportTaskType item in status.Tasks)
            {
                list.Add(this.ConvertToTask(item, status));
            }

            this.List = list;
        }

        /// <summary>
        /// Each property is worked out on its own, and FormatFailure ends up evaluated three times
        /// per task: directly, inside GetImagePath and inside ShowDetail.
        /// </summary>
        private ExportTaskItem ConvertToTask(ExportTaskType taskType, ExportProgress currentStatus)
        {
            ExportTaskItem task = new ExportTaskItem();
            task.IconPath = GetImagePath(taskType, currentStatus);
            task.Status = this.GetTaskStatus(taskType, currentStatus);
            task.ShowDetail = ShowDetail(taskType, currentStatus);
            task.Detail = FormatFailure(taskType, currentStatus);

            return task;
        }

        private static string FormatFailure(ExportTaskType prev, ExportProgress currentStatus)
        {
            // Only the last task in Tasks can carry the error, and only while the export is not
            // COMPLETED. With Tasks [PROPERTIES, EXPORT3D] and ErrorMessage "x", EXPORT3D gets "x"
            // and PROPERTIES gets an empty string.
            bool showFailure = currentStatus.Status != LorvazaExportStatus.COMPLETED
                && currentStatus.Tasks != null
                && currentStatus.Tasks.LastOrDefault() == prev;
            if (showFailure)
            {
                return currentStatus.ErrorMessage;
            }

            // Every case here returns an empty string, so any task that is not the failing last
            // one gets no detail.
            switch (prev)
            {
                case ExportTaskType.PROPERTIES:
                    return string.Empty;
                case ExportTaskType.EXPORTSHEETS:
                    return string.Empty;
                case ExportTaskType.EXPORT3D:
                    return string.Empty;
                case ExportTaskType.VALIDATION_COMPLEXITY:
                    return string.Empty;
                case ExportTaskType.UPLOADING:
                    return string.Empty;
                case ExportTaskType.PACKAGING:
                    return string.Empty;
                case ExportTaskType.BOXUPLOADING:
                    return string.Empty;
                case ExportTaskType.APPLYING_LEVELS:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// The text depends only on the task type and ignores currentStatus. Unlisted types produce
        /// "Unknown status: " followed by the enum name.
        /// </summary>
        private string GetTaskStatus(ExportTaskType prev, ExportProgress currentStatus)
        {
            string result;
            switch (prev)
            {
                case ExportTaskType.PROPERTIES:
                    result = "Properties and CSV data has been exported";
                    break;
                case ExportTaskType.EXPORTSHEETS:
                    result = "Failed to export sheets";
                    break;
                case ExportTaskType.EXPORT3D:
                    result = "Unabled to export 3D Model";
                    break;
                case ExportTaskType.VALIDATION_COMPLEXITY:
                    result = "Model is valid";
                    break;
                case ExportTaskType.UPLOADING:
                    result = "Uploaded Model";
                    break;
                case ExportTaskType.BOXUPLOADING:
                    result = "Uploaded Box/File";
                    break;
                case ExportTaskType.PACKAGING:
                    result = "Sucessfully Packaged";
                    break;
                case ExportTaskType.VALIDATING:
                    result = "Validating Model";
                    break;
                case ExportTaskType.COMPLETE:
                    result = "Sucessfully Exported";
                    break;
                case ExportTaskType.APPLYING_LEVELS:
                    result = "Applying Levels";
                    break;
                default:
                    result = $"Unknown status: {prev.ToString()}";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The checks run in order: done and not failed gives check, then current and not failed
        /// gives SBtn, then failed gives err, and anything else gives X.
        /// </summary>
        private static ImageSource GetImagePath(ExportTaskType prev, ExportProgress currentStatus)
        {
            bool failed = FormatFailure(prev, currentStatus) != string.Empty;
            // && binds tighter than ||, so a task is done when the whole export is COMPLETED or
            // when it is present in Tasks but not last. With Tasks [PROPERTIES, EXPORT3D] under
            // VALIDATING, PROPERTIES is done and EXPORT3D falls through to the current-task icon.
            bool done = currentStatus.Status == LorvazaExportStatus.COMPLETED || currentStatus.Tasks.Contains(prev) && !(currentStatus.Tasks.LastOrDefault() == prev);
            if (!failed && done)
                return ImageLoader.Load("/Tekla2020;component/ButtonGFX/check.png");

            if (!failed && currentStatus.Tasks != null && currentStatus.Tasks.LastOrDefault() == prev)
                return ImageLoader.Load("/Tekla2020;component/ButtonGFX/SBtn.png");

            return failed ? ImageLoader.Load("/Tekla2020;component/ButtonGFX/err.png") : ImageLoader.Load("/Tekla2020;component/ButtonGFX/X.png");
        }

        private static bool ShowDetail(ExportTaskType taskType, ExportProgress currentStatus)
        {
            // Uses the same condition as the err icon, so the detail panel opens exactly on rows
            // marked as failed.
            return FormatFailure(taskType, currentStatus) != string.Empty;
        }

        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            // Clicks raised by anything other than a Hyperlink are ignored.
            Hyperlink link = sender as Hyperlink;
            if (link == null)
            {
                return;
            }

            // The Tag is read as text for the feedback window, and a Tag that is not a string
            // gives null.
            string link3 = (link.Tag as string);

            ExportWizard.FeedbackWindow openLink = new ExportWizard.FeedbackWindow();
            openLink.Text = link3;
            openLink.ApplyMailVisibility(true);
            // The window opens with the mail option made visible and is shown through the shared
            // HandleValidator instance.
            HandleValidator.GetInstance().ShowWindow(openLink, null, null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            string baseUrl = PluginProvider.GetWebHost();
            // Combines the web host with the export id and the notification id as query
            // parameters, and the notification id is still 0 if no poll has succeeded.
            string s = $"{baseUrl}?modelid={this._exportId}&syncedserverid={this._notificationId}";
            // Passes the address to Process.Start, which opens it through the system's default
            // handler.
            Process.Start(s);
        }
    }

    /// <summary>
    /// Maps a bool binding to Visible or Collapsed, and Invert swaps the two results.
    /// </summary>
    public sealed class BooleanVisibilityConverter : System.Windows.Data.IValueConverter
    {
        private bool _invert;

        public bool Invert
        {
            get
            {
                return _invert;
            }
            set
            {
                if (_invert != value)
                    _invert = value;
            }
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null input gives null rather than a Visibility, so the binding falls back to its
            // own handling.
            if (value == null)
                return null;

            if (Invert)
            {
                // A value that is not a bool throws InvalidCastException on this cast or on the
                // next one.
                value = !((bool)value);
            }

            if ((bool)value)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion works one way only, and values flowing back to the source are dropped.
            return Binding.DoNothing;
        }
    }

}

/*
 * Drives a WPF progress window for an export job. The window's DataContext is a
 * ProcessingViewModel, and every member reads or writes it through GetViewModel. ApplyReport
 * stores the latest JobReport and rebuilds the step list, and static helpers map each step to an
 * icon, a status text and an optional detail. A dispatcher timer started in the constructor does
 * nothing until a report is stored. Once the report is done, the timer requests a preview status
 * on each tick until the status leaves the two in-progress states or the request throws. The log
 * button opens a URL built from the counter id and the log id that this polling records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Tekla.Structures.Datatype;

namespace PririLorExport
{
    /// <summary>
    /// Interaction logic for ProcessingWindow.xaml
    /// </summary>
    public sealed partial class ProcessingWindow : System.Windows.Window
    {
        /// <summary>
        /// Model identifier sent with every preview request; it cannot change after construction.
        /// </summary>
        private readonly string modelGuid;//Guid

        /// <summary>
        /// Ticks run on the window's dispatcher, so the handler can write to the view model
        /// directly.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer statusTimer = new System.Windows.Threading.DispatcherTimer();

        private readonly JobContext jobContext;


        /// <summary>
        /// Used twice: in each preview request and in the log URL built by OnOpenLogClick.
        /// </summary>
        private readonly int counterId;//CalbedexCounterId

        /// <summary>
        /// Only its Name is read, as the second argument of the preview request.
        /// </summary>
        private ExportOptions exportOptions;

        /// <summary>
        /// Stays 0 until a tick receives a preview response, so a log link opened before that
        /// carries 0.
        /// </summary>
        private int logId;//LogID

        /// <summary>
        /// Returns null before SetViewModel runs and throws if DataContext holds another type, so
        /// the constructor attaches the view model before anything else reads it.
        /// </summary>
        public ProcessingViewModel GetViewModel()//Viewmodel which holds the data behind the dialog
        {
            return (ProcessingViewModel)this.DataContext;
        }

        public void SetViewModel(ProcessingViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Write-only. Each assignment copies the items into a new ObservableCollection and
        /// replaces Statuses, so later changes to the passed list never reach the window.
        /// </summary>
        public List<StepItem> List
        {
            set
            {
                GetViewModel().Statuses = new System.Collections.ObjectModel.ObservableCollection<StepItem>(value);
            }
        }

        #region Timer
        /// <summary>
        /// Each tick first records Success and resets Processing to false. Only a done report
        /// without a ready preview triggers a poll, which turns Processing back on for that tick.
        /// </summary>
        private void OnStatusTimerTick(object sender, EventArgs e)
        {
            if (report != null)
            {
                GetViewModel().Success = (report.Result == ResultCode.done);//Not success === cancel
                GetViewModel().Processing = false;

                // PreviewReady acts as the stop flag: once it is set, later ticks skip the
                // request.
                if (report.Result == ResultCode.done && !GetViewModel().PreviewReady)
                {
                    GetViewModel().Processing = true;
                    try
                    {
                        // A fresh request is built on every tick, so each poll stands on its own.
                        PreviewRequest request = new PreviewRequest(modelGuid, exportOptions.Name, 0);
                        JobResponse response = request.GetResponse(counterId);
                        // Overwritten on every poll, so the log link follows the most recent
                        // response.
                        this.logId = response.GetLogId();

                        switch (response.Status)
                        {
                            case ProcessingStatus.ProcessingModels:
                                GetViewModel().ProcessingText = Localizer.GetString(-587971020);
                                break;
                            case ProcessingStatus.ProcessingPreview:
                                GetViewModel().ProcessingText = Localizer.GetString(-587970996);
                                break;
                            case ProcessingStatus.ProcessingFull:
                                GetViewModel().ProcessingText = Localizer.GetString(-587970965);
                                break;
                            case ProcessingStatus.Failed:
                                GetViewModel().ProcessingText = Localizer.GetString(-587970947) + response.ErrorText();
                                break;
                            default:
                                GetViewModel().ProcessingText = string.Empty;
                                break;

                        }

                        // Failed, and any value not listed in the switch, ends polling and lets
                        // the user exit. The two in-progress statuses leave Processing true and
                        // EnableExit unchanged, so the next tick polls again.
                        if (response.Status != ProcessingStatus.ProcessingModels && response.Status != ProcessingStatus.ProcessingPreview)
                        {
                            GetViewModel().Processing = false;
                            GetViewModel().PreviewReady = true;//We still need to show the success/fail screen
                            GetViewModel().EnableExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        GetViewModel().ProcessingText = Localizer.GetString(-587970947) + ex.Message;
                        GetViewModel().Processing = false;
                        GetViewModel().PreviewReady = true;
                        GetViewModel().EnableExit = true;
                    }
                }
                else if (report.Result == ResultCode.notDone)
                {
                    GetViewModel().EnableExit = true;
                }
            }
        }

        #endregion
        /// <summary>
        /// Order matters here. InitializeComponent builds the XAML first, and the view model must
        /// be attached before any GetViewModel call below.
        /// </summary>
        public ProcessingWindow(string guid, int counterId, JobContext context, ExportOptions options)
        {
            this.modelGuid = guid;
            this.counterId = counterId;
            this.jobContext = context;
            this.exportOptions = options;
            InitializeComponent();
            this.SetViewModel(new ProcessingViewModel());
            GetViewModel().CalbedexLogo = ImageLoader.Load(Localizer.GetString(-587957248));

            // Sample steps so the designer shows a filled list; at runtime the list stays empty
            // until ApplyReport runs.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                this.List = new List<StepItem>()
                {
                    new StepItem()
                    {
                        IconPath = ImageLoader.Load(Localizer.GetString(-587970780)),
                        Status = Localizer.GetString(-587970756)
                    },
                    new StepItem()
                    {
                        IconPath = ImageLoader.Load(Localizer.GetString(-587970780)),
                        Status = Localizer.GetString(-587970756),
                        ShowDetail = true
                    },
                    new StepItem()
                    {
                        IconPath = ImageLoader.Load(Localizer.GetString(-587970736)),
                        Status = Localizer.GetString(-587970709)
                    },
                    new StepItem()
                    {
                        IconPath = ImageLoader.Load(Localizer.GetString(-587970736)),
                        Status = Localizer.GetString(-587970643)
                    },
                    new StepItem()
                    {
                        IconPath = ImageLoader.Load(Localizer.GetString(-587970736)),
                        Status = Localizer.GetString(-587970575)
                    }
                };
            }

            GetViewModel().Success = false;

            // Five-second interval. A tick cannot run while this constructor is still executing on
            // the UI thread, so the flags set below are in place before the first tick.
            statusTimer.Interval = new TimeSpan(0, 0, 5);
            statusTimer.Tick += this.OnStatusTimerTick;
            statusTimer.Start();


            GetViewModel().PreviewReady = false;
            GetViewModel().Processing = true;
            GetViewModel().EnableExit = false;
            GetViewModel().ProcessingText = string.Empty;


        }


        /// <summary>
        /// Null until ApplyReport runs; while it is null, every timer tick returns without changes.
        /// </summary>
        private JobReport report;//Response on how far the export has come

        #region Exit happens normally
        /// <summary>
        /// Storing the report is what lets the timer act. The list is rebuilt from scratch on each
        /// call, with one StepItem per entry of Steps, in order.
        /// </summary>
        internal void ApplyReport(JobReport jobReport)
        {
            this.report = jobReport;
            List<StepItem> l = new List<StepItem>();
            foreach (JobStep s in jobReport.Steps)
            {
                l.Add(this.CreateStepItem(s, jobReport));
            }
            List = l;

        }

        /// <summary>
        /// The helpers receive the whole report because the icon and the detail depend on the
        /// overall result and on whether this step is the last one.
        /// </summary>
        private StepItem CreateStepItem(JobStep step, JobReport jobReport)
        {
            return new StepItem()
            {
                IconPath = GetIcon(step, jobReport),
                Status = this.GetStatusText(step, jobReport),
                ShowDetail = HasDetail(step, jobReport),
                Detail = GetDetail(step, jobReport)
            };
        }

        /// <summary>
        /// Only the last step of a report that is not done shows the report's Detail, and a null
        /// Steps disables that. All switch branches return string.Empty. A null Detail is returned
        /// as null, which HasDetail and GetIcon count as detailed because they compare against
        /// string.Empty.
        /// </summary>
        private static string GetDetail(JobStep step, JobReport jobReport)
        {
            bool show = jobReport.Result != ResultCode.done && jobReport.Steps != null && jobReport.Steps.LastOrDefault() == step;
            if (show)
            {
                return jobReport.Detail;
            }


            switch (step)
            {
                case JobStep.PROPERTIES:
                    return string.Empty;
                case JobStep.EXPORTSHEETS:
                    return string.Empty;
                case JobStep.EXPORT3D:
                    return string.Empty;//errors can be in drawings
                case JobStep.VALIDATION_COMPLEXITY:
                    return string.Empty;
                case JobStep.UPLOADING:
                    return string.Empty;
                case JobStep.PACKAGING:
                    return string.Empty;
                case JobStep.BOXUPLOADING:
                case JobStep.APPLYING_LEVELS:
                default:
                    return string.Empty;


            }
        }

        /// <summary>
        /// Each known step maps to its own localized label. An unlisted step gets a localized
        /// prefix followed by the enum name, so new enum values still display.
        /// </summary>
        private string GetStatusText(JobStep step, JobReport jobReport)
        {

            string s;
            switch (step)
            {
                case JobStep.PROPERTIES:
                    s = Localizer.GetString(-587970930);
                    break;
                case JobStep.EXPORTSHEETS:
                    s = Localizer.GetString(-587868373);
                    break;
                case JobStep.EXPORT3D:
                    s = Localizer.GetString(-587958918);
                    break;
                case JobStep.VALIDATION_COMPLEXITY:
                    s = Localizer.GetString(-587970907);
                    break;
                case JobStep.UPLOADING:
                    s = Localizer.GetString(-587970877);
                    break;
                case JobStep.BOXUPLOADING:
                    s = Localizer.GetString(-587970859);
                    break;
                case JobStep.PACKAGING:
                    s = Localizer.GetString(-587970834);
                    break;
                case JobStep.VALIDATING:
                    s = Localizer.GetString(-587971322);
                    break;
                case JobStep.COMPLETE:
                    s = Localizer.GetString(-587971304);
                    break;
                case JobStep.APPLYING_LEVELS:
                    s = Localizer.GetString(-587971287);
                    break;
                default:
                    s = Localizer.GetString(-587971261) + step.ToString();
                    break;
            }

            return s;

        }

        private static System.Windows.Media.ImageSource GetIcon(JobStep step, JobReport jobReport)
        {//If status is done - only use valid. If status is canceled, use Invalid until we reach the step where it fails
            // Example: with Steps [PROPERTIES, EXPORT3D], result notDone and Detail "timeout",
            // PROPERTIES is neither detailed nor last and gets the first icon, while EXPORT3D is
            // detailed and gets the third. With an empty Detail, EXPORT3D reaches the second check
            // and gets the second icon. With result done, every step gets the first icon.
            bool isDetailed = GetDetail(step, jobReport) != string.Empty;

            // && binds tighter than ||, so this reads: done, or (step is in Steps and is not the
            // last one).
            bool validUpdUntil = jobReport.Result == ResultCode.done || jobReport.Steps.Contains(step) && jobReport.Steps.LastOrDefault() != step;

            if (!isDetailed && validUpdUntil)
            {
                return ImageLoader.Load(Localizer.GetString(-587970780));
            }


            if (!isDetailed && jobReport.Steps != null && jobReport.Steps.LastOrDefault() == step)
            {
                return ImageLoader.Load(Localizer.GetString(-587970736));
            }

            if (isDetailed)
            {
                return ImageLoader.Load(Localizer.GetString(-587971240));
            }

            // Fallback icon for a step that matches none of the three checks above.
            return ImageLoader.Load(Localizer.GetString(-587971216));
        }

        /// <summary>
        /// Feeds StepItem.ShowDetail, so the detail line appears exactly where GetIcon picks the
        /// detailed icon.
        /// </summary>
        private static bool HasDetail(JobStep step, JobReport jobReport)
        {
            return GetDetail(step, jobReport) != string.Empty;
        }
        #endregion
        #region UI

        /// <summary>
        /// Opens a support window whose text is the hyperlink's Tag; a non-string Tag gives null
        /// text, and a sender that is not a Hyperlink is ignored.
        /// </summary>
        private void OnSupportLinkClick(object sender, RoutedEventArgs e)
        {
            var link = sender as Hyperlink;
            if (link == null)
                return;

            SupportWindow supportWindow = new SupportWindow();
            supportWindow.Text = link.Tag as string;
            supportWindow.SetMailToVisible(true);
            AppServices.Instance().ShowWindow(supportWindow, null, null);
        }

        private void OnOpenLogClick(object sender, RoutedEventArgs e)
        {
            // Joins the session base URL, two localized fragments, the counter id and the latest
            // log id, then passes the result to Process.Start.
            Process.Start(Session.GetBaseUrl() + Localizer.GetString(-587971190) + counterId.ToString() + Localizer.GetString(-587971175) + logId.ToString());
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion


    }
}

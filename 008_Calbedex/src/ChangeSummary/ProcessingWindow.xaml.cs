/*
 * Shows the progress of a preview job in a window and, once the job completes, polls the export
 * status until the preview is ready. An outside caller passes each job update to ApplyJob, which
 * stores it and rebuilds the view model's stage list, one row per step with a label, an icon and
 * optional detail text. Separately, a five-second DispatcherTimer reads the stored job, copies
 * completion into the Success flag and, after completion, queries an ExportService until the
 * export leaves model or preview processing or the query throws. At that point the preview is
 * marked ready and exit is enabled. The view model is the window's DataContext, so every update
 * goes through GetViewModel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Linq;

namespace ChangeSummary{
    public sealed partial class ProcessingWindow : Window{
        /// <summary>
        /// Passed to the ExportService on each export status query.
        /// </summary>
        private readonly string _charFile;
        /// <summary>
        /// Used both for the export status query and in the View link.
        /// </summary>
        private readonly int _charId;
        private readonly EnvironmentClient _calbedex;
        /// <summary>
        /// Supplies the project code for the export status query.
        /// </summary>
        private DrawingPackage _request;
        /// <summary>
        /// Latest job given to ApplyJob; it stays null until the first call, and while it is null
        /// every timer tick does nothing.
        /// </summary>
        private PreviewJob _status;
        /// <summary>
        /// Error code from the most recent export status result, appended to the View link; it
        /// stays 0 until a query returns.
        /// </summary>
        private int _apiErrorCode;
        private DispatcherTimer _timer = new DispatcherTimer();

        public ProcessingWindow(string charFile, int charId, EnvironmentClient client, DrawingPackage package)
        {
            _charFile = charFile;
            _charId = charId;
            _calbedex = client;
            _request = package;
            InitializeComponent();
            // DataContext has to be set before any GetViewModel call below, because GetViewModel
            // yields null for any other DataContext.
            DataContext = new ProcessingViewModel();
            GetViewModel().CalbedexLogo = ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5CALIOEI.alo");


            // In the designer, sample rows fill the stage list so the layout can be previewed
            // without a job.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                List=new List<StageItem>
                {
                    new StageItem
                    {
                        IconPath = ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5ARAICLIBN.alo"),
                        Status = "Gubbins",
                    },
                    new StageItem
                    {
                        IconPath =ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5ARAICLIBN.alo"),
                        Status = "Gubbins",
                        ShowDetail = true,
                    },
                    new StageItem
                    {
                        IconPath = ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AGVICLIBN.alo"),
                        Status = "More stuff",
                    },
                    new StageItem
                    {
                        IconPath = ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AGVICLIBN.alo"),
                        Status = "Stuffondebiscus",
                    },
                    new StageItem
                    {
                        IconPath = ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AGVICLIBN.alo"),
                        Status = "Boxupload",
                    },
                };
            }


            GetViewModel().Success = false;
            // Polling starts at once, but ticks have no effect until ApplyJob supplies a job.
            _timer.Interval = new TimeSpan(0, 0, 5);
            _timer.Tick += Timer_Tick;
            _timer.Start();

            // Starting state is busy, with no preview, exit disabled and no processing text, until
            // a tick moves past it.
            GetViewModel().PreviewReady = false;
            GetViewModel().Processing = true;
            GetViewModel().EnableExit = false;
            GetViewModel().ProcessingText = string.Empty;
        }

        public ProcessingViewModel GetViewModel()
        {
            return DataContext as ProcessingViewModel;
        }

        public void SetViewModel(ProcessingViewModel viewModel)
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// Write-only: each assignment copies the list into a new ObservableCollection and replaces
        /// Statuses as a whole, instead of editing the existing collection.
        /// </summary>
        public List<StageItem> List
        { set { GetViewModel().Statuses = new System.Collections.ObjectModel.ObservableCollection<StageItem>(value); } }

        /// <summary>
        /// DispatcherTimer ticks run on the window's dispatcher thread, so view model properties
        /// are set directly here.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if(_status != null)
            {
                // Success follows the job state on every tick, and Processing is cleared here and
                // only set again while the export status is being checked.
                GetViewModel().Success = _status.State == JobState.COMPLETE;
                GetViewModel().Processing = false;

                // See if we're ready for preview etc.
                if(_status.State == JobState.COMPLETE && !GetViewModel().PreviewReady)
                {
                    // Once PreviewReady is true this branch is skipped, so the export status is
                    // queried only until a result ends the wait.
                    GetViewModel().Processing = true;
                    try
                    {
                        // A new ExportService is built on every tick from the file and the project
                        // code.
                        var service = new ExportService(_charFile, _request.ProjectCode, 0);
                        var outcome = service.CalbedexExportStatus(_charId);
                        _apiErrorCode = outcome.GetApiErrorCode();

                        // Maps the export state to the processing text; for example, Failed gives
                        // "pogoda " followed by the outcome's details.
                        switch (outcome.Status)
                        {
                            case ProcessingState.ProcessingModels:
                                GetViewModel().ProcessingText = "Updating models";
                                break;
                            case ProcessingState.ProcessingPreview:
                                GetViewModel().ProcessingText = "Updating 3D preview";
                                break;
                            case ProcessingState.ProcessingFull:
                                GetViewModel().ProcessingText = "prototipas";
                                break;
                            case ProcessingState.Failed:
                                GetViewModel().ProcessingText = "pogoda " + outcome.GetDetails();
                                break;
                            default:
                                GetViewModel().ProcessingText = string.Empty;
                                break;
                        }

                        // Only model and preview processing keep polling. ProcessingFull, Failed
                        // or any other state ends the wait, and so does a thrown exception, which
                        // shows its message after "pogoda ". ProcessingPreview leaves PreviewReady
                        // false, so the next tick asks again.
                        if (outcome.Status != ProcessingState.ProcessingModels &&  outcome.Status != ProcessingState.ProcessingPreview)
                        {
                            GetViewModel().Processing = false;
                            GetViewModel().PreviewReady = true;
                            GetViewModel().EnableExit = true;
                        }
                    }
                    catch (Exception ex) { GetViewModel().ProcessingText = "pogoda " + ex.Message; GetViewModel().Processing = false; GetViewModel().PreviewReady = true; GetViewModel().EnableExit = true; }
                }
                else if (_status.State == JobState.FAILED)
                {
                    // A failed job only unlocks exit, and PreviewReady stays false.
                    GetViewModel().EnableExit = true;
                }
            }            
        }

        /// <summary>
        /// Update UI to reflect the latest job status
        /// </summary>
        internal void ApplyJob(PreviewJob status)
        {
            // Read by Timer_Tick on its next tick.
            _status = status;

            List<StageItem> list = new List<StageItem>();
            // One row per step, in the job's own step order.
            foreach (ProcessingStage step in status.Steps)
                list.Add(ToStatusItem(step, status));

            List = list;
        }

        /// <summary>
        /// Translate a <see cref="ProcessingStage"/> step to UI.
        /// </summary>
        private StageItem ToStatusItem(ProcessingStage step, PreviewJob status)
        {
            // Detail and ShowDetail both come from GetStepDetail, so a row shows detail exactly
            // when its Detail is not the empty string.
            return new StageItem
                {
                    IconPath = GetStepImage(step, status),
                    Status = GetStatusText(step, status),
                    ShowDetail = ShowStepDetail(step, status),
                    Detail = GetStepDetail(step, status)
                };
        }

        static private string GetStepDetail(ProcessingStage step, PreviewJob status)
        {
            // Only the last step of a job that is not COMPLETE carries the job's Detail. With
            // steps PROPERTIES and EXPORT3D and Detail "x", EXPORT3D gets "x" and PROPERTIES gets
            // the empty string.
            var showStep = status.State != JobState.COMPLETE &&
                               status.Steps != null &&
                               status.Steps.LastOrDefault() == step;

            if (showStep) return status.Detail;

            // Every branch, default included, returns the empty string.
            switch (step)
            {
                
                case ProcessingStage.PROPERTIES:
                    return string.Empty;
                case ProcessingStage.EXPORTSHEETS:
                    return string.Empty;
                case ProcessingStage.EXPORT3D:
                    return string.Empty;
                case ProcessingStage.VALIDATION_COMPLEXITY:
                    return string.Empty;
                case ProcessingStage.UPLOADING:
                    return string.Empty;
                case ProcessingStage.PACKAGING:
                    return string.Empty;                    
                case ProcessingStage.BOXUPLOADING:
                case ProcessingStage.APPLYING_LEVELS:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        static private string GetStatusText(ProcessingStage step, PreviewJob status)
        {
            // Known steps map to fixed labels, and any other value falls to the default text with
            // the step name appended.
            switch (step)
            {
                
                case ProcessingStage.PROPERTIES:
                    return "Analizuojamos savybės";
                case ProcessingStage.EXPORTSHEETS:
                    return "Paruošiami brėžiniai...";
                case ProcessingStage.EXPORT3D:
                    return "Eksportuojamas 3d modelis...";
                case ProcessingStage.VALIDATION_COMPLEXITY:
                    return "Tikrinamas modeliu sudetingumas...";
                case ProcessingStage.UPLOADING:
                    return "Duomenys siunčiami...";
                case ProcessingStage.BOXUPLOADING:
                    return "BoxUploading...";
                case ProcessingStage.PACKAGING:
                    return "Duomenu paketas...";
                case ProcessingStage.VALIDATING:
                    return "Tikrinama patvirtinimo eiga...";
                case ProcessingStage.COMPLETE:
                    return "Baigta!";
                case ProcessingStage.APPLYING_LEVELS:
                    return "Modeliai suskirstomi į klasterius...";
                default:
                    return "Sistema iš galiu nutraukti šia komandą" + step.ToString();
            }
        }

        static private ImageSource GetStepImage(ProcessingStage step, PreviewJob status)
        {
            // In effect the icon is the cross for a step with detail shown, the tick for a
            // finished step (job COMPLETE, or step listed but not last), the spinner for the last
            // step, and the greyed-out icon for anything else. For example, steps PROPERTIES,
            // EXPORTSHEETS and EXPORT3D on an unfinished job with empty Detail give tick, tick,
            // spinner; with non-empty Detail, EXPORT3D gets the cross instead.
            var show = ShowStepDetail(step, status);
            var pastStep = status.State == JobState.COMPLETE ||
                               (status.Steps.Contains(step) &&
                               !(status.Steps.LastOrDefault() == step));

            if (!show && pastStep)
                return ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5ARAICLIBN.alo"); //Tick
            if (!show && status.Steps != null && status.Steps.LastOrDefault() == step)
                return ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AGVICLIBN.alo"); //Spinner
            if (show)
                return ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AAJNICLIBN.alo"); //Cross
            else
                return ImageLoader.LoadFromApplicationResource("USK5LU.ic.GA5AGVICLIBN.alo"); //Greyed out tick
        }

        /// <summary>
        /// True only for the last step of a job that is not COMPLETE, and then whenever the job's
        /// Detail is anything other than the empty string, null included.
        /// </summary>
        static private bool ShowStepDetail(ProcessingStage step, PreviewJob status) { return GetStepDetail(step, status) != string.Empty; }
                
        private void OnExit(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void View_Click(object sender, RoutedEventArgs e)
        {
            // Opens, through the shell's default handler, a link built from ModelUploader's base
            // URL, the character id and the last API error code.
            Process.Start(ModelUploader.GetBaseUrl() + 
                "IHR.SKPS9C.1DPHLGOU-PH.G.GNVGCSIVBTTVALT" + 
                _charId + "iisanaIDHSNG9ENGELIF.IRN.ANEH.NK6NV-.S5B" + _apiErrorCode);
        }

        private void Feedback_Click(object sender, RoutedEventArgs e)
        {
            // Only a Hyperlink sender is handled. Its Tag becomes the feedback text if it is a
            // string; otherwise the text is null.
            var link = sender as Hyperlink;
            if (link == null) return;

            var feedback = new FeedbackWindow();
            feedback.Text = link.Tag as string;
            feedback.SetMailToVisible(true);
            // Shown through the shared UiHost instance rather than directly.
            UiHost.GetInstance().ShowWindow(feedback, null, null);
        }
    }
}

/*
 * Drives a WPF progress window for a building export: a caller pushes BuildProgress snapshots
 * through ApplyProgress, which rebuilds the milestone list shown through the PreviewViewModel
 * bound as DataContext. A five-second DispatcherTimer calls RefreshStatus, which does nothing
 * until the first snapshot arrives. Once the job reports Success, each tick asks ExportService for
 * the building status until it leaves the model or preview processing states, then unlocks exit
 * and the open button. The fetched rights ID is kept so OpenClick can build the project URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace BuildPreview
{
    /// <summary>
    /// Interaction logic for PreviewWindow.xaml
    /// </summary>
    public sealed partial class PreviewWindow : Window
    {
        /// <summary>
        /// Fires RefreshStatus every five seconds once started in the constructor; it is not
        /// stopped anywhere in this class.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        private readonly string projectId;
        private readonly int buildingId;
        private readonly ApiSession credentials;
        private readonly BuildingInfo user;
        /// <summary>
        /// Latest snapshot from ApplyProgress; stays null until the first call, which keeps
        /// RefreshStatus idle.
        /// </summary>
        private BuildProgress processInfo;
        /// <summary>
        /// Filled from the polled building status and sent as the rights parameter by OpenClick; it
        /// stays 0 until a poll succeeds.
        /// </summary>
        private int siteRigtId;

        public PreviewWindow(string projectId, int buildingId, ApiSession credentials, BuildingInfo user)
        {
            this.projectId = projectId;
            this.buildingId = buildingId;
            this.credentials = credentials;
            this.user = user;

            InitializeComponent();

            // The view model must be set before any GetViewModel call, because GetViewModel casts
            // DataContext directly.
            SetViewModel(new PreviewViewModel());

            GetViewModel().CalbedexLogo = ImageLoader.LoadBitmap("DalUniteLogo2.png");

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                // Sample rows so the designer shows a populated list; at run time the list comes
                // only from ApplyProgress.
                this.List = new List<StatusItem> {
                    new StatusItem { IconPath = ImageLoader.LoadBitmap("Successfull.scale-100.png"), Status = "Properties" },
                    new StatusItem { IconPath = ImageLoader.LoadBitmap("Successfull.scale-100.png"), Status = "Properties", ShowDetail = true },
                    new StatusItem { IconPath = ImageLoader.LoadBitmap("InProgress_Indicator.scale-100.png"), Status = "Spreadsheets" },
                    new StatusItem { IconPath = ImageLoader.LoadBitmap("InProgress_Indicator.scale-100.png"), Status = "Exporting 3D" },
                    new StatusItem { IconPath = ImageLoader.LoadBitmap("InProgress_Indicator.scale-100.png"), Status = "Uploading" },
                };
            }

            GetViewModel().Success = false;

            // Start state: processing shown, exit disabled, and no preview, so the user waits
            // until RefreshStatus or a failed job unlocks exit.
            this.timer.Interval = new TimeSpan(0, 0, 5);
            this.timer.Tick += this.RefreshStatus;
            this.timer.Start();

            GetViewModel().PreviewReady = false;
            GetViewModel().Processing = true;
            GetViewModel().EnableExit = false;
            GetViewModel().ProcessingText = string.Empty;
        }

        public PreviewViewModel GetViewModel()
        {
            return (PreviewViewModel)this.DataContext;
        }

        public void SetViewModel(PreviewViewModel value)
        {
            this.DataContext = value;
        }

        /// <summary>
        /// Write-only; each assignment replaces the whole ObservableCollection instead of updating
        /// rows, so the bound list is rebuilt on every snapshot.
        /// </summary>
        public List<StatusItem> List
        {
            set
            {
                GetViewModel().Statuses = new System.Collections.ObjectModel.ObservableCollection<StatusItem>(value);
            }
        }

        /// <summary>
        /// Each tick mirrors the job result into the view model and, after success, polls the
        /// building status. Because polling is gated on !PreviewReady, it stops once PreviewReady
        /// becomes true, either through a terminal status or an exception.
        /// </summary>
        private void RefreshStatus(object sender, EventArgs e)
        {
            if (this.processInfo != null)
            {
                GetViewModel().Success = this.processInfo.Result == JobState.Success;
                GetViewModel().Processing = false;

                if (this.processInfo.Result == JobState.Success && !GetViewModel().PreviewReady)
                {
                    // Processing is set back to true for the duration of the status request, after
                    // being cleared above.
                    GetViewModel().Processing = true;
                    try
                    {
                        var aj = new ExportService(this.projectId, this.user.ApplicationToken);
                        BuildingStatus dn = aj.GetBuildingStatus(this.buildingId);
                        this.siteRigtId = dn.SiteRightsID;
                        switch (dn.Status)
                        {
                            case BuildingStatusEnum.ProcessingModels:
                                GetViewModel().ProcessingText = Strings.BuildingModelExport;
                                break;
                            case BuildingStatusEnum.ProcessingPreview:
                                GetViewModel().ProcessingText = Strings.BuildingPreviewProcessing;
                                break;
                            case BuildingStatusEnum.ProcessingFull:
                                GetViewModel().ProcessingText = Strings.BuildingProcessing;
                                break;
                            case BuildingStatusEnum.Failed:
                                GetViewModel().ProcessingText = Strings.BuildingFailed + dn.StatusDetail;
                                break;
                            default:
                                GetViewModel().ProcessingText = string.Empty;
                                break;
                        }

                        // Only ProcessingModels and ProcessingPreview keep polling;
                        // ProcessingFull, Failed and any other status count as finished for this
                        // window.
                        if (dn.Status != BuildingStatusEnum.ProcessingModels && dn.Status != BuildingStatusEnum.ProcessingPreview)
                        {
                            GetViewModel().Processing = false;
                            GetViewModel().PreviewReady = true;
                            GetViewModel().EnableExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error from the service also ends polling, with the exception message
                        // appended to the failure text.
                        GetViewModel().ProcessingText = Strings.BuildingFailed + ex.Message;
                        GetViewModel().Processing = false;
                        GetViewModel().PreviewReady = true;
                        GetViewModel().EnableExit = true;
                    }
                }
                else if (this.processInfo.Result == JobState.Failed)
                {
                    GetViewModel().EnableExit = true;
                }
            }
        }
        /// <summary>
        /// Stores the snapshot for the timer and builds one row per milestone in list order.
        /// </summary>
        internal void ApplyProgress(BuildProgress processInfo)
        {
            this.processInfo = processInfo;
            List<StatusItem> list = new List<StatusItem>();
            foreach (var item in processInfo.Milestones)
            {
                list.Add(CreateLineFor(item, processInfo));
            }
            List = list;
        }
        private StatusItem CreateLineFor(ExportStep processMilestone, BuildProgress processInfo)
        {
            return new StatusItem
            {
                IconPath = GetIconFor(processMilestone, processInfo),
                Status = GetStatusFor(processMilestone, processInfo),
                ShowDetail = GetShowDetailFor(processMilestone, processInfo),
                Detail = GetDetailFor(processMilestone, processInfo)
            };
        }
        private static string GetDetailFor(ExportStep processMilestone, BuildProgress processInfo)
        {
            // Applies to the last milestone whenever the result is not Success, so a job still
            // running also shows processInfo.Detail on its current step. Every other case returns
            // empty, so a non-empty detail is what marks a row as failed in GetIconFor and
            // GetShowDetailFor.
            bool isProcessFailed = processInfo.Result != JobState.Success && processInfo.Milestones != null && processInfo.Milestones.LastOrDefault<ExportStep>() == processMilestone;
            if (isProcessFailed)
            {
                return processInfo.Detail;
            }

            switch (processMilestone)
            {
                case ExportStep.PROPERTIES: return string.Empty;
                case ExportStep.EXPORTSHEETS: return string.Empty;
                case ExportStep.EXPORT3D: return string.Empty;
                case ExportStep.VALIDATION_COMPLEXITY: return string.Empty;
                case ExportStep.UPLOADING: return string.Empty;
                case ExportStep.PACKAGING: return string.Empty;
                case ExportStep.BOXUPLOADING:
                case ExportStep.APPLYING_LEVELS: return string.Empty;
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Maps each step to its localized label; any value not listed falls back to a text built
        /// from the enum name.
        /// </summary>
        private string GetStatusFor(ExportStep processMilestone, BuildProgress processInfo)
        {
            string r;
            switch (processMilestone)
            {
                case ExportStep.PROPERTIES:
                    r = Strings.Tekla_importProp;
                    break;
                case ExportStep.EXPORTSHEETS:
                    r = Strings.Tekla_importSpread;
                    break;
                case ExportStep.EXPORT3D:
                    r = Strings.Tekla_exportEx3D;
                    break;
                case ExportStep.VALIDATION_COMPLEXITY:
                    r = Strings.Tekla_ValidComp;
                    break;
                case ExportStep.UPLOADING:
                    r = Strings.Tekla_uploadingEx;
                    break;
                case ExportStep.BOXUPLOADING:
                    r = Strings.Tekla_uploadingPac;
                    break;
                case ExportStep.PACKAGING:
                    r = Strings.Tekla_PractEx;
                    break;
                case ExportStep.VALIDATING:
                    r = Strings.Revit_Validating;
                    break;
                case ExportStep.COMPLETE:
                    r = Strings.Revit_Complete;
                    break;
                case ExportStep.APPLYING_LEVELS:
                    r = Strings.Revit_ApplyingLevels;
                    break;
                default:
                    r = "Processing mile stone " + processMilestone.ToString();
                    break;
            }
            return r;
        }
        /// <summary>
        /// Worked cases: with Result Success every row gets the success icon, since detail is then
        /// empty. Otherwise, with milestones [PROPERTIES, EXPORT3D] and empty detail, PROPERTIES is
        /// complete and EXPORT3D, as the last entry, is in progress. If Detail is non-empty,
        /// EXPORT3D gets the error icon.
        /// </summary>
        private static ImageSource GetIconFor(ExportStep processMilestone, BuildProgress processInfo)
        {
            bool isFailed = GetDetailFor(processMilestone, processInfo) != string.Empty;
            // A milestone equal to the last entry counts as current, not complete, even where it
            // also appears earlier in the list.
            bool isCompleteOrCurrent =
                processInfo.Result == JobState.Success ||
                processInfo.Milestones.Contains(processMilestone) && (processInfo.Milestones.LastOrDefault<ExportStep>() != processMilestone);
            if (!isFailed && isCompleteOrCurrent)
            {
                return ImageLoader.LoadBitmap("Successfull.scale-100.png");
            }
            if (!isFailed && processInfo.Milestones != null && processInfo.Milestones.LastOrDefault<ExportStep>() == processMilestone)
            {
                return ImageLoader.LoadBitmap("InProgress_Indicator.scale-100.png");
            }
            // The not-started icon is reached only by a milestone that is neither complete nor the
            // last entry.
            return isFailed ? ImageLoader.LoadBitmap("Error.scale-100.png") : ImageLoader.LoadBitmap("Not_Started.png");
        }
        /// <summary>
        /// Detail is shown exactly when GetDetailFor returns text, which only happens on the last
        /// milestone of a job that has not succeeded.
        /// </summary>
        private static bool GetShowDetailFor(ExportStep processMilestone, BuildProgress processInfo)
        {
            ExportStep processMilestone2 = processMilestone;
            return GetDetailFor(processMilestone2, processInfo) != string.Empty;
        }

        /// <summary>
        /// The hyperlink's Tag carries the text shown in the dialog, which also offers a link that
        /// copies it to the clipboard.
        /// </summary>
        private void OnLinkClicked(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            if (hyperlink == null)
            {
                return;
            }
            InfoDialog supportMessage = new InfoDialog();
            supportMessage.Text = hyperlink.Tag as string;
            supportMessage.SetShowLinkToClipBoard(true);

            DialogService.GetInstance().ShowDialog(supportMessage, null, null);
        }
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Builds the address as the project URL followed by "?buildingID=" with buildingId and
        /// "&amp;rights=" with siteRigtId. For example, building 42 with rights 7 gives
        /// "...?buildingID=42&amp;rights=7", which is then handed to Process.Start.
        /// </summary>
        private void OpenClick(object sender, RoutedEventArgs e)
        {
            int siteRigtID = this.buildingId;
            string projectCalbedex = AppPaths.GetProjectUrl();
            string[] strArray = new string[] { projectCalbedex, "?buildingID=", siteRigtID.ToString(), "&rights=", this.siteRigtId.ToString() };
            Process.Start(string.Concat(strArray));
        }
    }
}

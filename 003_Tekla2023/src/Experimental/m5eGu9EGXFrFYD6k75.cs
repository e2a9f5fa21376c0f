/*
 * Tracks a multi-step export in a window and, once it succeeds locally, polls a remote export
 * status until a preview can be opened. OpenProcessDialog stores the progress object and builds
 * one status row per entry in its infoOp list, choosing an icon, a label and a failure detail for
 * each step. A DispatcherTimer started in the constructor calls RefreshLog every five seconds.
 * Once progress reports Success, RefreshLog queries bbk for the server-side state and updates the
 * processing text. It unlocks preview and exit as soon as the server is past model and preview
 * processing or the query throws. All displayed state lives in the ava DataContext, and
 * OpenPreview_Click builds its address from exportId and the model id stored in color.
 */
#pragma warning disable CS0105
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;

namespace a
{
    /// <summary>
    /// Interaction logic for dje_q7KZ7VADJZCDDJCK7V6LXQJ34G3AXR54K2NZH6VB2YV2YR5KR5P8ZWJYKLXGQG6AWWK5JPNUJDHFT8LRJGS3H5XQVFVPVZVFJEDQH3FA_ejd.xaml
    /// </summary>
    public sealed partial class dje_q7KZ7VADJZCDDJCK7V6LXQJ34G3AXR54K2NZH6VB2YV2YR5KR5P8ZWJYKLXGQG6AWWK5JPNUJDHFT8LRJGS3H5XQVFVPVZVFJEDQH3FA_ejd : Window
    {
        /// <summary>
        /// DispatcherTimer ticks on the window's dispatcher thread, so RefreshLog can write
        /// view-model properties directly.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer refreshTimer = new System.Windows.Threading.DispatcherTimer();
        private readonly string uploadUrl;
        private readonly int exportId;
        private readonly bgu logger;
        private readonly dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd projectSelectForm;
        /// <summary>
        /// This stays null until OpenProcessDialog runs, and until then every timer tick does
        /// nothing.
        /// </summary>
        private pt progress;
        /// <summary>
        /// Holds the model id from the last successful status query, and OpenPreview_Click appends
        /// it to the preview address. It stays 0 if no query has succeeded.
        /// </summary>
        private int color;

        public dje_q7KZ7VADJZCDDJCK7V6LXQJ34G3AXR54K2NZH6VB2YV2YR5KR5P8ZWJYKLXGQG6AWWK5JPNUJDHFT8LRJGS3H5XQVFVPVZVFJEDQH3FA_ejd(string uploadUrl, int exportId, bgu dopAIModelsFlow, dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd projectSelectForm)
        {
            this.uploadUrl = uploadUrl;
            this.exportId = exportId;
            logger = dopAIModelsFlow;
            this.projectSelectForm = projectSelectForm;
            InitializeComponent();
            // Every later ((ava)DataContext) cast in this class depends on this assignment,
            // including the logo line right after it.
            DataContext = new ava();
            // Load the logo image from resources every time prior to displaying window
            ((ava)this.DataContext).CalbedexLogo = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/CalbedexLogo.png");

            // The sample rows appear only in the designer, so at runtime Statuses stays empty
            // until OpenProcessDialog supplies rows.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                List =
                [
                    new()
                        {
                            IconPath = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Green-Tick-Mark.png"),
                            Status = "Export Complete.",
                        },
                   new()
                        {
                            IconPath = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Green-Tick-Mark.png"),
                            Status = "Export Complete.",
                            ShowDetail = true
                        },
                   new()
                        {
                            IconPath = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Blue-Arrow-Right.png"),
                            Status = "Modeling..."
                        },
                   new()
                        {
                            IconPath = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Blue-Arrow-Right.png"),
                            Status = "Validation..."
                        },
                   new()
                        {
                            IconPath = afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Blue-Arrow-Right.png"),
                            Status = "Packaging..."
                        },
                ];
            }

            // Set initial state
            ((ava)this.DataContext).Success = false;
            // The first tick fires five seconds after construction, not immediately.
            refreshTimer.Interval = new TimeSpan(0, 0, 5);
            refreshTimer.Tick += RefreshLog;
            refreshTimer.Start();
            ((ava)this.DataContext).PreviewReady = false;
            ((ava)this.DataContext).Processing = true;
            ((ava)this.DataContext).EnableExit = false;
            ((ava)this.DataContext).ProcessingText = string.Empty;
        }

        public ava GetVM()
        {
            return (ava)DataContext;
        }

        public void SetVM(ava newVM)
        {
            DataContext = newVM;
        }

        /// <summary>
        /// There is only a setter. Each assignment replaces Statuses with a new
        /// ObservableCollection copied from the list, so earlier references to the old collection
        /// no longer reflect what is shown.
        /// </summary>
        public List<bco> List
        {
            set
            {
                var avaInstance = ((ava)this.DataContext);
                avaInstance.Statuses = new System.Collections.ObjectModel.ObservableCollection<bco>(value);
            }
        }

        private void RefreshLog(object sender, EventArgs e)
        {
            // Processing is cleared on every tick once progress exists. The Success branch below
            // then sets it back to true while it queries the server.
            if (this.progress is not null)
            {
                ((ava)this.DataContext).Success = this.progress.status == adp.Success;
                ((ava)this.DataContext).Processing = false;
                // Because of the PreviewReady guard, server polling stops for good once any
                // outcome sets PreviewReady to true. When the status is not Success, only
                // NoConnection has an effect: it enables exit and leaves preview locked.
                if (this.progress.status == adp.Success && !((ava)this.DataContext).PreviewReady)
                {
                    try
                    {
                        // Preview and metadata export complete
                        ((ava)this.DataContext).Processing = true;

                        // Process models
                        var previewfromCalbedex = new bbk(uploadUrl, projectSelectForm.revision, 0);
                        // Any exception from building bbk or from this query is caught further
                        // down. That path shows ex.Message, unlocks preview and exit, and so also
                        // ends polling.
                        var exportStatus = previewfromCalbedex.GetOpenAIModelsExportStatus(exportId);
                        // The id is stored whatever the state, so a later OpenPreview_Click uses
                        // the most recently reported model.
                        color = exportStatus.GetModelId();
                        // Only ProcessingModels and ProcessingPreview keep polling on the next
                        // tick. Every other state, including ProcessingFull, Failed and any
                        // unlisted value, sets PreviewReady, Processing false and EnableExit after
                        // this switch.
                        switch (exportStatus.Status)
                        {
                            case dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.ProcessingModels:
                                ((ava)this.DataContext).ProcessingText = "Processing model elements...";
                                break;
                            case dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.ProcessingPreview:
                                ((ava)this.DataContext).ProcessingText = "Generating 3D preview...";
                                break;
                            case dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.ProcessingFull:
                                ((ava)this.DataContext).ProcessingText = "Full 3D model infomation upload...";
                                break;
                            // A Failed state still unlocks the preview button, the same as a
                            // completed one.
                            case dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.Failed:
                                ((ava)this.DataContext).ProcessingText = "Failed with following message: " + exportStatus.GetMessage();
                                break;
                            default:
                                ((ava)this.DataContext).ProcessingText = string.Empty;
                                break;
                        }

                        // Allow preview
                        if (exportStatus.Status != dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.ProcessingModels && exportStatus.Status != dje_qYC6GGHP7AU2V3PN3PPXDY3BZDZVYQV5ZXGR7YGEPK42CDHMPF5YY7WP87W9JCTYN3DXR954YYT9CD_ejd.ProcessingPreview)
                        {
                            ((ava)this.DataContext).Processing = false;
                            ((ava)this.DataContext).PreviewReady = true;
                            ((ava)this.DataContext).EnableExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        ((ava)this.DataContext).Processing = false;
                        ((ava)this.DataContext).PreviewReady = true;
                        ((ava)this.DataContext).EnableExit = true;
                        ((ava)this.DataContext).ProcessingText = "Failed with following message: " + ex.Message;
                    }
                }
                else if (this.progress.status == adp.NoConnection)
                {
                    ((ava)this.DataContext).EnableExit = true;
                }
            }
        }

        /// <summary>
        /// The progress reference is kept, and later ticks read its status. Rows follow the order
        /// of infoOp, and calling this again rebuilds every row from the current state. A null
        /// infoOp makes the foreach throw.
        /// </summary>
        internal void OpenProcessDialog(pt progress)
        {
            this.progress = progress;

            var statusList = new List<bco>();
            foreach (var infoType in progress.infoOp)
            {
                statusList.Add(ProgressFromInfoType(infoType, progress));
            }

            List = statusList;
        }

        /// <summary>
        /// Each row combines four separate checks on the same step and progress, and the failure
        /// test in GetStatusDetail drives both the icon and ShowDetail.
        /// </summary>
        private bco ProgressFromInfoType(os infoType, pt progress)
        {
            return new bco
            {
                // Set the status icon
                IconPath = GetStatusIcon(infoType, progress),
                Status = GetStatusString(infoType, progress),
                ShowDetail = IsCurrentInfoType(infoType, progress),
                Detail = GetStatusDetail(infoType, progress),
            };
        }

        private static string GetStatusDetail(os x, pt progress)
        {
            // A step counts as failed only when the overall status is not Success and it is the
            // last entry in infoOp. For example, with infoOp [PROPERTIES, EXPORT3D] and a failed
            // status, only EXPORT3D returns progress.message.
            var isFailed = (progress.status != adp.Success && progress.infoOp != null) && progress.infoOp.LastOrDefault() == x;
            if (isFailed)
            {
                return progress.message;
            }

            // Every case yields an empty string, so a row shows detail text only for the failed
            // step. Callers treat a null message as failed, because null differs from
            // string.Empty, while an empty message makes the failed step look healthy.
            switch (x)
            {
                case os.PROPERTIES:
                    return string.Empty;
                case os.EXPORTSHEETS:
                    return string.Empty;
                case os.EXPORT3D:
                    return string.Empty;
                case os.VALIDATION_COMPLEXITY:
                    return string.Empty;
                case os.UPLOADING:
                    return string.Empty;
                case os.PACKAGING:
                    return string.Empty;
                case os.BOXUPLOADING:
                case os.APPLYING_LEVELS:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// An unlisted enum value falls through to "Operation " plus its name, for example
        /// "Operation FOO".
        /// </summary>
        private string GetStatusString(os x, pt progress)
        {
            var result = "";
                switch (x)
            {
                case os.PROPERTIES:

                    result = "Exporting model properties ...";
                    break;
                case os.EXPORTSHEETS:

                    result = "Exporting drawing sheets ...";
                    break;
                case os.EXPORT3D:

                    result = "Exporting 3D model ...";
                    break;
                case os.VALIDATION_COMPLEXITY:
                    result = "Validating model complexity ...";
                    break;
                case os.UPLOADING:
                    result = "Uploading data to Calbedex ...";
                    break;
                case os.BOXUPLOADING:
                    result = "Uploading data to openBIM OneClick ...";
                    break;
                case os.PACKAGING:
                    result = "Packaging data files ...";
                    break;
                case os.VALIDATING:
                    result = "Validating packaged files ...";
                    break;
                case os.COMPLETE:
                    result = "Completing upload ...";
                    break;
                case os.APPLYING_LEVELS:
                    result = "Applying level assignment ...";
                    break;
                default:
                    result = "Operation " + x.ToString();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Take infoOp [PROPERTIES, EXPORT3D], a non-Success status and message "err". PROPERTIES
        /// is present but not last, so it gets the green tick. EXPORT3D is failed, so it gets the
        /// red cross. A step absent from infoOp gets the grey arrow. On Success every non-failed
        /// step gets the tick. Since any non-Success status marks the last step failed, the blue
        /// arrow is reached only when that failure message is empty.
        /// </summary>
        private static ImageSource GetStatusIcon(os x, pt progress)
        {
            var isFailed = GetStatusDetail(x, progress) != string.Empty;
            var hasOccured = (progress.status == adp.Success || (progress.infoOp.Contains(x) && progress.infoOp.LastOrDefault() != x));

            if (!isFailed && hasOccured)
            {
                // Completed step
                return afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Green-Tick-Mark.png");
            }
            else if (!isFailed && progress.infoOp != default && progress.infoOp.LastOrDefault() == x)
            {
                // Ongoing step
                return afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Blue-Arrow-Right.png");
            }
            else if (isFailed)
            {
                // Failed step
                return afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Red-Cross-Mark.png");
            }

            // Upcoming step
            return afg.isd("pack://application:,,,/Calbedex.IFC.OneClick;component/Resources/Images/Grey-Arrow-Right.png");
        }

        /// <summary>
        /// ShowDetail is therefore true only on the row whose detail carries the failure message.
        /// </summary>
        private static bool IsCurrentInfoType(os x, pt progress)
        {
            var isFailed = GetStatusDetail(x, progress) != string.Empty;
            return isFailed;
        }

        /// <summary>
        /// Clicking a link opens the error window with the link's Tag as its text and the mail link
        /// shown. Senders that are not a Hyperlink are ignored, and a Tag that is not a string
        /// leaves Text null.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RoutedEventArgs e)
        {
            if (sender is not System.Windows.Documents.Hyperlink link)
            {
                return;
            }

            dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd window = new dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd();
            window.Text = link.Tag as string;
            window.SetPopoverTryLinkVisibility(true);
            axk.mgl().mgu(window, default(int?), default(int?));
        }

        private void OpenPreview_Click(object sender, RoutedEventArgs e)
        {
            // With exportId 42 and color 7, the opened address is the base from lx.emd() followed
            // by "/42/7".
            Process.Start(lx.emd() + "/" + exportId.ToString() + "/" + color.ToString());
        }

        /// <summary>
        /// Closing stays possible regardless of EnableExit. Only the window's own bindings decide
        /// whether this button is clickable.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

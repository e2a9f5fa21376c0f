/*
 * Shows an upload session's progress as a list of per-step status entries, then polls for
 * processing of the uploaded result. Each session snapshot passed to UpdateSession is stored in
 * _session, and the list is rebuilt from it through GetIcon, GetStatusText and GetDetail. A
 * five-second DispatcherTimer drives Timer_Tick. Once the stored session is COMPLETE, each tick
 * queries a PreviewImporter until the status leaves ProcessingModels and ProcessingPreview, and it
 * keeps the process id for the preview link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using System.Collections.ObjectModel;
using System.Net.Mail;
using System.Windows.Threading;

namespace Norsarel.Extension
{
    /// <summary>
    /// Interaction logic for ProcessingSurface.xaml
    /// </summary>
    public sealed partial class ProcessingSurface : Window
    {
        private readonly string _sessionPath;
        private readonly int _configurationId;
        private readonly ProjectItem _item;
        private readonly ProjectConnection _connection;
        /// <summary>
        /// A DispatcherTimer ticks on the thread that created it, so Timer_Tick can set view-model
        /// properties directly.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Null until the first UpdateSession call; until then every tick does nothing.
        /// </summary>
        private UploadSession? _session;
        /// <summary>
        /// Stays 0 until a status query succeeds, and goes into the preview URL as is.
        /// </summary>
        private int _processId;

        public ProcessingSurface(string sessionPath, int configurationId, ProjectItem itemFromId, ProjectConnection connection)
        {
            _sessionPath = sessionPath;
            _configurationId = configurationId;
            _item = itemFromId;
            _connection = connection;

            InitializeComponent();
            // GetViewModel only casts DataContext, so this must run before any GetViewModel call
            // below.
            SetViewModel(new ProcessingViewModel());

            GetViewModel().CalbedexLogo = ImageLoader.Load(ResourceText.Get(2006447809));

            if (DesignerProperties.GetIsInDesignMode(this))
            {

                List = new List<StatusEntry>
                {
                    new(){IconPath = ImageLoader.Load(ResourceText.Get(2006437285)), Status = ResourceText.Get(2006437277)},
                    new(){IconPath = ImageLoader.Load(ResourceText.Get(2006437285)), Status = ResourceText.Get(2006437277), ShowDetail = true},
                    new(){IconPath = ImageLoader.Load(ResourceText.Get(2006437233)), Status = ResourceText.Get(2006437220)},
                    new(){IconPath = ImageLoader.Load(ResourceText.Get(2006437233)), Status = ResourceText.Get(2006437162)},
                    new(){IconPath = ImageLoader.Load(ResourceText.Get(2006437233)), Status = ResourceText.Get(2006437102)},
                };
            }

            GetViewModel().Success = false;
            _timer.Interval = new TimeSpan(0, 0, 5);
            _timer.Tick += Timer_Tick;
            _timer.Start();
            // Processing is shown, the preview is not ready and exit is disabled until Timer_Tick
            // sees a finished status or a failed session.
            GetViewModel().PreviewReady = false;
            GetViewModel().Processing = true;
            GetViewModel().EnableExit = false;
            GetViewModel().ProcessingText = string.Empty;
        }

        public ProcessingViewModel GetViewModel() => (ProcessingViewModel)DataContext;
        public void SetViewModel(ProcessingViewModel value) => DataContext = value;
        /// <summary>
        /// Write-only: each assignment replaces Statuses with a new ObservableCollection instead of
        /// editing the existing items.
        /// </summary>
        public List<StatusEntry> List
        {
            set => GetViewModel().Statuses = new ObservableCollection<StatusEntry>(value);
        }

        /// <summary>
        /// Success mirrors whether the session is COMPLETE. Processing is cleared, then set again
        /// below while a status is still being polled. Once PreviewReady is true, later ticks only
        /// rewrite Success and Processing.
        /// </summary>
        private void Timer_Tick(object? sender, EventArgs e)
        {
            // success on complete
            if (_session is not null)
            {
                GetViewModel().Success = _session.State == SessionState.COMPLETE;
                GetViewModel().Processing = false;

                if (_session.State == SessionState.COMPLETE && !GetViewModel().PreviewReady)
                {
                    GetViewModel().Processing = true;

                    try
                    {
                        // A new importer is built on each tick and asked for the status of
                        // _configurationId.
                        var importer = new PreviewImporter(_sessionPath, _connection.Client, 0);
                        var result = importer.GetStatus(_configurationId);

                        // Stored whatever the status is, so the preview link uses the id from the
                        // latest successful query.
                        _processId = result.GetProcessId();

                        // show previews if no need to wait for models
                        switch (result.Status)
                        {
                            case EpProcessStatus.ProcessingModels:
                                GetViewModel().ProcessingText = ResourceText.Get(2006437013);
                                break;

                            case EpProcessStatus.ProcessingPreview:
                                GetViewModel().ProcessingText = ResourceText.Get(2006437005);
                                break;

                            case EpProcessStatus.ProcessingFull:
                                GetViewModel().ProcessingText = ResourceText.Get(2006436964);
                                break;

                            case EpProcessStatus.Failed:
                                GetViewModel().ProcessingText = ResourceText.Get(2006436954) + result.GetErrorMessage();
                                break;

                            case EpProcessStatus.AwaitingAcceptance:
                            default:
                                GetViewModel().ProcessingText = string.Empty;
                                break;
                        }



                        // Only ProcessingModels and ProcessingPreview keep polling. Any other
                        // status, for example ProcessingFull or Failed, sets PreviewReady, which
                        // skips this branch on later ticks, and enables exit.
                        if (result.Status != EpProcessStatus.ProcessingModels && result.Status != EpProcessStatus.ProcessingPreview)
                        {
                            GetViewModel().Processing = false;
                            GetViewModel().PreviewReady = true;
                            GetViewModel().EnableExit = true;
                        }
                    }
                    catch (Exception ex)
                    {

                        // Any exception from the importer ends polling the same way, showing its
                        // message after the prefix used for a Failed status.
                        GetViewModel().ProcessingText = ResourceText.Get(2006436954) + ex.Message;
                        GetViewModel().Processing = false;
                        GetViewModel().PreviewReady = true;
                        GetViewModel().EnableExit = true;
                    }


                }
                else if (_session.State == SessionState.FAILED)
                {
                    // A failed session only enables exit; Success was already set to false above.
                    GetViewModel().EnableExit = true;
                }
            }
        }

        /// <summary>
        /// updated.Steps must not be null, because it is enumerated. Entries follow the order of
        /// Steps, and the whole list is rebuilt on each call.
        /// </summary>
        internal void UpdateSession(UploadSession updated)
        {
            _session = updated;

            // steps
            var newList = new List<StatusEntry>();
            foreach (var step in updated.Steps)
            {
                var entry = CreateEntry(step, updated);
                newList.Add(entry);
            }
            List = newList;
        }

        /// <summary>
        /// GetDetail runs three times per entry: directly, via HasDetail and via GetIcon.
        /// ShowDetail is therefore true exactly when Detail differs from string.Empty.
        /// </summary>
        private StatusEntry CreateEntry(UploadStep step, UploadSession session)
        {
            var newEntry = new StatusEntry
            {
                IconPath = GetIcon(step, session),
                Status = GetStatusText(step, session),
                ShowDetail = HasDetail(step, session),
                Detail = GetDetail(step, session),
            };

            return newEntry;
        }

        /// <summary>
        /// Only the last step of a session that is not COMPLETE carries detail, namely
        /// session.Message; every switch arm returns string.Empty. A null Message also differs from
        /// string.Empty, so HasDetail treats it as detail.
        /// </summary>
        private static string GetDetail(UploadStep step, UploadSession session)
        {
            var showMailto = session.State != SessionState.COMPLETE && session.Steps is not null && session.Steps.LastOrDefault() == step;
            if (showMailto)
            {
                return session.Message;
            }

            switch (step)
            {
                case UploadStep.PROPERTIES:
                    return string.Empty;

                case UploadStep.EXPORTSHEETS:
                    return string.Empty;

                case UploadStep.EXPORT3D:
                    return string.Empty;

                case UploadStep.VALIDATION_COMPLEXITY:
                    return string.Empty;

                case UploadStep.UPLOADING:
                    return string.Empty;

                case UploadStep.PACKAGING:
                    return string.Empty;

                case UploadStep.BOXUPLOADING:
                    return string.Empty;

                case UploadStep.VALIDATING:
                    return string.Empty;

                case UploadStep.COMPLETE:
                    return string.Empty;

                case UploadStep.APPLYING_LEVELS:
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps each listed step to its looked-up label. Any other step gets a fallback prefix
        /// followed by the enum value's name.
        /// </summary>
        private string GetStatusText(UploadStep step, UploadSession session)
        {
            switch (step)
            {
                case UploadStep.PROPERTIES:
                    return ResourceText.Get(2006436939);

                case UploadStep.EXPORTSHEETS:
                    return ResourceText.Get(2006343129);

                case UploadStep.EXPORT3D:
                    return ResourceText.Get(2006450007);

                case UploadStep.VALIDATION_COMPLEXITY:
                    return ResourceText.Get(2006436898);

                case UploadStep.UPLOADING:
                    return ResourceText.Get(2006436892);

                case UploadStep.BOXUPLOADING:
                    return ResourceText.Get(2006437874);

                case UploadStep.PACKAGING:
                    return ResourceText.Get(2006437867);

                case UploadStep.VALIDATING:
                    return ResourceText.Get(2006437827);

                case UploadStep.COMPLETE:
                    return ResourceText.Get(2006437817);

                case UploadStep.APPLYING_LEVELS:
                    return ResourceText.Get(2006437798);

                default:
                    return ResourceText.Get(2006437788) + step;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, notReached is true for every step of a
        /// COMPLETE session, and otherwise for a step in Steps that is not the last. Example: Steps
        /// [PROPERTIES, EXPORT3D] in an incomplete session. PROPERTIES gets the first icon.
        /// EXPORT3D gets the second icon when Message is empty, or the third when it is not. The
        /// fallback icon is reached only for a step outside Steps of an incomplete session. A step
        /// that appears twice, including as last, gets the last-step icon at both positions.
        /// </summary>
        private static ImageSource? GetIcon(UploadStep step, UploadSession session)
        {
            var hasDetails = GetDetail(step, session) != string.Empty;
            var notReached = session.State == SessionState.COMPLETE || session.Steps.Contains(step) && session.Steps.LastOrDefault() != step;

            if (hasDetails == false && notReached)
            {
                return ImageLoader.Load(ResourceText.Get(2006437285));
            }
            else if (!hasDetails && session.Steps is not null && session.Steps.LastOrDefault() == step)
            {
                return ImageLoader.Load(ResourceText.Get(2006437233));
            }
            else if (hasDetails)
            {
                return ImageLoader.Load(ResourceText.Get(2006437753));
            }

            return ImageLoader.Load(ResourceText.Get(2006437713));
        }

        private static bool HasDetail(UploadStep step, UploadSession session) => GetDetail(step, session) != string.Empty;

        /// <summary>
        /// The link's Tag is used as the text; a non-string Tag gives null. The AboutWindow opens
        /// through WindowManager with MailToVisibility set to Visible.
        /// </summary>
        private void DetailLink_Click(object sender, RoutedEventArgs e)
        {
            var link = sender as Hyperlink;
            if (link is null)
            {
                return;
            }

            var window = new AboutWindow
            {
                Text = link.Tag as string
            };
            window.SetMailToVisible(true);
            WindowManager.GetInstance().Show(window, null, null);
        }

        /// <summary>
        /// Joins the base URL, a looked-up text, the configuration id, another looked-up text and
        /// the process id. With configuration 42 and no successful status query yet, "42" appears
        /// after the first text and "0" at the end.
        /// </summary>
        private void OpenPreviewButton_Click(object sender, RoutedEventArgs e)
        {
            var url = WebLinks.GetBaseUrl() +
                ResourceText.Get(2006437703) +
                _configurationId.ToString() +
                ResourceText.Get(2006437686) +
                _processId.ToString();

            System.Diagnostics.Process.Start(url);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * Shows the progress of a drawing export job and then of the preview processing that follows it,
 * and offers an error report dialog for step details. A caller passes each JobResult to
 * ApplyResult, which rebuilds the status rows bound through ProgressViewModel. A DispatcherTimer
 * started in the constructor fires every five seconds and reads the stored result. Once the job is
 * complete, each tick queries preview status until it settles, then enables the preview and exit
 * controls. A detail link opens ErrorReportWindow, which keeps its Text in both a dependency
 * property and its EmailViewModel, and whose copy and mail buttons join that text with logger
 * diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Wizard
{
	public sealed partial class ProcessingWindow : Window
	{
		/// <summary>
		/// The view model is set right after InitializeComponent so bindings resolve against
		/// ProgressViewModel, and the sample status list is filled only inside a designer. Polling
		/// starts here, before any ApplyResult call, and ticks do nothing until a result is stored.
		/// </summary>
		public ProcessingWindow(string projectId, int versionId, SessionInfo session, DrawingExportJob job)
		{
			this._projectId = projectId;
			this._versionId = versionId;
			this._session = session;
			this._job = job;
			this.InitializeComponent();
			this.SetViewModel(new ProgressViewModel());
			this.GetViewModel().CalbedexLogo = ImageLoader.Load(Messages.Get(136305143));
			bool isInDesignMode = DesignerProperties.GetIsInDesignMode(this);
			if (isInDesignMode)
			{
				this.List = new List<StatusItem>
				{
					new StatusItem
					{
						IconPath = ImageLoader.Load(Messages.Get(136307347)),
						Status = Messages.Get(136307371)
					},
					new StatusItem
					{
						IconPath = ImageLoader.Load(Messages.Get(136307347)),
						Status = Messages.Get(136307371),
						ShowDetail = true
					},
					new StatusItem
					{
						IconPath = ImageLoader.Load(Messages.Get(136307271)),
						Status = Messages.Get(136307282)
					},
					new StatusItem
					{
						IconPath = ImageLoader.Load(Messages.Get(136307271)),
						Status = Messages.Get(136307228)
					},
					new StatusItem
					{
						IconPath = ImageLoader.Load(Messages.Get(136307271)),
						Status = Messages.Get(136307672)
					}
				};
			}
			// The window starts busy, with exit disabled; only OnTimerTick enables exit later.
			this.GetViewModel().Success = false;
			this._timer.Interval = new TimeSpan(0, 0, 5);
			this._timer.Tick += new EventHandler(this.OnTimerTick);
			this._timer.Start();
			this.GetViewModel().PreviewReady = false;
			this.GetViewModel().Processing = true;
			this.GetViewModel().EnableExit = false;
			this.GetViewModel().ProcessingText = string.Empty;
		}

		public ProgressViewModel GetViewModel()
		{
			return (ProgressViewModel)base.DataContext;
		}

		public void SetViewModel(ProgressViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		/// <summary>
		/// Write-only. Each assignment replaces the whole Statuses collection with a new
		/// ObservableCollection copied from the list, instead of updating rows in place.
		/// </summary>
		public List<StatusItem> List
		{
			set
			{
				this.GetViewModel().Statuses = new ObservableCollection<StatusItem>(value);
			}
		}

		/// <summary>
		/// Each tick maps the latest job result onto the view model, and Success follows COMPLETE.
		/// For a complete job whose preview is not yet ready, it sends one preview status query per
		/// tick and returns early, so the READY branch is skipped.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			if (this._result != null)
			{
				this.GetViewModel().Success = (this._result.State == JobState.COMPLETE);
				this.GetViewModel().Processing = false;
				if (this._result.State == JobState.COMPLETE && !this.GetViewModel().PreviewReady)
				{
					// Processing was just set false above and is set back to true while the
					// preview request is outstanding.
					this.GetViewModel().Processing = true;
					try
					{
						// The response also supplies the preview id that OnOpenPreviewClick later
						// puts into the address.
						PreviewRequest request = new PreviewRequest(this._projectId, this._job.Tag, 0);
						PreviewResponse response = request.GetStatus(this._versionId);
						this._previewId = response.GetPreviewId();
						switch (response.Status)
						{
						case ModelProcessingStatus.ProcessingModels:
							this.GetViewModel().ProcessingText = Messages.Get(136307619);
							break;
						case ModelProcessingStatus.ProcessingPreview:
							this.GetViewModel().ProcessingText = Messages.Get(136307643);
							break;
						case ModelProcessingStatus.ProcessingFull:
							this.GetViewModel().ProcessingText = Messages.Get(136307538);
							break;
						case ModelProcessingStatus.Failed:
							this.GetViewModel().ProcessingText = Messages.Get(136307564) + response.GetErrorMessage();
							break;
						default:
							this.GetViewModel().ProcessingText = string.Empty;
							break;
						}
						// Only ProcessingModels and ProcessingPreview keep polling. Any other
						// status, including Failed and ProcessingFull, stops further queries by
						// marking the preview ready and enabling exit. For example, a Failed
						// response shows its error text and unlocks exit on the same tick.
						if (response.Status != ModelProcessingStatus.ProcessingModels && response.Status != ModelProcessingStatus.ProcessingPreview)
						{
							this.GetViewModel().Processing = false;
							this.GetViewModel().PreviewReady = true;
							this.GetViewModel().EnableExit = true;
						}
					}
					catch (Exception ex)
					{
						// A thrown status request is shown like a Failed status, and setting
						// PreviewReady also stops later queries.
						this.GetViewModel().ProcessingText = Messages.Get(136307564) + ex.Message;
						this.GetViewModel().Processing = false;
						this.GetViewModel().PreviewReady = true;
						this.GetViewModel().EnableExit = true;
					}
					return;
				}
				// Reached only when the job is not COMPLETE or when the preview is already ready.
				if (this._result.State == JobState.READY)
				{
					this.GetViewModel().EnableExit = true;
				}
			}
		}

		/// <summary>
		/// Stores the result for the timer, then builds one status row per entry in result.Steps,
		/// in the same order.
		/// </summary>
		internal void ApplyResult(JobResult result)
		{
			this._result = result;
			List<StatusItem> list = new List<StatusItem>();
			foreach (ProcessStep step in result.Steps)
			{
				list.Add(this.BuildStatus(step, result));
			}
			this.List = list;
		}

		private StatusItem BuildStatus(ProcessStep step, JobResult result)
		{
			return new StatusItem
			{
				IconPath = ProcessingWindow.GetIcon(step, result),
				Status = this.GetStatusText(step, result),
				ShowDetail = ProcessingWindow.HasDetail(step, result),
				Detail = ProcessingWindow.GetDetail(step, result)
			};
		}

		/// <summary>
		/// Only the last listed step of a job that is not COMPLETE gets a detail, which is the
		/// job's message. Every other step gets an empty string whatever its value. HasDetail and
		/// GetIcon both depend on this rule.
		/// </summary>
		private static string GetDetail(ProcessStep step, JobResult result)
		{
			if (result.State != JobState.COMPLETE && result.Steps != null && result.Steps.LastOrDefault<ProcessStep>() == step)
			{
				return result.Message;
			}
			switch (step)
			{
			case ProcessStep.PROPERTIES:
				return string.Empty;
			case ProcessStep.EXPORTSHEETS:
				return string.Empty;
			case ProcessStep.EXPORT3D:
				return string.Empty;
			case ProcessStep.VALIDATION_COMPLEXITY:
				return string.Empty;
			case ProcessStep.UPLOADING:
				return string.Empty;
			case ProcessStep.PACKAGING:
				return string.Empty;
			case ProcessStep.BOXUPLOADING:
			case ProcessStep.APPLYING_LEVELS:
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// A step without its own text falls back to a generic prefix followed by the enum name.
		/// </summary>
		private string GetStatusText(ProcessStep step, JobResult result)
		{
			string text;
			switch (step)
			{
			case ProcessStep.PROPERTIES:
				text = Messages.Get(136307581);
				break;
			case ProcessStep.EXPORTSHEETS:
				text = Messages.Get(136213231);
				break;
			case ProcessStep.EXPORT3D:
				text = Messages.Get(136302689);
				break;
			case ProcessStep.VALIDATION_COMPLEXITY:
				text = Messages.Get(136307476);
				break;
			case ProcessStep.UPLOADING:
				text = Messages.Get(136307498);
				break;
			case ProcessStep.BOXUPLOADING:
				text = Messages.Get(136306884);
				break;
			case ProcessStep.PACKAGING:
				text = Messages.Get(136306909);
				break;
			case ProcessStep.VALIDATING:
				text = Messages.Get(136306933);
				break;
			case ProcessStep.COMPLETE:
				text = Messages.Get(136306831);
				break;
			case ProcessStep.APPLYING_LEVELS:
				text = Messages.Get(136306832);
				break;
			default:
				text = Messages.Get(136306858) + step.ToString();
				break;
			}
			return text;
		}

		/// <summary>
		/// Picks one of four icons in priority order. First comes a step with no detail that is
		/// finished, meaning the whole job is COMPLETE or the step appears before the last one.
		/// Next is the current last step with no detail, then any step with detail, and otherwise a
		/// fallback. Example: with Steps [PROPERTIES, EXPORT3D] and the job still running,
		/// PROPERTIES gets the first icon and EXPORT3D the second, unless the job message is
		/// non-empty, which gives it the detail icon.
		/// </summary>
		private static ImageSource GetIcon(ProcessStep step, JobResult result)
		{
			bool flag = ProcessingWindow.GetDetail(step, result) != string.Empty;
			bool flag2 = result.State == JobState.COMPLETE || (result.Steps.Contains(step) && result.Steps.LastOrDefault<ProcessStep>() != step);
			if (!flag && flag2)
			{
				return ImageLoader.Load(Messages.Get(136307347));
			}
			if (!flag && result.Steps != null && result.Steps.LastOrDefault<ProcessStep>() == step)
			{
				return ImageLoader.Load(Messages.Get(136307271));
			}
			if (flag)
			{
				return ImageLoader.Load(Messages.Get(136306767));
			}
			return ImageLoader.Load(Messages.Get(136306791));
		}

		private static bool HasDetail(ProcessStep step, JobResult result)
		{
			return ProcessingWindow.GetDetail(step, result) != string.Empty;
		}

		/// <summary>
		/// The hyperlink's Tag supplies the report text, and a Tag that is not a string yields null
		/// text. The report opens with its mail button visible.
		/// </summary>
		private void OnDetailLinkClick(object sender, RoutedEventArgs e)
		{
			Hyperlink hyperlink = sender as Hyperlink;
			if (hyperlink != null)
			{
				ErrorReportWindow errorReportWindow = new ErrorReportWindow();
				errorReportWindow.Text = (hyperlink.Tag as string);
				errorReportWindow.UpdateMailToVisibility(true);
				Navigator.Current().Show(errorReportWindow, null, null);
			}
		}

		private void OnExitClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Builds the preview address by joining the web base URL, the version id and the preview
		/// id with fixed text pieces, then hands it to the shell. Until a status query succeeds,
		/// _previewId is still zero.
		/// </summary>
		private void OnOpenPreviewClick(object sender, RoutedEventArgs e)
		{
			string text = AppPaths.GetWebUrl();
			int num;
			string[] array = new string[5];
			array[0] = text;
			array[1] = Messages.Get(136306801);
			int num2 = 2;
			num = this._versionId;
			array[num2] = num.ToString();
			array[3] = Messages.Get(136306688);
			array[4] = this._previewId.ToString();
			Process.Start(string.Concat(array));
		}

		private readonly string _projectId;

		private readonly int _versionId;

		private readonly SessionInfo _session;

		private readonly DrawingExportJob _job;

		private readonly DispatcherTimer _timer = new DispatcherTimer();

		/// <summary>
		/// Null until the first ApplyResult call, which keeps OnTimerTick idle.
		/// </summary>
		private JobResult _result;

		private int _previewId;
	}

	public sealed partial class ErrorReportWindow : Window
	{
		/// <summary>
		/// The registered name comes from the same message key that EmailViewModel uses when
		/// raising change notification for Text. The default value is an empty string.
		/// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(Messages.Get(136306175), typeof(string), typeof(ErrorReportWindow), new UIPropertyMetadata(string.Empty));

		/// <summary>
		/// The view model is assigned before InitializeComponent, so bindings created while the
		/// XAML loads already find it.
		/// </summary>
		public ErrorReportWindow()
		{
			this.SetViewModel(new ErrorReportWindow.EmailViewModel());
			this.InitializeComponent();
		}

		public string Text
		{
			get
			{
				return (string)base.GetValue(ErrorReportWindow.TextProperty);
			}
			set
			{
				// Both stores are updated because the view binds to the view model while the copy
				// and mail handlers read the dependency property.
				base.SetValue(ErrorReportWindow.TextProperty, value);
				this.GetViewModel().Text = value;
			}
		}

		public void UpdateMailToVisibility(bool visible)
		{
			// Hidden keeps the button's layout space, unlike Collapsed.
			this.GetViewModel().MailToVisibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}

		public ErrorReportWindow.EmailViewModel GetViewModel()
		{
			return (ErrorReportWindow.EmailViewModel)base.DataContext;
		}

		public void SetViewModel(ErrorReportWindow.EmailViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		private void OnCopyClick(object sender, RoutedEventArgs e)
		{
			string text = Messages.Get(136306077) + this.Text + Messages.Get(136306092) + Logger.GetDiagnostics();
			Clipboard.SetText(text);
		}

		private void OnMailClick(object sender, RoutedEventArgs e)
		{
			// The body is URL-path-encoded, appended to a fixed prefix, and the whole string is
			// launched through the shell, so the system's default handler for that address opens
			// it.
			string text = Messages.Get(136306109) + this.Text + Messages.Get(136306026) + Logger.GetDiagnostics();
			string text2 = HttpUtility.UrlPathEncode(text);
			string arguments = Messages.Get(136306041) + text2;
			Process.Start(arguments);
		}

		public sealed class EmailViewModel : NotifyingBase
		{
			private string _text;

			private Visibility _mailToVisibility;

			public string Text
			{
				get
				{
					return this._text;
				}
				set
				{
					// Notification fires only when the value changes, so repeated equal
					// assignments stay silent.
					if (this._text != value)
					{
						this._text = value;
						this.NotifyPropertyChanged(Messages.Get(136306175));
					}
				}
			}

			public Visibility MailToVisibility
			{
				get
				{
					return this._mailToVisibility;
				}
				set
				{
					if (this._mailToVisibility != value)
					{
						this._mailToVisibility = value;
						this.NotifyPropertyChanged(Messages.Get(136306052));
					}
				}
			}

			/// <summary>
			/// Left empty, so this view model does no work of its own when a property changes.
			/// </summary>
			internal override void OnPropertyChanged(object sender)
			{
			}
		}
	}
}

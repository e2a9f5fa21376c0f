/*
 * Shows build stages and then polls the server until the preview exists. ShowBuildResult turns
 * each stage of a BuildResult into a status row and stores the result. A five-second dispatcher
 * timer waits for that result. On success it asks the server for the building status and updates
 * the processing text and the Processing, PreviewReady and EnableExit flags. It also records the
 * site rights id, which the open-in-browser handler needs. All state sits in the BuildViewModel
 * held in DataContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using PluginCore.RPC;

namespace App.Wizard
{
	
	public sealed partial class BuildProgressWindow : Window
	{
		private readonly string projectId;

		private readonly int buildingId;

		private readonly ProjectSource projectSource;

		private readonly DrawingExport drawingExport;

		private BuildResult buildResult;

		private int siteRightsId;

		/// <summary>
		/// Runs Tick on the UI dispatcher, so the handler can write to the view model directly.
		/// </summary>
		private DispatcherTimer dispatchTimer = new DispatcherTimer();

		public BuildProgressWindow(string projectId, int buildingId, ProjectSource projectSource, DrawingExport drawingExport)
		{
			this.projectId = projectId;
			this.buildingId = buildingId;
			this.projectSource = projectSource;
			this.drawingExport = drawingExport;
			InitializeComponent();
			// Must come before any GetViewModel call, since that method casts DataContext and
			// would return null until it is set.
			SetViewModel(new BuildViewModel());
			GetViewModel().CalbedexLogo = ImageLoader.Load(ResourceStrings.GetString(1300081976));
			// Sample rows only for the designer; at run time rows come from ShowBuildResult.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				List = new List<BuildStatusItem>
				{
					new BuildStatusItem
					{
						IconPath = ImageLoader.Load(ResourceStrings.GetString(1300078646)),
						Status = "Completed"
					},
					new BuildStatusItem
					{
						IconPath = ImageLoader.Load(ResourceStrings.GetString(1300078646)),
						Status = "Completed",
						ShowDetail = true
					},
					new BuildStatusItem
					{
						IconPath = ImageLoader.Load(ResourceStrings.GetString(1300078594)),
						Status = "Processing"
					},
					new BuildStatusItem
					{
						IconPath = ImageLoader.Load(ResourceStrings.GetString(1300078594)),
						Status = "Pending"
					},
					new BuildStatusItem
					{
						IconPath = ImageLoader.Load(ResourceStrings.GetString(1300078594)),
						Status = "Not Started"
					}
				};
			}
			GetViewModel().Success = false;
			dispatchTimer.Interval = new TimeSpan(0, 0, 5);
			dispatchTimer.Tick += delegate
			{
				// Stays null until ShowBuildResult runs, so ticks before then do nothing.
				if (buildResult != null)
				{
					GetViewModel().Success = buildResult.State == BuildState.Success;
					GetViewModel().Processing = false;
					// PreviewReady ends the polling: once it is true, later ticks only refresh
					// Success and Processing.
					if (buildResult.State == BuildState.Success && !GetViewModel().PreviewReady)
					{
						GetViewModel().Processing = true;
						try
						{
							BuildStatusClient statusClient = new BuildStatusClient(this.projectId, this.drawingExport.ProjectNumber);
							PluginCore.RPC.BuildingStatus buildingStatus = statusClient.GetBuildingStatus(this.buildingId);
							// Stored for OnOpenInBrowserClick, which puts it in the URL; it stays
							// 0 until a status call succeeds.
							siteRightsId = buildingStatus.SiteRightsID;
							switch (buildingStatus.Status)
							{
							case BuildingStatusEnum.ProcessingModels:
								GetViewModel().ProcessingText = "Processing models, this will take a while...";
								break;
							case BuildingStatusEnum.ProcessingPreview:
								GetViewModel().ProcessingText = "Processing Preview, back this will take a while...";
								break;
							case BuildingStatusEnum.ProcessingFull:
								GetViewModel().ProcessingText = "Processing full package, this will take a while...";
								break;
							case BuildingStatusEnum.Failed:
								GetViewModel().ProcessingText = "ERROR: " + buildingStatus.StatusDetail;
								break;
							default:
								GetViewModel().ProcessingText = string.Empty;
								break;
							}
							// Any status other than the two in-progress ones, Failed included,
							// ends polling and lets the user leave.
							if (buildingStatus.Status != BuildingStatusEnum.ProcessingModels && buildingStatus.Status != BuildingStatusEnum.ProcessingPreview)
							{
								GetViewModel().Processing = false;
								GetViewModel().PreviewReady = true;
								GetViewModel().EnableExit = true;
							}
						}
						catch (Exception ex)
						{
							GetViewModel().ProcessingText = "ERROR: " + ex.Message;
							GetViewModel().Processing = false;
							GetViewModel().PreviewReady = true;
							GetViewModel().EnableExit = true;
						}
					}
					else if (buildResult.State == BuildState.Failed)
					{
						GetViewModel().EnableExit = true;
					}
				}
			};
			dispatchTimer.Start();
			// Tick runs through the dispatcher, so these starting values are set before the first
			// tick can run, even though the timer has already started.
			GetViewModel().PreviewReady = false;
			GetViewModel().Processing = true;
			GetViewModel().EnableExit = false;
			GetViewModel().ProcessingText = string.Empty;
		}

		public BuildViewModel GetViewModel()
		{
			return (BuildViewModel)DataContext;
		}

		public void SetViewModel(BuildViewModel viewModel)
		{
			DataContext = viewModel;
		}

		/// <summary>
		/// Write-only: each set replaces the whole collection instead of changing the existing
		/// rows.
		/// </summary>
		public List<BuildStatusItem> List
		{
			set
			{
				GetViewModel().Statuses = new ObservableCollection<BuildStatusItem>(value);
			}
		}

		/// <summary>
		/// Storing the result is what the timer checks, so calling this starts the status polling
		/// on a later tick.
		/// </summary>
		internal void ShowBuildResult(BuildResult buildResult)
		{
			this.buildResult = buildResult;
			List<BuildStatusItem> status = new List<BuildStatusItem>();
			foreach (BuildStage stage in buildResult.Stages)
			{
				status.Add(CreateStatusItem(stage, buildResult));
			}
			List = status;
		}

		private BuildStatusItem CreateStatusItem(BuildStage stage, BuildResult result)
		{
			BuildStatusItem item = new BuildStatusItem();
			item.IconPath = GetStageIcon(stage, result);
			item.Status = GetStageTitle(stage, result);
			item.ShowDetail = HasStageDetail(stage, result);
			item.Detail = GetStageDetail(stage, result);
			return item;
		}

		private static string GetStageDetail(BuildStage stage, BuildResult result)
		{
			// The failed stage is the last one reached in a result that did not succeed. Example:
			// with Stages [PROPERTIES, EXPORTSHEETS, EXPORT3D] and State Failed, only EXPORT3D
			// gets result.Message.
			bool isFailedStage = result.State != BuildState.Success && result.Stages != null && result.Stages.LastOrDefault() == stage;
			if (isFailedStage)
			{
				return result.Message;
			}
			// Every case returns empty, so a row shows detail only when it is the failed stage and
			// the message is not empty.
			switch (stage)
			{
			case BuildStage.PROPERTIES:
				return string.Empty;
			case BuildStage.EXPORTSHEETS:
				return string.Empty;
			case BuildStage.EXPORT3D:
				return string.Empty;
			case BuildStage.VALIDATION_COMPLEXITY:
				return string.Empty;
			case BuildStage.UPLOADING:
				return string.Empty;
			case BuildStage.PACKAGING:
				return string.Empty;
			case BuildStage.BOXUPLOADING:
			case BuildStage.APPLYING_LEVELS:
				return string.Empty;
			default:
				return string.Empty;
			}
		}

		private string GetStageTitle(BuildStage stage, BuildResult result)
		{
			string title;
			switch (stage)
			{
			case BuildStage.PROPERTIES:
				title = ResourceStrings.GetString(1300080456);
				break;
			case BuildStage.EXPORTSHEETS:
				title = ResourceStrings.GetString(1300094901);
				break;
			case BuildStage.EXPORT3D:
				title = ResourceStrings.GetString(1300092470);
				break;
			case BuildStage.VALIDATION_COMPLEXITY:
				title = ResourceStrings.GetString(1300080561);
				break;
			case BuildStage.UPLOADING:
				title = ResourceStrings.GetString(1300080543);
				break;
			case BuildStage.BOXUPLOADING:
				title = ResourceStrings.GetString(1300080513);
				break;
			case BuildStage.PACKAGING:
				title = ResourceStrings.GetString(1300080616);
				break;
			case BuildStage.VALIDATING:
				title = ResourceStrings.GetString(1300080592);
				break;
			case BuildStage.COMPLETE:
				title = ResourceStrings.GetString(1300080186);
				break;
			case BuildStage.APPLYING_LEVELS:
				title = ResourceStrings.GetString(1300080181);
				break;
			default:
				// Stages with no mapping get a generic title with the enum name appended.
				title = ResourceStrings.GetString(1300080159) + stage.ToString();
				break;
			}
			return title;
		}

		private static ImageSource GetStageIcon(BuildStage stage, BuildResult result)
		{
			bool hasDetail = GetStageDetail(stage, result) != string.Empty;
			// && binds tighter than ||, so a stage counts as done if the whole build succeeded, or
			// if it was reached and is not the last stage.
			bool isDone = result.State == BuildState.Success || result.Stages.Contains(stage) && !(result.Stages.LastOrDefault() == stage);
			// Checks run in order: done, then in progress, then has detail, then the fallback
			// icon. A failed last stage with an empty message therefore shows the in-progress
			// icon.
			if (!hasDetail & isDone)
			{
				return ImageLoader.Load(ResourceStrings.GetString(1300078646));
			}
			if (!hasDetail && result.Stages != null && result.Stages.LastOrDefault() == stage)
			{
				return ImageLoader.Load(ResourceStrings.GetString(1300078594));
			}
			if (hasDetail)
			{
				return ImageLoader.Load(ResourceStrings.GetString(1300080250));
			}
			return ImageLoader.Load(ResourceStrings.GetString(1300080226));
		}

		private static bool HasStageDetail(BuildStage stage, BuildResult result)
		{
			return GetStageDetail(stage, result) != string.Empty;
		}

		private void OnDetailLinkClick(object sender, RoutedEventArgs e)
		{
			Hyperlink link = sender as Hyperlink;
			if (link == null)
			{
				return;
			}
			AboutWindow aboutWindow = new AboutWindow();
			// The hyperlink's Tag carries the row's detail text to the dialog.
			aboutWindow.Text = link.Tag as string;
			aboutWindow.SetMailToVisible(true);
			DialogHost.GetCurrent().Show(aboutWindow, null, null);
		}

		private void OnCloseClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void OnOpenInBrowserClick(object sender, RoutedEventArgs e)
		{
			// Joins five parts with no separators: base URL, a fixed segment, the building id, a
			// second fixed segment and the site rights id, which is 0 if no status was received.
			ProjectInfo projectInfo = projectSource.GetProjectInfo();
			string[] parts = new string[5];
			parts[0] = projectInfo.GetBaseUrl();
			parts[1] = ResourceStrings.GetString(1300080212);
			parts[2] = buildingId.ToString();
			parts[3] = ResourceStrings.GetString(1300080197);
			parts[4] = siteRightsId.ToString();
			Process.Start(string.Concat(parts));
		}
	}
}

/*
 * Shows the progress of a building's build as a list of status items and then lets the user open
 * the result. The constructor installs a ProgressViewModel as DataContext and starts a five-second
 * DispatcherTimer. ApplyBuildResult stores a BuildResult and rebuilds the list from its stages,
 * using GetStageIcon, GetStageTitle and GetStageDetail. Each timer tick reads that stored result
 * and, once the build has completed, polls BuildJob for the building's status until it leaves the
 * model and preview processing states, then enables exit. OnOpenClick uses the site rights id
 * captured by that poll.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using PluginCore.RPC;
using System.Windows.Markup;

namespace Wizard;

public sealed class BuildProgressWindow : Window, IComponentConnector, IStyleConnector
{
	private readonly string endpoint;

	private readonly int buildingId;

	private readonly ModelContext modelContext;

	private readonly SessionContext session;

	/// <summary>
	/// Stays null until ApplyBuildResult runs, and the timer tick does nothing before then.
	/// </summary>
	private BuildResult buildResult;

	/// <summary>
	/// Filled from the latest successful status poll and 0 until then; it forms the last part of
	/// the string OnOpenClick starts.
	/// </summary>
	private int siteRightsId;

	internal UserControl RootControl;

	internal Canvas MainCanvas;

	private bool contentLoaded;

	/// <summary>
	/// Ticks on the UI thread, so the handler can set view-model properties directly.
	/// </summary>
	private DispatcherTimer refreshTimer = new DispatcherTimer();

	public BuildProgressWindow(string endpoint, int buildingId, ModelContext modelContext, SessionContext session)
	{
		this.endpoint = endpoint;
		this.buildingId = buildingId;
		this.modelContext = modelContext;
		this.session = session;
		InitializeComponent();
		// GetViewModel casts DataContext, so this must run before any GetViewModel call below.
		SetViewModel(new ProgressViewModel());
		GetViewModel().CalbedexLogo = ImageLoader.Load(StringTable.Resolve(-1556103982));
		// In a designer only, this fills the list with sample items so the layout can be
		// previewed; at run time the list stays empty until ApplyBuildResult runs.
		if (DesignerProperties.GetIsInDesignMode(this))
		{
			List<StatusItem> items = new List<StatusItem>();
			StatusItem item = new StatusItem();
			item.IconPath = ImageLoader.Load(StringTable.Resolve(-1556106788));
			item.Status = StringTable.Resolve(-1556106764);
			items.Add(item);
			StatusItem item2 = new StatusItem();
			item2.IconPath = ImageLoader.Load(StringTable.Resolve(-1556106788));
			item2.Status = StringTable.Resolve(-1556106764);
			item2.ShowDetail = true;
			items.Add(item2);
			StatusItem item3 = new StatusItem();
			item3.IconPath = ImageLoader.Load(StringTable.Resolve(-1556106776));
			item3.Status = StringTable.Resolve(-1556106851);
			items.Add(item3);
			StatusItem item4 = new StatusItem();
			item4.IconPath = ImageLoader.Load(StringTable.Resolve(-1556106776));
			item4.Status = StringTable.Resolve(-1556106941);
			items.Add(item4);
			StatusItem item5 = new StatusItem();
			item5.IconPath = ImageLoader.Load(StringTable.Resolve(-1556106776));
			item5.Status = StringTable.Resolve(-1556107001);
			items.Add(item5);
			List = items;
		}
		// The window starts busy, with no preview and exit disabled, until the timer sees a
		// completed or failed result.
		GetViewModel().Success = false;
		refreshTimer.Interval = new global::System.TimeSpan(0, 0, 5);
		refreshTimer.Tick += OnRefreshTimerTick;
		refreshTimer.Start();
		GetViewModel().PreviewReady = false;
		GetViewModel().Processing = true;
		GetViewModel().EnableExit = false;
		GetViewModel().ProcessingText = string.Empty;
	}

	public ProgressViewModel GetViewModel()
	{
		// A null DataContext returns null here, and a DataContext of any other type throws
		// InvalidCastException.
		return (ProgressViewModel)((FrameworkElement)this).DataContext;
	}

	public void SetViewModel(ProgressViewModel viewModel)
	{
		((FrameworkElement)this).DataContext = viewModel;
	}

	public List<StatusItem> List
	{
		set
		{
			// Replaces the whole collection instead of editing it, so bound views pick up a new
			// set of items each time.
			GetViewModel().Statuses = new global::System.Collections.ObjectModel.ObservableCollection<StatusItem>(value);
		}
	}

	private void OnRefreshTimerTick(object sender, EventArgs e)
	{
		if (buildResult == null)
		{
			return;
		}
		// Success and Processing are reset on every tick once a result exists, including after the
		// preview is ready.
		GetViewModel().Success = buildResult.State == BuildState.Completed;
		GetViewModel().Processing = false;
		// PreviewReady ends the polling: once it is true, later ticks skip this branch.
		if (buildResult.State == BuildState.Completed && !GetViewModel().PreviewReady)
		{
			GetViewModel().Processing = true;
			try
			{
				BuildJob job = new BuildJob(endpoint, session.Credentials);
				global::PluginCore.RPC.BuildingStatus status = job.GetBuildingStatus(buildingId);
				siteRightsId = status.SiteRightsID;
				// For example, ProcessingFull sets its text and, being neither ProcessingModels
				// nor ProcessingPreview, is marked preview-ready by the check below; Failed
				// appends StatusDetail to its prefix and also ends polling.
				switch (status.Status)
				{
				case PluginCore.RPC.BuildingStatusEnum.ProcessingModels:
					GetViewModel().ProcessingText = StringTable.Resolve(-1556105524);
					break;
				case PluginCore.RPC.BuildingStatusEnum.ProcessingPreview:
					GetViewModel().ProcessingText = StringTable.Resolve(-1556105500);
					break;
				case PluginCore.RPC.BuildingStatusEnum.ProcessingFull:
					GetViewModel().ProcessingText = StringTable.Resolve(-1556105571);
					break;
				case PluginCore.RPC.BuildingStatusEnum.Failed:
					GetViewModel().ProcessingText = StringTable.Resolve(-1556105549) + status.StatusDetail;
					break;
				case PluginCore.RPC.BuildingStatusEnum.AwaitingAcceptance:
				default:
					GetViewModel().ProcessingText = string.Empty;
					break;
				}
				// Only these two states keep polling, and every other status, AwaitingAcceptance
				// included, finishes with exit enabled.
				if (status.Status != PluginCore.RPC.BuildingStatusEnum.ProcessingModels && status.Status != PluginCore.RPC.BuildingStatusEnum.ProcessingPreview)
				{
					GetViewModel().Processing = false;
					GetViewModel().PreviewReady = true;
					GetViewModel().EnableExit = true;
				}
			}
			catch (Exception ex)
			{
				// A failed call also ends polling and shows the exception message instead of a
				// status.
				GetViewModel().ProcessingText = ex.Message;
				GetViewModel().Processing = false;
				GetViewModel().PreviewReady = true;
				GetViewModel().EnableExit = true;
			}
		}
		else if (buildResult.State == BuildState.Failed)
		{
			// A failed build is never polled; the tick only lets the user leave.
			GetViewModel().EnableExit = true;
		}
	}

	internal void ApplyBuildResult(BuildResult result)
	{
		// Stored for the timer, which uses it to decide whether to start polling.
		buildResult = result;
		List<StatusItem> items = new List<StatusItem>();
		foreach (BuildStage stage in result.Stages)
		{
			items.Add(CreateStatusItem(stage, result));
		}
		List = items;
	}

	private StatusItem CreateStatusItem(BuildStage stage, BuildResult result)
	{
		StatusItem item = new StatusItem();
		item.IconPath = GetStageIcon(stage, result);
		item.Status = GetStageTitle(stage, result);
		item.ShowDetail = HasStageDetail(stage, result);
		item.Detail = GetStageDetail(stage, result);
		return item;
	}

	private static string GetStageDetail(BuildStage stage, BuildResult result)
	{
		// Only the last stage of a build that did not complete carries detail, the build's
		// ErrorMessage; the switch below returns an empty string for every other stage.
		bool isFailedStage = result.State != BuildState.Completed && result.Stages != null && System.Linq.Enumerable.LastOrDefault(result.Stages) == stage;
		if (isFailedStage)
		{
			return result.ErrorMessage;
		}
		switch (stage)
		{
		default:
			return string.Empty;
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
		}
	}

	private string GetStageTitle(BuildStage stage, BuildResult result)
	{
		switch (stage)
		{
		default:
			// Stages not listed show a prefix followed by the enum member's name.
			return StringTable.Resolve(-1556105227) + stage.ToString();
		case BuildStage.PROPERTIES:
			return StringTable.Resolve(-1556105566);
		case BuildStage.EXPORTSHEETS:
			return StringTable.Resolve(-1556099489);
		case BuildStage.EXPORT3D:
			return StringTable.Resolve(-1556101156);
		case BuildStage.VALIDATION_COMPLEXITY:
			return StringTable.Resolve(-1556105637);
		case BuildStage.UPLOADING:
			return StringTable.Resolve(-1556105611);
		case BuildStage.BOXUPLOADING:
			return StringTable.Resolve(-1556105621);
		case BuildStage.PACKAGING:
			return StringTable.Resolve(-1556105726);
		case BuildStage.VALIDATING:
			return StringTable.Resolve(-1556105670);
		case BuildStage.COMPLETE:
			return StringTable.Resolve(-1556105264);
		case BuildStage.APPLYING_LEVELS:
			return StringTable.Resolve(-1556105249);
		}
	}

	private static ImageSource GetStageIcon(BuildStage stage, BuildResult result)
	{
		// Example with Stages [PROPERTIES, EXPORT3D] and a build that did not complete: PROPERTIES
		// is present and not last, so it counts as done with no detail and gets the first icon.
		// EXPORT3D is last, so a non-empty ErrorMessage gives it the detail icon and an empty one
		// gives it the second icon.
		bool hasDetail = GetStageDetail(stage, result) != string.Empty;
		// A completed build marks every stage done; otherwise a stage is done when it appears in
		// Stages but is not the last one.
		bool isDone = result.State == BuildState.Completed || (result.Stages.Contains(stage) && result.Stages.LastOrDefault() != stage);
		if (!hasDetail && isDone)
		{
			return ImageLoader.Load(StringTable.Resolve(-1556106788));
		}
		if (!hasDetail && result.Stages != null && System.Linq.Enumerable.LastOrDefault(result.Stages) == stage)
		{
			return ImageLoader.Load(StringTable.Resolve(-1556106776));
		}
		if (hasDetail)
		{
			return ImageLoader.Load(StringTable.Resolve(-1556105328));
		}
		// Reached for a stage that is not done, is not the last one and has no detail.
		return ImageLoader.Load(StringTable.Resolve(-1556105336));
	}

	private static bool HasStageDetail(BuildStage stage, BuildResult result)
	{
		// A null ErrorMessage also counts as detail, since null differs from string.Empty.
		return GetStageDetail(stage, result) != string.Empty;
	}

	private void OnHyperlinkClick(object sender, RoutedEventArgs e)
	{
		Hyperlink hyperlink = sender as Hyperlink;
		if ((object)hyperlink == null)
		{
			return;
		}
		DetailDialog dialog = new DetailDialog();
		// The dialog text is the hyperlink's Tag, and a non-string Tag gives null.
		dialog.Text = hyperlink.Tag as string;
		dialog.Initialize(true);
		DialogService2.GetInstance().ShowDialog(dialog, null, null);
	}

	private void OnCloseClick(object sender, RoutedEventArgs e)
	{
		Close();
	}

	private void OnOpenClick(object sender, RoutedEventArgs e)
	{
		ModelLocation location = modelContext.GetLocation();
		// Joins the model location's address, two table strings, the building id and the site
		// rights id into one string, which Process.Start passes to the shell.
		string[] parts = new string[5];
		parts[0] = location.GetAddress();
		parts[1] = StringTable.Resolve(-1556105282);
		parts[2] = buildingId.ToString();
		parts[3] = StringTable.Resolve(-1556105297);
		parts[4] = siteRightsId.ToString();
		Process.Start(string.Concat(parts));
	}

	[global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public void InitializeComponent()
	{
		if (contentLoaded)
		{
			return;
		}
		contentLoaded = true;
		Uri resourceLocator = new Uri(StringTable.Resolve(-1556105406), UriKind.Relative);
		global::System.Windows.Application.LoadComponent(this, resourceLocator);
	}

	[global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	void global::System.Windows.Markup.IComponentConnector.Connect(global::System.Int32 connectionId, global::System.Object target)
	{
		// Ids 2 to 5 are named elements in the window markup; id 1 is handled by the style
		// connector below.
		switch (connectionId)
		{
		case 2:
			RootControl = (global::System.Windows.Controls.UserControl)target;
			break;
		case 3:
			MainCanvas = (global::System.Windows.Controls.Canvas)target;
			break;
		case 4:
			((global::System.Windows.Controls.Button)target).Click += new global::System.Windows.RoutedEventHandler(OnOpenClick);
			break;
		case 5:
			((global::System.Windows.Controls.Button)target).Click += new global::System.Windows.RoutedEventHandler(OnCloseClick);
			break;
		default:
			contentLoaded = true;
			break;
		}
	}

	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	void global::System.Windows.Markup.IStyleConnector.Connect(global::System.Int32 connectionId, global::System.Object target)
	{
		// Hyperlinks created from the markup template are wired here, so each one created gets
		// OnHyperlinkClick.
		if (connectionId == 1)
		{
			((Hyperlink)target).Click += new RoutedEventHandler(OnHyperlinkClick);
		}
	}
}

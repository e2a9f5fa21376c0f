using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;

using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Shared;
using Calbedex.Plugins.Core.Shared.Data;
using Calbedex.Plugins.Core.Shared.UI;

namespace ExportWizard
{
  public sealed class ExportProgressWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
    private DispatcherTimer statusTimer = new DispatcherTimer();
    private readonly string serviceUrl;
    private readonly int buildingId;
    private readonly ExportSession2 session;
    private readonly AppState appState;
    private ExportProgress currentProgress;
    private int siteRightsId;
    internal UserControl ContentHost;
    internal Canvas ProgressCanvas;
    private bool contentLoaded;

    public ExportProgressWindow(string serviceUrl,
      int buildingId,
      ExportSession2 session,
      AppState appState)
    {
      this.serviceUrl = serviceUrl;
      this.buildingId = buildingId;
      this.session = session;
      this.appState = appState;

      InitializeComponent();
      SetViewModel(new ExportViewModel());
      GetViewModel().CalbedexLogo = ImageLoader.Load(ResourceLookup.GetString(-697944763));
      if (DesignerProperties.GetIsInDesignMode(this))
        List = new List<ExportStepStatus>
        {
          new ExportStepStatus
          {
            IconPath = ImageLoader.Load(ResourceLookup.GetString(-697945481)),
            Status = ResourceLookup.GetString(-697945505)
          },
          new ExportStepStatus
          {
            IconPath = ImageLoader.Load(ResourceLookup.GetString(-697945481)),
            Status = ResourceLookup.GetString(-697945505),
            ShowDetail = true
          },
          new ExportStepStatus
          {
            IconPath = ImageLoader.Load(ResourceLookup.GetString(-697945181)),
            Status = ResourceLookup.GetString(-697945208)
          },
          new ExportStepStatus
          {
            IconPath = ImageLoader.Load(ResourceLookup.GetString(-697945181)),
            Status = ResourceLookup.GetString(-697945138)
          },
          new ExportStepStatus
          {
            IconPath = ImageLoader.Load(ResourceLookup.GetString(-697945181)),
            Status = ResourceLookup.GetString(-697945342)
          }
        };
      GetViewModel().Success = false;
      statusTimer.Interval = new TimeSpan(0, 0, 5);
      statusTimer.Tick += OnStatusTimerTick;
      statusTimer.Start();
      GetViewModel().PreviewReady = false;
      GetViewModel().Processing = true;
      GetViewModel().EnableExit = false;
      GetViewModel().ProcessingText = string.Empty;
    }

    public ExportViewModel GetViewModel()
    {
      return (ExportViewModel) DataContext;
    }

    public void SetViewModel(ExportViewModel viewModel)
    {
      DataContext = viewModel;
    }

    public List<ExportStepStatus> List { set => GetViewModel().Statuses = new System.Collections.ObjectModel.ObservableCollection<ExportStepStatus>(value); }

    private void OnStatusTimerTick(object sender, EventArgs e)
    {
      if (currentProgress == null) return;
      GetViewModel().Success = currentProgress.State == ExportState.FINISHED;
      GetViewModel().Processing = false;
      if (currentProgress.State == ExportState.FINISHED && !GetViewModel().PreviewReady)
      {
        GetViewModel().Processing = true;
        try
        {
          var derived = new LevelMappingService(serviceUrl, appState.Session);
          var buildingStatus = derived.GetBuildingStatus(buildingId);
          this.siteRightsId = buildingStatus.SiteRightsID;
          switch (buildingStatus.Status)
          {
            case BuildingStatusEnum.ProcessingModels:
              GetViewModel().ProcessingText = ResourceLookup.GetString(-697945273);
              break;
            case BuildingStatusEnum.ProcessingPreview:
              GetViewModel().ProcessingText = ResourceLookup.GetString(-697942865);
              break;
            case BuildingStatusEnum.ProcessingFull:
              GetViewModel().ProcessingText = ResourceLookup.GetString(-697942904);
              break;
            case BuildingStatusEnum.Failed:
              GetViewModel().ProcessingText = ResourceLookup.GetString(-697942882) + buildingStatus.StatusDetail;
              break;
            case BuildingStatusEnum.AwaitingAcceptance:
              GetViewModel().ProcessingText = string.Empty;
              break;
            default:
              GetViewModel().ProcessingText = string.Empty;
              break;
          }

          if (buildingStatus.Status != BuildingStatusEnum.ProcessingModels &&
              buildingStatus.Status != BuildingStatusEnum.ProcessingPreview)
          {
            GetViewModel().Processing = false;
            GetViewModel().PreviewReady = true;
            GetViewModel().EnableExit = true;
          }
        }
        catch (Exception ex)
        {
          GetViewModel().ProcessingText = ResourceLookup.GetString(-697942882) + ex.Message;
          GetViewModel().Processing = false;
          GetViewModel().PreviewReady = true;
          GetViewModel().EnableExit = true;
        }
      }
      else
      {
        if (currentProgress.State != ExportState.FAILING) return;
        GetViewModel().EnableExit = true;
      }
    }

    internal void ApplyProgress(ExportProgress progress)
    {
      currentProgress = progress;
      var by = new List<ExportStepStatus>();
      foreach (var id in progress.Steps)
        by.Add(CreateStatus(id, progress));
      List = by;
    }

    private ExportStepStatus CreateStatus(ExportStep step, ExportProgress progress)
    {
      return new ExportStepStatus
      {
        IconPath = GetIcon(step, progress),
        Status = GetStatusText(step, progress),
        ShowDetail = HasDetail(step, progress),
        Detail = GetDetail(step, progress)
      };
    }

    private static string GetDetail(ExportStep step, ExportProgress progress)
    {
      return progress.State != ExportState.FINISHED && progress.Steps != null && progress.Steps.LastOrDefault() == step
        ? progress.Message
        : step switch
        {
          ExportStep.PROPERTIES => string.Empty,
          ExportStep.EXPORTSHEETS => string.Empty,
          ExportStep.EXPORT3D => string.Empty,
          ExportStep.VALIDATION_COMPLEXITY => string.Empty,
          ExportStep.UPLOADING => string.Empty,
          ExportStep.PACKAGING => string.Empty,
          ExportStep.BOXUPLOADING => string.Empty,
          ExportStep.APPLYING_LEVELS => string.Empty,
          _ => string.Empty
        };
    }

    private string GetStatusText(ExportStep step, ExportProgress progress)
    {
      return step switch
      {
        ExportStep.PROPERTIES => ResourceLookup.GetString(-697942803),
        ExportStep.EXPORTSHEETS => ResourceLookup.GetString(-697936370),
        ExportStep.EXPORT3D => ResourceLookup.GetString(-697954871),
        ExportStep.VALIDATION_COMPLEXITY => ResourceLookup.GetString(-697942794),
        ExportStep.UPLOADING => ResourceLookup.GetString(-697942832),
        ExportStep.BOXUPLOADING => ResourceLookup.GetString(-697943002),
        ExportStep.PACKAGING => ResourceLookup.GetString(-697943027),
        ExportStep.VALIDATING => ResourceLookup.GetString(-697943019),
        ExportStep.COMPLETE => ResourceLookup.GetString(-697942917),
        ExportStep.APPLYING_LEVELS => ResourceLookup.GetString(-697942966),
        _ => ResourceLookup.GetString(-697942960) + step
      };
    }

    private static ImageSource GetIcon(ExportStep step, ExportProgress progress)
    {
      var flag = GetDetail(step, progress) != string.Empty;
      var flag2 = progress.State == ExportState.FINISHED || progress.Steps.Contains(step) && progress.Steps.LastOrDefault() != step;
      if (!flag & flag2) return ImageLoader.Load(ResourceLookup.GetString(-697945481));
      return !flag && progress.Steps != null && progress.Steps.LastOrDefault() == step
        ? ImageLoader.Load(ResourceLookup.GetString(-697945181))
        : flag
        ? ImageLoader.Load(ResourceLookup.GetString(-697942597))
        : ImageLoader.Load(ResourceLookup.GetString(-697942653));
    }

    private static bool HasDetail(ExportStep step, ExportProgress progress)
    {
      return GetDetail(step, progress) != string.Empty;
    }

    private void OnHyperlinkClick(object sender, RoutedEventArgs e)
    {
      if (sender is not Hyperlink hyperlink) return;
      var cmsVisitFolder = new FeedbackWindow
      {
        Text = hyperlink.Tag as string
      };
      cmsVisitFolder.ApplyMailVisibility(true);
      WindowManager.GetInstance().Show(cmsVisitFolder);
    }

    private void OnCloseClick(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void OnOpenClick(object sender, RoutedEventArgs e)
    {
      var num = ViewChecks.GetWebUrl();
      Process.Start(num + ResourceLookup.GetString(-697942551) + buildingId + ResourceLookup.GetString(-697942534) + siteRightsId);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
      if (contentLoaded) return;
      contentLoaded = true;
      System.Windows.Application.LoadComponent(this, new Uri(ResourceLookup.GetString(-697942579), UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 2:
          ContentHost = (UserControl) target;
          return;
        case 3:
          ProgressCanvas = (Canvas) target;
          return;
        case 4:
          ((Button) target).Click += OnOpenClick;
          return;
        case 5:
          ((Button) target).Click += OnCloseClick;
          return;
        default:
          contentLoaded = true;
          return;
      }
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
    {
      if (connectionId != 1) return;
      ((Hyperlink) target).Click += OnHyperlinkClick;
    }
  }
}

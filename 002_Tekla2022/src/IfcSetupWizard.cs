/*
 * Runs a seven-step IFC export wizard. The control keeps an ordered array of page objects and a
 * view model whose SelectedIndex picks the current page. Moving forward or back walks past pages
 * that report Skip. Each index change in the view model resets its visibility flags and raises
 * VisibleItemsChanged, which the control passes on as StateChanged. Button states are read from
 * the page at the current index, and all the pages share one IfcExportOptions instance held by the
 * control.
 */
namespace TeklaGenerativeAI {
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  
  
  /// <summary>
  /// IfcSetupWizard
  /// </summary>
  public sealed partial class IfcSetupWizard : 
      System.Windows.Controls.UserControl {
    
    /// <summary>
    /// The order must match the cases in UpdateVisibility: index 0 is the building page and index 6
    /// the confirm-start page, so reordering one without the other shows the wrong panel for the
    /// current page.
    /// </summary>
    internal global::TeklaGenerativeAI.IfcPageBase[] pages;
    
    /// <summary>
    /// A single options object, handed to each page in the constructor, so settings made on one
    /// page are seen by the others and returned by GetOptions.
    /// </summary>
    private IfcExportOptions options = new IfcExportOptions();
    
    public event global::System.EventHandler PageChanged;
    
    public event global::System.EventHandler StateChanged;
    
    public IfcSetupWizard() {
      this.InitializeComponent();
      // In the designer the constructor stops here, so no view model is set, pages stays null and
      // no page receives the options.
      if ((DesignerProperties.GetIsInDesignMode(this) == true)) {
        return;
      }
      IfcSetupWizardContext viewModel;
      viewModel = new IfcSetupWizardContext();
      this.DataContext = viewModel;
      this.pages = new IfcPageBase[] {
          this.buildPage,
          this.agendaPage,
          this.geometryConversionPage,
          this.drawingConversionPage,
          this.levelMappingPage,
          this.documentPropertiesPage,
          this.confirmStartPage};
      global::System.EventHandler stateChanged;
      stateChanged = this.StateChanged;
      if ((stateChanged != null)) {
        stateChanged(null, null);
      }
      // This subscription is made after the view model's constructor has already run
      // UpdateVisibility, so that first VisibleItemsChanged reaches no handler here.
      viewModel.VisibleItemsChanged += this.OnContextVisibleItemsChanged;
      global::TeklaGenerativeAI.IfcPageBase[] tmp_ = this.pages;
      for (int i = 0; (i < tmp_.Length); i = (i + 1)) {
        IfcPageBase tmp;
        tmp = tmp_[i];
        tmp.Options = this.options;
      }
    }
    
    public int SelectedIndex {
      get {
        return this.GetContext().SelectedIndex;
      }
      set {
        this.GetContext().SelectedIndex = value;
      }
    }
    
    /// <summary>
    /// Casts DataContext directly: a DataContext of another type throws InvalidCastException, and a
    /// null one makes SelectedIndex throw NullReferenceException.
    /// </summary>
    public IfcSetupWizardContext GetContext() {
      return ((IfcSetupWizardContext)(this.DataContext));
    }
    
    public void SetContext(IfcSetupWizardContext value) {
      this.DataContext = value;
    }
    
    public IfcExportOptions GetOptions() {
      return this.options;
    }
    
    public bool PrevEnabled {
      get {
        return (SelectedIndex > 0);
      }
    }
    
    /// <summary>
    /// A negative index means no page is current and disables Next; otherwise the current page
    /// decides.
    /// </summary>
    public bool NextEnabled {
      get {
        if ((SelectedIndex < 0)) {
          return false;
        }
        return this.pages[SelectedIndex].NextEnabled;
      }
    }
    
    public string Title {
      get {
        if ((SelectedIndex < 0)) {
          return "Select conversion mode";
        }
        return this.pages[SelectedIndex].Title;
      }
    }
    
    /// <summary>
    /// True only while the page at the current index is the confirm-start page.
    /// </summary>
    public bool ExportEnabled {
      get {
        return (this.pages[SelectedIndex] is IfcSetupWizardConfirmStartPage);
      }
    }
    
    public bool CancelEnabled {
      get {
        return true;
      }
    }
    
    public void TriggerExport() {
      if ((SelectedIndex < 0)) {
        return;
      }
      this.pages[SelectedIndex].TriggerExport();
    }
    
    /// <summary>
    /// Steps back one page, then keeps stepping back while the page reports Skip, but never below
    /// index 0. For example, from index 4 with pages 3 and 2 skipping, the loop checks 3, then 2,
    /// then stops at 1. Page 0 is never tested, so it is always reachable.
    /// </summary>
    public void MovePrevious() {
      int i;
      i = Math.Max(0, (SelectedIndex - 1));
      for (; ((i > 0) 
                  && this.pages[i].Skip()); i = (i - 1)) {
      }
      SelectedIndex = i;
      // After the move, the page it lands on recomputes its skip state. No PageChanged event is
      // raised on this path.
      this.pages[SelectedIndex].RecalculateSkip();
    }
    
    public void TriggerCancel() {
      if ((SelectedIndex < 0)) {
        return;
      }
      this.pages[SelectedIndex].Cancel();
    }
    
    /// <summary>
    /// Passes on the view model's VisibleItemsChanged, which fires on every UpdateVisibility call,
    /// as this control's StateChanged.
    /// </summary>
    private void OnContextVisibleItemsChanged(object sender, object e) {
      RaiseStateChanged(null, null);
    }
    
    /// <summary>
    /// Starts one past the current index and advances while the page reports Skip. For example,
    /// from index 1 with pages 2 and 3 skipping, it lands on 4.
    /// </summary>
    private void MoveNext() {
      int i;
      i = (SelectedIndex + 1);
      for (; this.pages[i].Skip(); i = (i + 1)) {
      }
      SelectedIndex = i;
      global::System.EventHandler local;
      // PageChanged fires before the new page saves its process data, so handlers see the new
      // index first.
      local = this.PageChanged;
      if ((local != null)) {
        local(null, null);
      }
      if ((SelectedIndex >= 0)) {
        this.pages[SelectedIndex].SaveProcessData();
      }
    }
    
    private void RaiseStateChanged(object sender, global::System.EventArgs e) {
      global::System.EventHandler local;
      local = this.StateChanged;
      if ((local != null)) {
        local(null, null);
      }
    }
    
    /// <summary>
    /// View model bound as the wizard's DataContext. It holds the selected index and one visibility
    /// flag per page, and at most one flag is true at a time.
    /// </summary>
    public sealed class IfcSetupWizardContext : ViewModelBase {
      
      private bool nextReady;
      
      private bool buildingSelectionVisible;
      
      private bool agendaVisible;
      
      private bool geometrySelectionVisible;
      
      private bool drawingSelectionVisible;
      
      private bool levelMappingVisible;
      
      private bool documentPropertiesVisible;
      
      private bool confirmStartVisible;
      
      private int selectedIndex;
      
      public event global::System.EventHandler VisibleItemsChanged;
      
      public IfcSetupWizardContext() {
        this.UpdateVisibility();
      }
      
      public bool NextReady {
        get {
          return this.nextReady;
        }
        set {
          // Like every flag setter here, it returns early on an unchanged value, so
          // PropertyChanged is raised only on real changes.
          if ((this.nextReady == value)) {
            return;
          }
          this.nextReady = value;
          this.OnPropertyChanged(nameof(NextReady));
        }
      }
      
      public bool BuildingSelectionVisible {
        get {
          return this.buildingSelectionVisible;
        }
        set {
          if ((this.buildingSelectionVisible == value)) {
            return;
          }
          this.buildingSelectionVisible = value;
          this.OnPropertyChanged(nameof(BuildingSelectionVisible));
        }
      }
      
      public bool AgendaVisible {
        get {
          return this.agendaVisible;
        }
        set {
          if ((this.agendaVisible == value)) {
            return;
          }
          this.agendaVisible = value;
          this.OnPropertyChanged(nameof(AgendaVisible));
        }
      }
      
      public bool GeometrySelectionVisible {
        get {
          return this.geometrySelectionVisible;
        }
        set {
          if ((this.geometrySelectionVisible == value)) {
            return;
          }
          this.geometrySelectionVisible = value;
          this.OnPropertyChanged(nameof(GeometrySelectionVisible));
        }
      }
      
      public bool DrawingSelectionVisible {
        get {
          return this.drawingSelectionVisible;
        }
        set {
          if ((this.drawingSelectionVisible == value)) {
            return;
          }
          this.drawingSelectionVisible = value;
          this.OnPropertyChanged(nameof(DrawingSelectionVisible));
        }
      }
      
      public bool LevelMappingVisible {
        get {
          return this.levelMappingVisible;
        }
        set {
          if ((this.levelMappingVisible == value)) {
            return;
          }
          this.levelMappingVisible = value;
          this.OnPropertyChanged(nameof(LevelMappingVisible));
        }
      }
      
      public bool DocumentPropertiesVisible {
        get {
          return this.documentPropertiesVisible;
        }
        set {
          if ((this.documentPropertiesVisible == value)) {
            return;
          }
          this.documentPropertiesVisible = value;
          this.OnPropertyChanged(nameof(DocumentPropertiesVisible));
        }
      }
      
      public bool ConfirmStartVisible {
        get {
          return this.confirmStartVisible;
        }
        set {
          if ((this.confirmStartVisible == value)) {
            return;
          }
          this.confirmStartVisible = value;
          this.OnPropertyChanged(nameof(ConfirmStartVisible));
        }
      }
      
      public int SelectedIndex {
        get {
          return this.selectedIndex;
        }
        set {
          // Assigning the current value does nothing, so no visibility update and no StateChanged
          // follow.
          if ((this.selectedIndex == value)) {
            return;
          }
          this.selectedIndex = value;
          this.OnPropertyChanged(nameof(SelectedIndex));
          this.UpdateVisibility();
        }
      }
      
      /// <summary>
      /// Clears all seven flags first, then sets the one matching the index. A move from 0 to 1
      /// therefore raises PropertyChanged for BuildingSelectionVisible and AgendaVisible only. An
      /// index outside 0 to 6 leaves every panel hidden.
      /// </summary>
      private void UpdateVisibility() {
        BuildingSelectionVisible = false;
        AgendaVisible = false;
        GeometrySelectionVisible = false;
        DrawingSelectionVisible = false;
        ConfirmStartVisible = false;
        LevelMappingVisible = false;
        DocumentPropertiesVisible = false;
        switch (SelectedIndex)
        {
        case 0:
          BuildingSelectionVisible = true;
          break;
        case 1:
          AgendaVisible = true;
          break;
        case 2:
          GeometrySelectionVisible = true;
          break;
        case 3:
          DrawingSelectionVisible = true;
          break;
        case 4:
          LevelMappingVisible = true;
          break;
        case 5:
          DocumentPropertiesVisible = true;
          break;
        case 6:
          ConfirmStartVisible = true;
          break;
        default:
          break;
        }
        global::System.EventHandler local;
        local = this.VisibleItemsChanged;
        if ((local != null)) {
          // Raised on every call, even when no flag changed, with the view model as sender and
          // null arguments.
          local(this, null);
        }
      }
      
      /// <summary>
      /// Empty override: the view model saves no process data of its own.
      /// </summary>
      internal override void SaveProcessData(object data) {
      }
    }
  }
}

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace ChangeSummary
{
  public sealed partial class ViewSelectionPage : UserControl, IDrawingView, IViewModel, IComponentConnector
  {
    internal ComboBox ViewComboBox;

    private bool _contentLoaded;

    public event SavedHandler Completed;

    public event EventHandler Activated;

    public ViewSelectionPage.ViewSelectionModel GetViewModel() => (ViewSelectionModel)base.DataContext;

    public void SetViewModel(ViewSelectionPage.ViewSelectionModel viewModel)
    {
      base.DataContext = viewModel;
    }

    public DrawingPackage Options
    {
      get => GetViewModel().Options;
      set
      {
        ViewSelectionModel viewModel = GetViewModel();
        DrawingPackage options = value;
        viewModel.Options = options;
      }
    }

    public string Title => StringTable.GetString(2141022438);

    public bool NextEnabled => GetViewModel().NextEnabled;

    [SpecialName]
    public bool IsOptionsInvalid()
    {
      return !GetViewModel().Options.IsIncluded;
    }

    public ViewSelectionPage()
    {
      InitializeComponent();
      bool flag = !DesignerProperties.GetIsInDesignMode(this);
      if (flag)
      {
        SetViewModel(new ViewSelectionModel());
        GetViewModel().AddChangedHandler(OnModelChanged);
        return;
      }
    }

    private void ViewComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().UpdateSelection), base.Dispatcher);
    }

    private void OnModelChanged(object sender, EventArgs e)
    {
      EventHandler eventHandler = Activated;
      if (eventHandler != null)
      {
        object obj = sender;
        eventHandler(obj, e);
      }
    }

    public void DoNothing()
    {
    }

    public void SaveAndComplete()
    {
      bool flag = Completed != null;
      if (flag)
      {
        Options.IsSearchable = (GetViewModel().SelectedIndex > 0);
        Options.SelectedObjects = GetViewModel().ExportElements;
        Options.ExportId = GetViewModel().SelectedView?.Identifier.ID;
        Options.ExportName = GetViewModel().SelectedView?.Name;
        Completed();
      }
    }

    public void BeginLoad()
    {
      bool flag = !GetViewModel().IsTracking;
      if (flag)
      {
        GetViewModel().StartTracking();
      }
      GetViewModel().List = null;
      ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().ExecuteLoad), base.Dispatcher);
    }

    public void RefreshSelection()
    {
      GetViewModel().UpdateSelection(null);
    }

    public void Unload() => GetViewModel().StopTracking();

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
      bool flag = _contentLoaded;
      if (flag)
      {
        return;
      }
      _contentLoaded = true;
      Uri resourceLocator = new Uri(StringTable.GetString(2141022349), UriKind.Relative);
      Application.LoadComponent(this, resourceLocator);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      int num = connectionId;
      int num2 = num;
      if (num2 != 1)
      {
        _contentLoaded = true;
        return;
      }
      ViewComboBox = (ComboBox)target;
      ViewComboBox.SelectionChanged += ViewComboBox_SelectionChanged;
    }

    public sealed partial class ViewSelectionModel : NotifyBase, IViewModel
    {
      private static Events events = new Events();

      private ObservableList<SelectionItem> list;

      private bool nextEnabled;

      private bool linkWarningVisible;

      private bool noSelectedObjectsVisible;

      private int selectedIndex;

      private Dispatcher uiDispatcher;

      public bool IsTracking;

      private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private DrawingPackage options;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private List<ModelObject> exportElements;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private EventHandler changed;

      public View SelectedView;

      public DrawingPackage Options
      {
        get
        {
          ViewSelectionModel model = this;
          return model.options;
        }
        set => options = value;
      }

      public ObservableList<SelectionItem> List
      {
        get
        {
          ViewSelectionModel model = this;
          return model.list;
        }
        set
        {
          bool flag = list == value;
          if (!flag)
          {
            list = value;
            __na7d519ae16e7af069145f3bb(StringTable.GetString(2141027311));
          }
        }
      }

      public List<ModelObject> ExportElements
      {
        get
        {
          ViewSelectionModel model = this;
          return model.exportElements;
        }
        set => exportElements = value;
      }

      public void AddChangedHandler(EventHandler handler)
      {
        EventHandler eventHandler = changed;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          EventHandler combined = (EventHandler)Delegate.Combine(eventHandler2, handler);
          eventHandler = Interlocked.CompareExchange(ref changed, combined, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }

      public void RemoveChangedHandler(EventHandler handler)
      {
        EventHandler eventHandler = changed;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          EventHandler remaining = (EventHandler)Delegate.Remove(eventHandler2, handler);
          eventHandler = Interlocked.CompareExchange(ref changed, remaining, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }

      public bool LinkWarningVisible
      {
        get
        {
          ViewSelectionModel model = this;
          return model.linkWarningVisible;
        }
        set
        {
          bool flag = value != linkWarningVisible;
          if (flag)
          {
            linkWarningVisible = value;
            __na7d519ae16e7af069145f3bb(StringTable.GetString(2141022250));
          }
        }
      }

      public bool NoSelectedObjectsVisible
      {
        get
        {
          ViewSelectionModel model = this;
          return model.noSelectedObjectsVisible;
        }
        set
        {
          bool flag = noSelectedObjectsVisible == value;
          if (!flag)
          {
            noSelectedObjectsVisible = value;
            __na7d519ae16e7af069145f3bb(StringTable.GetString(2141022417));
          }
        }
      }

      public int SelectedIndex
      {
        get
        {
          ViewSelectionModel model = this;
          return model.selectedIndex;
        }
        set
        {
          bool flag = selectedIndex == value;
          if (!flag)
          {
            selectedIndex = value;
            __na7d519ae16e7af069145f3bb(StringTable.GetString(2141022450));
            bool flag2 = selectedIndex < 2;
            if (flag2)
              NextEnabled = true;
          }
        }
      }

      public bool NextEnabled
      {
        get
        {
          ViewSelectionModel model = this;
          return model.nextEnabled;
        }
        set
        {
          bool flag = nextEnabled == value;
          if (!flag)
          {
            nextEnabled = value;
            __na7d519ae16e7af069145f3bb(StringTable.GetString(2141028152));
            asyncOperation.Post(delegate
            {
              ViewSelectionModel model = this;
              EventHandler eventHandler = model.changed;
              bool flag2 = eventHandler != null;
              if (flag2)
              {
                eventHandler(null, null);
              }
            }, null);
          }
        }
      }

      public ViewSelectionModel()
      {
      }

      internal override void ExecuteLoad(object state)
      {
        ViewLoader loader = new ViewLoader();
        loader.Owner = this;
        Dispatcher dispatcher = state as Dispatcher;
        if (dispatcher == null)
        {
          return;
        }
        SelectedIndex = 1;
        NextEnabled = false;
        IEnumerable<View> enumerable = HashCalculator.jrn(Options.Model);
        IntPtr intPtr = HashCalculator.jru();
        string s = UiHost.msz().mtf(intPtr);
        loader.ViewName = s;
        SelectedView = enumerable != null ? enumerable.FirstOrDefault(new Func<View, bool>(loader.MatchesView)) : null;
        ModelObjectEnumerator.AutoFetch = false;
        loader.LinkWarning = (Options.Model.GetModelObjectSelector().GetAllObjectsWithType(new Type[]
        {
          typeof(ReferenceModelObject),
          typeof(ReferenceModel)
        }).GetSize() > 0);
        NextEnabled = true;
        ModelObjectEnumerator.AutoFetch = true;
        uiDispatcher = (uiDispatcher ?? dispatcher);
        base.__nac5c0dbac22963aaa051163b(dispatcher, new Action(loader.PopulateLists));
      }

      public void StartTracking()
      {
        IsTracking = true;
        events.SelectionChange += OnSelectionChange;
        events.Register();
      }

      public void StopTracking()
      {
        IsTracking = false;
        events.SelectionChange -= OnSelectionChange;
        events.UnRegister();
      }

      public void OnSelectionChange()
      {
        ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateSelection), uiDispatcher);
        bool flag = (IntPtr)UiHost.mso() != MainWindow2.GetWindowHandle();
        if (flag)
        {
          UiHost.msz().mtb(MainWindow2.GetWindowHandle());
        }
      }

      internal sealed class ViewLoader
      {
        public string ViewName;

        public ViewSelectionModel Owner;

        public bool LinkWarning;

        internal bool MatchesView(View o)
        {
          ViewLoader loader = this;
          return loader.ViewName.EndsWith(o.Name);
        }

        internal void PopulateLists()
        {
          List<SelectionItem> list = new List<SelectionItem>();
          List<SelectionItem> list2 = list;
          SelectionItem item = new SelectionItem();
          item.Name = StringTable.GetString(2141022293);
          list2.Add(item);
          List<SelectionItem> list3 = list;
          SelectionItem item2 = new SelectionItem();
          item2.Name = StringTable.GetString(2141022328);
          list3.Add(item2);
          List<SelectionItem> list4 = list;
          SelectionItem item3 = new SelectionItem();
          item3.Name = StringTable.GetString(2141022318);
          list4.Add(item3);
          List<SelectionItem> source = list;
          Owner.List = new ObservableList<SelectionItem>(source);
          Owner.LinkWarningVisible = LinkWarning;
        }
      }

      public sealed class SelectionItem : ItemBase
      {
        private int elementCount;

        private string name;

        public int ElementCount
        {
          get => elementCount;
          set
          {
            bool flag = (elementCount == value);
            if (!flag)
            {
              elementCount = value;
              __na7d519ae16e7af069145f3bb(StringTable.GetString(2141022231));
              __na7d519ae16e7af069145f3bb(StringTable.GetString(2140987546));
            }
          }
        }

        public override string Name
        {
          get
          {
            SelectionItem item = this;
            return (item.elementCount <= 0) ? item.name : (item.name + StringTable.GetString(2141022212) + elementCount.ToString() + StringTable.GetString(2141022258));
          }
          set => name = value;
        }
      }
    }
  }
}

/*
 * Builds a wizard page that maps the elevations of drawing views to levels read from an external
 * data model, then stores the chosen mappings in the shared ExportOptions. Load clears the row
 * list and queues ViewModel.Load on the thread pool, passing the page's Dispatcher. The view model
 * queries the levels on that pool thread, builds one row per distinct view height through the
 * dispatcher, and preselects a level for each row. NextEnabled changes are posted back through an
 * AsyncOperation and relayed as the page's NextEnabledChanged event. Next checks the rows,
 * rewrites Options.LevelMappings and raises PageCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Tekla.Structures.Drawing;

namespace Tekla2020
{
  public sealed partial class LevelMappingPage : UserControl, IWizardPage, INextEnabledSource
  {
    /// <summary>
    /// Backing delegate for PageCompleted; the accessors below change it with a compare-exchange
    /// loop instead of a lock.
    /// </summary>
    private PageCompletedHandler pageCompleted;
    private EventHandler nextEnabledChanged;

    public LevelMappingPage()
    {
      this.InitializeComponent();
      this.SetViewModel(new LevelMappingPage.ViewModel());
      // Relays every NextEnabled change of the view model to subscribers of this page's
      // NextEnabledChanged.
      this.GetViewModel().AddNextEnabledChangedHandler(new EventHandler(this.OnViewModelNextEnabledChanged));
    }

    /// <summary>
    /// The view model lives in DataContext, so the XAML bindings and this code share one instance;
    /// if DataContext holds another type, the cast throws.
    /// </summary>
    public LevelMappingPage.ViewModel GetViewModel() => (LevelMappingPage.ViewModel) this.DataContext;

    public void SetViewModel(LevelMappingPage.ViewModel viewModel) => this.DataContext = (object) viewModel;

    public ExportOptions Options
    {
      get => this.GetViewModel().Options;
      set => this.GetViewModel().Options = value;
    }

    public event PageCompletedHandler PageCompleted
    {
      add
      {
        // Reads the current list, combines it with the new handler, and retries if another thread
        // replaced the field between the read and the write.
        PageCompletedHandler handler = this.pageCompleted;
        PageCompletedHandler previous;
        do
        {
          previous = handler;
          PageCompletedHandler combined = (PageCompletedHandler) Delegate.Combine((Delegate) previous, (Delegate) value);
          handler = Interlocked.CompareExchange<PageCompletedHandler>(ref this.pageCompleted, combined, previous);
        }
        while (handler != previous);
      }
      remove
      {
        PageCompletedHandler handler = this.pageCompleted;
        PageCompletedHandler previous;
        do
        {
          previous = handler;
          PageCompletedHandler removed = (PageCompletedHandler) Delegate.Remove((Delegate) previous, (Delegate) value);
          handler = Interlocked.CompareExchange<PageCompletedHandler>(ref this.pageCompleted, removed, previous);
        }
        while (handler != previous);
      }
    }

    public event EventHandler NextEnabledChanged
    {
      add
      {
        EventHandler eventHandler = this.nextEnabledChanged;
        EventHandler eventHandler1;
        do
        {
          eventHandler1 = eventHandler;
          EventHandler eventHandler2 = (EventHandler) Delegate.Combine((Delegate) eventHandler1, (Delegate) value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, eventHandler2, eventHandler1);
        }
        while (eventHandler != eventHandler1);
      }
      remove
      {
        EventHandler eventHandler = this.nextEnabledChanged;
        EventHandler eventHandler1;
        do
        {
          eventHandler1 = eventHandler;
          EventHandler eventHandler2 = (EventHandler) Delegate.Remove((Delegate) eventHandler1, (Delegate) value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, eventHandler2, eventHandler1);
        }
        while (eventHandler != eventHandler1);
      }
    }

    public void Enter()
    {
    }

    public void Next()
    {
      // With no PageCompleted subscriber, Next returns at once: no check is shown and no mapping
      // is written.
      if (this.pageCompleted == null)
        return;
      // Collects rows whose selection is the last entry of their level list and whose new level
      // name is blank. For a row with no level within 0.2, Load appends a placeholder entry, which
      // is that last entry.
      List<LevelMappingRow> list = ((IEnumerable<LevelMappingRow>) this.GetViewModel().List).Where<LevelMappingRow>((Func<LevelMappingRow, bool>) (row => row.CalbedexLevelIndex == row.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(row.NewLevelText))).ToList<LevelMappingRow>();
      if (list.Any<LevelMappingRow>())
      {
        // The message is a header line followed by one line per offending row name; the page then
        // stays put and PageCompleted is not raised.
        string text = Strings.Get(-822508918) + Environment.NewLine;
        text = Enumerable.Aggregate<LevelMappingRow, string>((IEnumerable<LevelMappingRow>) list, text, (Func<string, LevelMappingRow, string>) ((message, row) => message + Strings.Get(-822508833) + row.Name + Environment.NewLine));
        MessageBox.Show(text, Strings.Get(-822550920), MessageBoxButton.OK);
      }
      else
      {
        // Clearing first means the mappings reflect only the current rows, not those from an
        // earlier pass through the page.
        this.GetViewModel().Options.LevelMappings.Clear();
        foreach (LevelMappingRow row in (IEnumerable<LevelMappingRow>) this.GetViewModel().List)
        {
          ExportOptions.LevelMapping mapping = new ExportOptions.LevelMapping()
          {
            Key = row.Key
          };
          // An index of -1 means nothing is selected, so Elevation and ExternalId stay null. The
          // placeholder entry also carries a null elevation and ID.
          double? nullable = row.CalbedexLevelIndex >= 0 ? row.CalbedexLevelList[row.CalbedexLevelIndex].Elevation : new double?();
          mapping.Elevation = nullable;
          mapping.ExternalId = row.CalbedexLevelIndex >= 0 ? row.CalbedexLevelList[row.CalbedexLevelIndex].ExternalID : (string) null;
          mapping.Name = row.NewLevelText.Trim();
          this.GetViewModel().Options.LevelMappings.Add(mapping);
        }
        // Copies the delegate to a local so a concurrent unsubscribe cannot null it between the
        // check and the call.
        PageCompletedHandler handler = this.pageCompleted;
        if (handler == null)
          return;
        handler();
      }
    }

    public void Load()
    {
      // Clearing the list first raises PropertyChanged, so bound views show no rows while the
      // background load runs.
      this.GetViewModel().List = (BindableList<LevelMappingRow>) null;
      // The Dispatcher passed as state is what ViewModel.Load uses to build the rows on the UI
      // thread.
      ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().Load), (object) this.Dispatcher);
    }

    public void Leave()
    {
    }

    public string Title => Strings.Get(-822508729);

    public bool NextEnabled => this.GetViewModel().NextEnabled;

    public bool IsValid => this.AreViewsValid();

    /// <summary>
    /// When drawing views are off, the result is true. Otherwise it is false as soon as one entry
    /// has a non-null View that DrawingViewInfo.Matches accepts.
    /// </summary>
    private bool AreViewsValid()
    {
      if (!this.Options.UseDrawingViews)
        return true;
      foreach (ExportOptions.ViewEntry entry in this.Options.Views)
      {
        if (entry.View != null && DrawingViewInfo.Matches(entry.View))
          return false;
      }
      return true;
    }

    private void OnViewModelNextEnabledChanged(object sender, EventArgs e) => this.nextEnabledChanged?.Invoke(sender, e);

    /// <summary>
    /// Only reacts to the combo box whose Name equals the looked-up string; events from other
    /// senders, or from a box without a row as its DataContext, are ignored.
    /// </summary>
    private void OnLevelSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBox comboBox = sender as ComboBox;
      LevelMappingRow row = comboBox != null ? comboBox.DataContext as LevelMappingRow : (LevelMappingRow) null;
      if (row == null)
        return;
      int selectedIndex = comboBox.SelectedIndex;
      string name = comboBox.Name;
      if (!(name == Strings.Get(-822508717)))
        return;
      if (row.CalbedexLevelIndex != selectedIndex)
        row.CalbedexLevelIndex = selectedIndex;
      // A cleared selection (-1) is still stored, but the displayed level text keeps its previous
      // value.
      if (row.CalbedexLevelIndex < 0)
        return;
      row.CalbedexLevelText = row.CalbedexLevelList[selectedIndex].Name;
    }

    /// <summary>
    /// Holds the rows and the options for the page and raises NextEnabledChanged on the context
    /// captured at construction.
    /// </summary>
    public sealed class ViewModel : NotifyPropertyChangedBase, INextEnabledSource
    {
      private bool nextEnabled;
      /// <summary>
      /// AsyncOperationManager captures the SynchronizationContext current at construction, which
      /// here is the page constructor.
      /// </summary>
      private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation((object) null);
      private BindableList<LevelMappingRow> list;
      private EventHandler nextEnabledChanged;
      private ExportOptions options;

      public ViewModel()
      {
      }

      public void AddNextEnabledChangedHandler(EventHandler handler)
      {
        EventHandler eventHandler1 = this.nextEnabledChanged;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler1;
          EventHandler eventHandler3 = (EventHandler) Delegate.Combine((Delegate) eventHandler2, (Delegate) handler);
          eventHandler1 = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, eventHandler3, eventHandler2);
        }
        while (eventHandler1 != eventHandler2);
      }

      public void RemoveNextEnabledChangedHandler(EventHandler handler)
      {
        EventHandler eventHandler1 = this.nextEnabledChanged;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler1;
          EventHandler eventHandler3 = (EventHandler) Delegate.Remove((Delegate) eventHandler2, (Delegate) handler);
          eventHandler1 = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, eventHandler3, eventHandler2);
        }
        while (eventHandler1 != eventHandler2);
      }

      public BindableList<LevelMappingRow> List
      {
        get => this.list;
        set
        {
          // Assigning the same instance again raises no PropertyChanged.
          if ((object) this.list == (object) value)
            return;
          this.list = value;
          this.OnPropertyChanged(Strings.Get(-822504068));
        }
      }

      public bool NextEnabled
      {
        get => this.nextEnabled;
        set
        {
          if (this.nextEnabled == value)
            return;
          this.nextEnabled = value;
          this.OnPropertyChanged(Strings.Get(-822505297));
          // Load sets NextEnabled from a pool thread, so the event is posted to the captured
          // context instead of being raised inline; subscribers receive null sender and null args.
          this.asyncOperation.Post((SendOrPostCallback) (state =>
          {
            EventHandler handler = this.nextEnabledChanged;
            if (handler == null)
              return;
            handler((object) null, (EventArgs) null);
          }), (object) null);
        }
      }

      public ExportOptions Options
      {
        get => this.options;
        set => this.options = value;
      }

      /// <summary>
      /// A failed level query is only traced, and the rows are still built with no model levels to
      /// choose from.
      /// </summary>
      internal override void Load(object state)
      {
        this.NextEnabled = false;
        List<CalbedexLevel> modelLevels = new List<CalbedexLevel>();
        Dictionary<double, string> levelIdsByElevation = new Dictionary<double, string>();
        LevelQueryResult levelResult = (LevelQueryResult) null;
        try
        {
          DataModel dataModel = this.Options.GetDataModel();
          levelResult = dataModel.QueryLevels(this.Options.ProjectId, new int?(this.Options.BuildingIndex));
        }
        catch (Exception ex)
        {
          System.Diagnostics.Trace.WriteLine((object) ex);
        }
        if ((levelResult?.GetLevels()?.Count ?? 0) > 0)
          modelLevels = levelResult.GetLevels().ToList<CalbedexLevel>();
        // Level IDs are keyed by exact elevation; if two definitions share an elevation, the later
        // one overwrites the earlier.
        if (levelResult?.GetLevelDefinitions() != null)
        foreach (LevelDefinition levelDefinition in levelResult.GetLevelDefinitions())
          levelIdsByElevation[levelDefinition.GetElevation()] = levelDefinition.GetLevelId();
        // Levels without an elevation or with NaN are dropped, so Elevation.Value in the matching
        // loop below always has a value.
        modelLevels = Enumerable.ToList<CalbedexLevel>(Enumerable.Where<CalbedexLevel>((IEnumerable<CalbedexLevel>) modelLevels, (Func<CalbedexLevel, bool>) (level => level.Elevation.HasValue && !double.IsNaN(level.Elevation.Value))));
        List<CalbedexLevelItem> levelItems = new List<CalbedexLevelItem>();
        // levelItems keeps the same order and count as modelLevels, so an index into modelLevels
        // is also a valid index into each row's level list.
        foreach (CalbedexLevel level in modelLevels)
        {
          if (level.Elevation.HasValue)
          {
            CalbedexLevelItem item = new CalbedexLevelItem();
            item.ExternalID = level.GetExternalId();
            item.Name = level.Name;
            item.Elevation = level.Elevation;
            levelItems.Add(item);
          }
        }
        // The unit data is read on the pool thread before switching to the dispatcher.
        byte[] unitData = this.Options.GetUnitData();
        Dictionary<string, LevelMappingRow> rowsByKey = new Dictionary<string, LevelMappingRow>();
        this.InvokeOnDispatcher(state as Dispatcher, new Action(() =>
        {
          List<View> views = this.Options.Views.Where<ExportOptions.ViewEntry>((Func<ExportOptions.ViewEntry, bool>) (entry => entry.View != null && DrawingViewInfo.Matches(entry.View))).Select<ExportOptions.ViewEntry, View>((Func<ExportOptions.ViewEntry, View>) (entry => entry.View)).ToList<View>();
          foreach (View view in views)
          {
            // The Z origin is rounded to two decimals in model units before conversion. Origins of
            // 3000.004 and 2999.996 both round to 3000.00, give the same key, and share one row
            // named after the first such view.
            double levelZ = Units.FromModelUnits(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
            string key = LevelKey.Create(levelZ, unitData);
            LevelMappingRow row;
            if (rowsByKey.TryGetValue(key, out row))
              continue;
            // The key is built from the height without the offset, while the displayed and matched
            // elevation includes Options.Offset.Y.
            double elevation = levelZ + this.Options.Offset.Y;
            LevelMappingRow newRow = new LevelMappingRow();
            newRow.Elevation = elevation;
            newRow.CalbedexLevelIndex = -1;
            newRow.CalbedexLevelList = new List<CalbedexLevelItem>();
            newRow.Name = view.Name;
            newRow.Key = key;
            row = newRow;
            // Each row gets its own copy of the items, so a placeholder appended later affects
            // only that row.
            row.CalbedexLevelList.AddRange((IEnumerable<CalbedexLevelItem>) levelItems);
            // NewLevelText and TeklaLevelName both start as the view name plus the elevation,
            // formatted with the invariant culture.
            row.NewLevelText = row.TeklaLevelName = row.Name + Strings.Get(-822508895) + row.Elevation.ToString(Strings.Get(-822588800), (IFormatProvider) CultureInfo.InvariantCulture) + Strings.Get(-822508874);
            rowsByKey.Add(row.Key, row);
          }
          foreach (LevelMappingRow row in Enumerable.OrderBy<LevelMappingRow, double>((IEnumerable<LevelMappingRow>) rowsByKey.Values, (Func<LevelMappingRow, double>) (r => r.Elevation)))
          {
            // A level definition matches only when it lies strictly within 0.01: a definition at
            // 10.005 matches a row at 10.0, one at 10.02 does not.
            double closestDistance = 0.01;
            string closestLevelId = (string) null;
            foreach (KeyValuePair<double, string> keyValuePair in levelIdsByElevation)
            {
              double distance = Math.Abs(keyValuePair.Key - row.Elevation);
              if (distance < closestDistance)
              {
                closestDistance = distance;
                closestLevelId = keyValuePair.Value;
              }
            }
            // Separately, the nearest model level within 0.2 is tracked as a fallback.
            int nearestIndex = -1;
            double nearestDistance = 0.2;
            for (int levelIndex = 0; levelIndex < modelLevels.Count; ++levelIndex)
            {
              CalbedexLevel level = modelLevels[levelIndex];
              double? levelElevation = level.Elevation;
              double distance = Math.Abs(levelElevation.Value - row.Elevation);
              if (distance < nearestDistance)
              {
                nearestIndex = levelIndex;
                nearestDistance = distance;
              }
              // A level whose external ID equals the matched definition's ID is selected directly;
              // if several match, the last one wins.
              if (modelLevels[levelIndex].GetExternalId() == closestLevelId)
                row.CalbedexLevelIndex = levelIndex;
            }
            // A selection made by ID takes precedence over the nearest-elevation fallback.
            if (nearestIndex >= 0)
            {
              if (row.CalbedexLevelIndex < 0)
                row.CalbedexLevelIndex = nearestIndex;
            }
            else
            {
              // With no level within 0.2, a placeholder with no ID or elevation is appended, and
              // it is selected unless the ID match already picked a level.
              List<CalbedexLevelItem> calbedexLevelList = row.CalbedexLevelList;
              CalbedexLevelItem newLevel = new CalbedexLevelItem();
              newLevel.Name = Strings.Get(-822508865);
              newLevel.ExternalID = (string) null;
              newLevel.Elevation = new double?();
              calbedexLevelList.Add(newLevel);
              if (row.CalbedexLevelIndex < 0)
                row.CalbedexLevelIndex = row.CalbedexLevelList.Count - 1;
            }
            // At this point the index is always at least 0, because a nearest level, an ID match
            // or the placeholder has been chosen.
            row.CalbedexLevelText = row.CalbedexLevelList[row.CalbedexLevelIndex].Name;
          }
          // Rows are published once, sorted by elevation, raising a single PropertyChanged for the
          // list.
          this.List = new BindableList<LevelMappingRow>((IEnumerable<LevelMappingRow>) Enumerable.OrderBy<LevelMappingRow, double>((IEnumerable<LevelMappingRow>) rowsByKey.Values, (Func<LevelMappingRow, double>) (r => r.Elevation)).ToList<LevelMappingRow>());
        }));
        // Next becomes enabled again after the row building has been handed to InvokeOnDispatcher.
        this.NextEnabled = true;
      }
    }
  }
}

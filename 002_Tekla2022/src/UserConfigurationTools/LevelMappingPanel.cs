/*
 * Maps the elevations of drawing views that LevelValidator accepts onto levels fetched from a
 * mapping source, and writes the chosen mappings into the export settings. Reload clears the row
 * list and runs Load on a thread-pool thread. Load fetches levels and elevation mappings, then
 * hands BuildLevels to the panel's dispatcher, which groups views into rows and preselects a level
 * for each. The user adjusts rows through the level combo boxes, and ValidateAndApply turns every
 * row into a LevelAssignment before raising Completed. Changes to NextEnabled are posted through
 * the synchronization context captured with the view model and surface as the panel's Finished
 * event.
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
using PluginCore.RPC;

namespace Wizard
{
    public sealed partial class LevelMappingPanel : UserControl, IPanelView, INotifyChanged
    {
        /// <summary>
        /// Wires the view model's change notifications to OnViewModelChanged, so each NextEnabled
        /// change is forwarded as Finished.
        /// </summary>
        public LevelMappingPanel()
        {
            InitializeComponent();
            SetDataContext(new LevelMappingViewModel());
            GetViewModel().AddViewChangedHandler(OnViewModelChanged);
        }

        public LevelMappingViewModel GetViewModel()
        {
            return (LevelMappingViewModel)base.DataContext;
        }

        public void SetDataContext(LevelMappingViewModel viewModel)
        {
            base.DataContext = viewModel;
        }

        /// <summary>
        /// Passes through to the view model; Load and BuildLevels read their mapping source,
        /// template bytes and offset from it, so it must be set before Reload.
        /// </summary>
        public ExportSettings Options
        {
            get
            {
                return GetViewModel().Options;
            }
            set
            {
                GetViewModel().Options = value;
            }
        }

        public event ChangedHandler Completed;

        public event EventHandler Finished;

        public void OnInitialized()
        {
        }

        /// <summary>
        /// Does nothing when no Completed handler is attached. Rows whose selection is the last
        /// entry of their level list must have non-blank new-level text; if any lack it, their
        /// names are listed in a message box and Completed is not raised.
        /// </summary>
        public void ValidateAndApply()
        {
            if (Completed != null)
            {
                TrackedList<LevelRow> list = GetViewModel().List;
                List<LevelRow> missing = list.Where(delegate (LevelRow x)
                    {
                        if (x.CalbedexLevelIndex == x.CalbedexLevelList.Count - 1)
                        {
                            return string.IsNullOrWhiteSpace(x.NewLevelText);
                        }
                        return false;
                    })
                    .ToList();
                if (missing.Any())
                {
                    string text = "Plugin requires Luminaire Type Names for these 2D views:" + Environment.NewLine;
                    text = missing.Aggregate(text, (string x, LevelRow y) => x + "\t" + y.Name + Environment.NewLine);
                    MessageBox.Show(text, "Missing Type Name", MessageBoxButton.OK);
                }
                else
                {
                    // The mappings are rebuilt from scratch with one assignment per row, so
                    // entries from an earlier apply never remain.
                    GetViewModel()
                        .Options
                        .LevelMappings
                        .Clear();
                    foreach (LevelRow item in GetViewModel().List)
                    {
                        ExportSettings.LevelAssignment assignment = new ExportSettings.LevelAssignment
                        {
                            Key = item.Key
                        };
                        // A negative index means no level is selected; elevation and external id
                        // then stay null and only the new name is carried.
                        assignment.Elevation = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation : null);
                        assignment.ExternalId = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null);
                        // NewLevelText is trimmed without a null check, so every row needs
                        // non-null text; BuildLevels sets it for each row it creates.
                        assignment.NewLevelName = item.NewLevelText.Trim();
                        GetViewModel()
                            .Options
                            .LevelMappings
                            .Add(assignment);
                    }

                    Completed();
                }
            }
        }

        /// <summary>
        /// Setting List to null empties the rows until BuildLevels assigns a new list; the panel's
        /// Dispatcher is handed to Load as its state so the rows are built on the UI thread.
        /// </summary>
        public void Reload()
        {
            GetViewModel().List = null;
            ThreadPool.QueueUserWorkItem(GetViewModel().Load, base.Dispatcher);
        }

        public void OnClosed()
        {
        }

        public string Title => "Specify 2D Luminaire Schedule Options";

        public bool NextEnabled => GetViewModel().NextEnabled;

        public bool IsReady()
        {
            return CheckViews();
        }

        /// <summary>
        /// Returns true when views are not included or when no entry holds a view that
        /// LevelValidator accepts; a single accepted view makes it false.
        /// </summary>
        private bool CheckViews()
        {
            if (!Options.IncludeViews)
            {
                return true;
            }

            foreach (ExportSettings.LevelEntry item in Options.Entries)
            {
                if (item.View != null && LevelValidator.IsValidView(item.View))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs for each posted NextEnabled change; sender and args are null then, because the view
        /// model passes null for both.
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            EventHandler eventHandler = Finished;
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        /// <summary>
        /// Handles only combo boxes named cmbLevel whose data context is a LevelRow. A cleared
        /// selection (-1) is copied into the row but leaves CalbedexLevelText at its previous name.
        /// </summary>
        private void OnLevelSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            object obj = ((comboBox != null) ? comboBox.DataContext : null);
            LevelRow row = obj as LevelRow;
            if (row != null)
            {
                int selectedIndex = comboBox.SelectedIndex;
                string name = comboBox.Name;
                if (name == "cmbLevel")
                {
                    if (row.CalbedexLevelIndex != selectedIndex)
                    {
                        row.CalbedexLevelIndex = selectedIndex;
                    }

                    if (row.CalbedexLevelIndex >= 0)
                    {
                        row.CalbedexLevelText = row.CalbedexLevelList[selectedIndex].Name;
                    }
                }
            }
        }

        public sealed class LevelMappingViewModel : ViewModelBase, INotifyChanged
        {
            private bool nextEnabled;

            private TrackedList<LevelRow> list;

            /// <summary>
            /// Captures the synchronization context current when the view model is created, so
            /// notifications raised from Load's worker thread run on that context.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

            private EventHandler viewChanged;

            private ExportSettings options;

            public LevelMappingViewModel()
            {
            }

            /// <summary>
            /// Adds the handler without a lock: the combined delegate is stored only if viewChanged
            /// still holds the value read, and the loop retries with the fresh value when another
            /// thread changed it in between.
            /// </summary>
            public void AddViewChangedHandler(EventHandler handler)
            {
                EventHandler eventHandler = viewChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange(ref viewChanged, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            /// <summary>
            /// Mirrors AddViewChangedHandler with Delegate.Remove, using the same compare-and-retry
            /// loop.
            /// </summary>
            public void RemoveViewChangedHandler(EventHandler handler)
            {
                EventHandler eventHandler = viewChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
                    eventHandler = Interlocked.CompareExchange(ref viewChanged, value, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }

            public TrackedList<LevelRow> List
            {
                get
                {
                    return list;
                }
                set
                {
                    if (list != value)
                    {
                        list = value;
                        OnPropertyChanged("List");
                    }
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return nextEnabled;
                }
                set
                {
                    if (nextEnabled != value)
                    {
                        nextEnabled = value;
                        OnPropertyChanged("NextEnabled");
                        // Posting rather than invoking lets a change made on the thread pool reach
                        // viewChanged handlers through the captured context.
                        asyncOperation.Post(delegate
                        {
                            EventHandler eventHandler = viewChanged;
                            if (eventHandler != null)
                            {
                                eventHandler(null, null);
                            }
                        }, null);
                    }
                }
            }

            public ExportSettings Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                }
            }

            /// <summary>
            /// Runs on a thread-pool thread with the Dispatcher as state. NextEnabled is false
            /// while loading and true afterwards, and each change posts a notification.
            /// </summary>
            internal override void Load(object state)
            {
                LoadContext context = new LoadContext();
                context.owner = this;
                NextEnabled = false;
                context.viewLevels = new List<ViewLevel>();
                context.elevationNames = new Dictionary<double, string>();
                LevelMapping res = null;
                // A failure fetching the mapping is only traced; loading then goes on with no
                // levels and no elevation mappings, so every row later gets the create-new entry.
                try
                {
                    MappingSource mappingSource = Options.CreateMappingSource();
                    res = mappingSource.GetLevelMapping(Options.ProjectId, Options.ModelId);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                if (res?.Levels?.Count > 0)
                {
                    context.viewLevels = res.Levels.ToList();
                }

                if (res?.ElevationMappings != null)
                foreach (ResponseLevelsElevationMapping elevationMapping in res.ElevationMappings)
                {
                    // Keyed by elevation, so a later mapping at the same elevation overwrites an
                    // earlier one.
                    context.elevationNames[elevationMapping.Elevation] = elevationMapping.ExternalID;
                }

                // Levels without a usable elevation are dropped here, which keeps newLevels in the
                // same order and count as viewLevels; BuildLevels relies on that to use a
                // viewLevels index as a CalbedexLevelList index.
                context.viewLevels = context.viewLevels.Where((ViewLevel level) => level.Elevation.HasValue && !double.IsNaN(level.Elevation.Value)).ToList();
                context.newLevels = new List<CalbedexLevel>();
                foreach (ViewLevel viewLevel in context.viewLevels)
                {
                    if (viewLevel.Elevation.HasValue)
                    {
                        CalbedexLevel calbedexLevel = new CalbedexLevel();
                        calbedexLevel.ExternalID = viewLevel.ExternalID;
                        calbedexLevel.Name = viewLevel.Name;
                        calbedexLevel.Elevation = viewLevel.Elevation;
                        context.newLevels.Add(calbedexLevel);
                    }
                }

                // The template bytes decide how BuildLevels formats an elevation into a row key.
                context.templateBytes = Options.GetTemplateBytes();
                context.levelsByKey = new Dictionary<string, LevelRow>();
                InvokeOnDispatcher(state as Dispatcher, context.BuildLevels);
                NextEnabled = true;
            }

            /// <summary>
            /// Carries the data Load gathers on the worker thread into BuildLevels, which runs on
            /// the dispatcher and publishes the finished rows through owner.List.
            /// </summary>
            internal sealed class LoadContext
            {
                public LevelMappingViewModel owner;

                public byte[] templateBytes;

                /// <summary>
                /// Rows by formatted-elevation key; views whose elevations format to the same key
                /// share a single row.
                /// </summary>
                public Dictionary<string, LevelRow> levelsByKey;

                public List<CalbedexLevel> newLevels;

                public Dictionary<double, string> elevationNames;

                public List<ViewLevel> viewLevels;

                internal void BuildLevels()
                {
                    List<ExportSettings.LevelEntry> entries = owner.Options.Entries;
                    IEnumerable<ExportSettings.LevelEntry> source = entries.Where(delegate (ExportSettings.LevelEntry x)
                    {
                        if (x.View != null)
                        {
                            return LevelValidator.IsValidView(x.View);
                        }

                        return false;
                    });

                    foreach (Tekla.Structures.Drawing.View view in source.Select((ExportSettings.LevelEntry x) => x.View).ToList())
                    {
                        // Z is rounded to two decimals before Units.Convert, and the key is the
                        // converted value formatted with the template bytes; the first view seen
                        // for a key supplies the row's name.
                        double elevation = Units.Convert(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        string key = TextFormatter.Format(elevation, templateBytes);
                        if (!levelsByKey.TryGetValue(key, out var value))
                        {
                            // Only the row elevation includes Offset.Y, not the key, so level
                            // matching below uses the offset value. For example, a converted
                            // elevation of 3.0 with Offset.Y 0.5 gives a row elevation of 3.5.
                            double rowElevation = elevation + owner.Options.Offset.Y;
                            LevelRow row = new LevelRow();
                            row.Elevation = rowElevation;
                            row.CalbedexLevelIndex = -1;
                            row.CalbedexLevelList = new List<CalbedexLevel>();
                            row.Name = view.Name;
                            row.Key = key;
                            value = row;
                            // Every row gets the same CalbedexLevel objects, in viewLevels order.
                            value.CalbedexLevelList.AddRange(newLevels);
                            // For a view named Plan A at 3.5 this gives Plan A; 3.500 - (Create
                            // New View Level), used as both the displayed Tekla name and the
                            // default new-level text.
                            value.NewLevelText = (value.TeklaLevelName = value.Name + "; " + value.Elevation.ToString("f3", CultureInfo.InvariantCulture) + " - (Create New View Level)");
                            levelsByKey.Add(value.Key, value);
                        }
                    }

                    foreach (LevelRow row in levelsByKey.Values.OrderBy((LevelRow x) => x.Elevation))
                    {
                        // Finds the elevation mapping closest to the row that lies strictly within
                        // 0.01 of it; its external id, if any, takes priority over the nearest
                        // level.
                        double bestDistance = 0.01;
                        string externalId = null;
                        foreach (KeyValuePair<double, string> elevationName in elevationNames)
                        {
                            double distance = Math.Abs(elevationName.Key - row.Elevation);
                            if (distance < bestDistance)
                            {
                                bestDistance = distance;
                                externalId = elevationName.Value;
                            }
                        }

                        // In the same pass, tracks the nearest level strictly within 0.2, while a
                        // level whose ExternalID equals the mapped id is selected directly; when
                        // several match, the last one wins.
                        int nearestIndex = -1;
                        double nearestDistance = 0.2;
                        for (int i = 0; i < viewLevels.Count; i++)
                        {
                            ViewLevel viewLevel = viewLevels[i];
                            double? levelElevation = viewLevel.Elevation;
                            double levelDistance = Math.Abs(levelElevation.Value - row.Elevation);
                            if (levelDistance < nearestDistance)
                            {
                                nearestIndex = i;
                                nearestDistance = levelDistance;
                            }

                            if (viewLevels[i].ExternalID == externalId)
                            {
                                row.CalbedexLevelIndex = i;
                            }
                        }

                        // Example: a row at 3.0, a mapping at 2.995 with id A (distance 0.005),
                        // and levels at 2.9 and 3.15 where the second has id A. The nearest is
                        // index 0, but index 1 stays selected because its id matched.
                        if (nearestIndex >= 0)
                        {
                            if (row.CalbedexLevelIndex < 0)
                            {
                                row.CalbedexLevelIndex = nearestIndex;
                            }
                        }
                        else
                        {
                            // With no level within 0.2, a create-new entry is appended to this
                            // row's list only, and it is chosen unless an id match already
                            // selected a level.
                            row.CalbedexLevelList.Add(new CalbedexLevel
                            {
                                Name = "Create New View Level",
                                ExternalID = null,
                                Elevation = null
                            });
                            if (row.CalbedexLevelIndex < 0)
                            {
                                row.CalbedexLevelIndex = row.CalbedexLevelList.Count - 1;
                            }
                        }

                        // Both branches leave the index non-negative, so this lookup is in range.
                        row.CalbedexLevelText = row.CalbedexLevelList[row.CalbedexLevelIndex].Name;
                    }

                    // Assigning List raises PropertyChanged, replacing the null set by Reload with
                    // rows sorted by elevation.
                    owner.List = new TrackedList<LevelRow>(levelsByKey.Values.OrderBy((LevelRow x) => x.Elevation).ToList());
                }
            }
        }
    }
}

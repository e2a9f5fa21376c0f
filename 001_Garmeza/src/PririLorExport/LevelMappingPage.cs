/*
 * Builds and applies a mapping between drawing-view levels and the levels of a target project in a
 * WPF wizard page. The page's RefreshAsync clears the list and queues the view model's
 * RefreshAsync on the thread pool, which queries project levels through the API service and hands
 * a LoadContext to the dispatcher. LoadContext.BuildLevels then creates one DrawingLevel per
 * distinct view elevation and preselects the closest project level. ApplyMappings later refuses to
 * continue while any level is unmapped, or writes one ExportEntry per level into
 * Options.LevelEntries and raises Applied. Options must be set before a refresh, since both the
 * query and BuildLevels read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Drawing;

#pragma warning disable 0114 // allow "hiding" inherited member
#pragma warning disable 0108 // allow "hiding" inherited member

namespace PririLorExport
{
    public sealed class LevelMappingPage : System.Windows.Controls.UserControl, IExportPage, IViewModel, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        #region Internal Classes
        // MVVM Architecture Model
        public sealed class LevelMappingViewModel : ViewModelBase, IViewModel
        {
            #region Fields
            /// <summary>
            /// Created in the constructor, so it captures the synchronization context current on
            /// the constructing thread; RaiseChanged is posted through it even when NextEnabled
            /// changes on a worker thread.
            /// </summary>
            private System.ComponentModel.AsyncOperation asyncOperation;
            private bool nextEnabled;
            private ObservableList<DrawingLevel> list;
            private System.EventHandler changeHandlers;
            private ExportOptions options;
            #endregion

            #region Internal

            public LevelMappingViewModel()
            {
                asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);
            }

            /// <summary>
            /// Lock-free add: if another thread replaces changeHandlers between the read and the
            /// CompareExchange, the exchange returns the newer delegate and the loop retries the
            /// combine against it.
            /// </summary>
            public void AddChangeHandler(System.EventHandler handler)
            {
                System.EventHandler original;
                System.EventHandler current = changeHandlers;
                do
                {
                    original = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(original, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref changeHandlers, combined, original);
                }
                while ((object)current != original);
            }

            /// <summary>
            /// Same retry loop as AddChangeHandler, but removes the handler from the current
            /// invocation list.
            /// </summary>
            public void RemoveChangeHandler(System.EventHandler handler)
            {
                System.EventHandler original;
                System.EventHandler current = changeHandlers;
                do
                {
                    original = current;
                    System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(original, handler);
                    current = System.Threading.Interlocked.CompareExchange(ref changeHandlers, remaining, original);
                }
                while ((object)current != original);
            }

            public ObservableList<DrawingLevel> List
            {
                get
                {
                    return list;
                }
                set
                {
                    // Reference check so that reassigning the same list raises no property change.
                    if ((object)list == value)
                        return;
                    list = value;
                    OnPropertyChanged(StringTable.Get(-587961319));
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
                    // Raises nothing when the value is unchanged, so setting false twice posts
                    // only one notification.
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    OnPropertyChanged(StringTable.Get(-587961910));
                    // Page handlers are not called inline but posted, so they run on the context
                    // captured at construction rather than on the refresh worker thread.
                    asyncOperation.Post(RaiseChanged, null);
                }
            }

            public ExportOptions Options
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
            /// Runs on a thread-pool thread with the page's Dispatcher as its argument; NextEnabled
            /// is false for the whole load and becomes true only after BuildLevels has been handed
            /// to the dispatcher.
            /// </summary>
            internal override void RefreshAsync(object dispatcher)
            {
                LoadContext context = new LoadContext();
                context.ViewModel = this;
                NextEnabled = false;
                context.levels = new System.Collections.Generic.List<CandidateLevel>();
                context.elevationNames = new System.Collections.Generic.Dictionary<double, string>();

                // Query the levels of the target project
                LevelQueryResult result = null;
                // Any failure while creating the service or querying is written to the trace and
                // swallowed, leaving the empty lists, so every drawing level later gets the
                // placeholder entry.
                try
                {
                    ApiService api = Options.CreateApiService();
                    result = api.QueryLevels(Options.ProjectId, Options.ModelId);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                // With a null result or level list the null-propagating comparison is false and
                // levels stays the empty list.
                if (result?.GetLevels()?.Count > 0)
                {
                    context.levels = result.GetLevels().ToList();
                }
                if (result?.GetElevations() != null)
                foreach (ElevationEntry entry in result.GetElevations())
                {
                    // Keyed by elevation; when two entries share an elevation the later one
                    // overwrites the earlier name.
                    context.elevationNames[entry.GetElevation()] = entry.GetName();
                }

                // Only levels with a usable elevation can be matched
                context.levels = context.levels.Where(level => level.Elevation.HasValue && !double.IsNaN(level.Elevation.Value)).ToList();
                // Definitions are built from the filtered levels in the same order, and the
                // HasValue check is always true after the filter, so levelDefinitions[i] always
                // describes levels[i]; BuildLevels relies on this to use indexes from levels as
                // indexes into CalbedexLevelList.
                context.levelDefinitions = new System.Collections.Generic.List<CalbedexLevel>();
                foreach (CandidateLevel level in context.levels)
                {
                    if (level.Elevation.HasValue)
                    {
                        CalbedexLevel definition = new CalbedexLevel { ExternalID = level.GetExternalId(), Name = level.Name, Elevation = level.Elevation };
                        context.levelDefinitions.Add(definition);
                    }
                }
                // This key and the unshifted view elevation are the inputs to each level's source
                // ID, so the export offset does not change the ID.
                context.key = Options.GetChecksumKey();
                context.levelsByKey = new System.Collections.Generic.Dictionary<string, DrawingLevel>();
                // BuildLevels is passed through the page's Dispatcher, since it reads drawing
                // views and assigns the bound List.
                InvokeOnDispatcher(dispatcher as System.Windows.Threading.Dispatcher, context.BuildLevels);
                NextEnabled = true;
            }

            #endregion

            #region Private
            /// <summary>
            /// Posted callback; invokes every registered change handler with null sender and null
            /// arguments.
            /// </summary>
            private void RaiseChanged(object state)
            {
                LevelMappingViewModel sender = this;
                if (sender.changeHandlers != null)
                    sender.changeHandlers(null, null);
            }
            #endregion

            /// <summary>
            /// Carries the query results from the worker thread to BuildLevels; every field is
            /// filled in RefreshAsync before BuildLevels is invoked.
            /// </summary>
            internal sealed class LoadContext
            {
                public LevelMappingViewModel ViewModel;
                public System.Collections.Generic.List<CandidateLevel> levels;
                public System.Collections.Generic.Dictionary<double, string> elevationNames;
                public System.Collections.Generic.List<CalbedexLevel> levelDefinitions;
                public System.Collections.Generic.Dictionary<string, DrawingLevel> levelsByKey;
                public byte[] key;

                /// <summary>
                /// Turns the exported drawing views into DrawingLevel rows, then chooses a
                /// preselected project level for each row and publishes the rows sorted by
                /// elevation.
                /// </summary>
                internal void BuildLevels()
                {
                    // 1. Get the drawing views and other information to populate the drawing levels
                    System.Collections.Generic.List<ExportOptions.ExportItem> items = ViewModel.Options.Items;
                    // The static fields of LevelPredicates hold delegates created once from its
                    // Instance and reused on later calls.
                    System.Func<ExportOptions.ExportItem, bool> filter = LevelPredicates.optionFilter;
                    if (filter == null)
                    {
                        filter = LevelPredicates.Instance.HasView;
                        LevelPredicates.optionFilter = filter;
                    }
                    System.Collections.Generic.IEnumerable<ExportOptions.ExportItem> withViews = System.Linq.Enumerable.Where(items, filter);
                    System.Func<ExportOptions.ExportItem, View> selector = LevelPredicates.viewSelector;
                    if (selector == null)
                    {
                        selector = LevelPredicates.Instance.SelectView;
                        LevelPredicates.viewSelector = selector;
                    }
                    // Only items with a non-null view that Session.IsValidView accepts contribute
                    // a view.
                    System.Collections.Generic.List<View> views = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(withViews, selector));

                    foreach (View view in views)
                    {
                        // Get level info
                        double viewElev = Units.FromModelUnits(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        double elev = (ViewModel.Options.Offset.Y + viewElev);
                        // The ID comes from viewElev, so two views with the same rounded origin Z
                        // share one ID and only the first view creates a level, keeping that
                        // view's name.
                        string sourceID = ChecksumService.ComputeId(viewElev, key);
                        if (!levelsByKey.ContainsKey(sourceID))
                        {
                            DrawingLevel level = new DrawingLevel
                            {
                                Elevation = elev,
                                CalbedexLevelIndex = -1,
                                CalbedexLevelList = new System.Collections.Generic.List<CalbedexLevel>(),
                                Name = view.Name,
                                SourceId = sourceID
                            };
                            levelsByKey.Add(level.SourceId, level);
                            // Every level gets its own list holding all project level definitions
                            // in the same order as levels, so index i means the same project level
                            // in every row.
                            level.CalbedexLevelList.AddRange(levelDefinitions);
                            // The same display text seeds both the editable NewLevelText and
                            // TeklaLevelName; the elevation is formatted with the invariant
                            // culture so the text does not depend on the machine's locale.
                            level.NewLevelText = level.TeklaLevelName = $"{level.Name}{StringTable.Get(-587957308)}{level.Elevation.ToString(StringTable.Get(-587877403), CultureInfo.InvariantCulture)}{StringTable.Get(-587957293)}";
                        }
                    }

                    // 2. Populate Calbedex Levels in each level by finding best match in level elevation
                    foreach (DrawingLevel level in levelsByKey.Values.OrderBy(x => x.Elevation))
                    {
                        // Find closest standard level matched to Tekla level by elevation
                        double levelElevDiff = 0.01;
                        String closestMatchStandardLevel = null;
                        foreach (KeyValuePair<double, string> standard in elevationNames)
                        {
                            double elevDiff = Math.Abs(standard.Key - level.Elevation);
                            if (elevDiff < levelElevDiff)
                            {
                                levelElevDiff = elevDiff;
                                closestMatchStandardLevel = standard.Value;
                            }
                        }

                        // Find closest Calbedex Level Match for this Tekla level, either to a standard level or elevation
                        double closestMatchDiff = 0.2; // A match must be close within this tolerance
                        int closestMatchIndex = -1;
                        for (int i = 0; i < levels.Count; i++)
                        {
                            CandidateLevel calbedexLevel = levels[i];
                            double difference = Math.Abs(calbedexLevel.Elevation.Value - level.Elevation);
                            if (difference < closestMatchDiff)
                            {
                                closestMatchIndex = i;
                                closestMatchDiff = difference;
                            }

                            // Always try to match to standard level first
                            if (levels[i].GetExternalId() == closestMatchStandardLevel)
                            {
                                level.CalbedexLevelIndex = i;
                            }
                        }

                        // Always choose any found Calbedex level elevation match even if not matched to standard level
                        if (closestMatchIndex >= 0)
                        {
                            // An index already set by the standard-level match takes priority over
                            // the elevation match.
                            if (level.CalbedexLevelIndex < 0)
                                level.CalbedexLevelIndex = closestMatchIndex;
                        }
                        else
                        {
                            // If no Calbedex level elevation match is found, add a placeholder entry and select it
                            level.CalbedexLevelList.Add(new CalbedexLevel
                            {
                                Name = StringTable.Get(-587957286),
                                ExternalID = null,
                                Elevation = null
                            });
                            if (level.CalbedexLevelIndex < 0)
                                level.CalbedexLevelIndex = level.CalbedexLevelList.Count - 1; // Last index
                        }
                        // By here CalbedexLevelIndex is never negative: either a match or the
                        // placeholder index was assigned above.
                        level.CalbedexLevelText = level.CalbedexLevelList[level.CalbedexLevelIndex].Name;
                    }

                    // Ascending elevation order; assigning List raises the property change that
                    // refreshes the bound view.
                    ViewModel.List = new ObservableList<DrawingLevel>(levelsByKey.Values.OrderBy(LevelPredicates.elevationOrder ?? (LevelPredicates.elevationOrder = new System.Func<DrawingLevel, double>(LevelPredicates.Instance.LevelElevation))).ToList());
                }
            }

            /// <summary>
            /// Holds the instance methods used as cached delegates for filtering, selecting and
            /// ordering in BuildLevels.
            /// </summary>
            [System.Serializable]
            internal sealed class LevelPredicates
            {
                public static System.Func<CandidateLevel, bool> levelFilter;
                public static System.Func<ExportOptions.ExportItem, bool> optionFilter;
                public static System.Func<ExportOptions.ExportItem, View> viewSelector;
                public static System.Func<DrawingLevel, double> elevationKey;
                public static System.Func<DrawingLevel, double> elevationOrder;
                public static readonly LevelPredicates Instance = new LevelPredicates();

                /// <summary>
                /// Filters export items down to those with a view that the session reports as
                /// valid.
                /// </summary>
                internal bool HasView(ExportOptions.ExportItem item)
                {
                    return item.View != null && Session.IsValidView(item.View);
                }

                internal View SelectView(ExportOptions.ExportItem item)
                {
                    return item.View;
                }

                internal double ElevationOf(DrawingLevel level)
                {
                    return level.Elevation;
                }

                internal double LevelElevation(DrawingLevel level)
                {
                    return level.Elevation;
                }
            }
        }

        /// <summary>
        /// Holds the cached unmapped-level filter used by ApplyMappings.
        /// </summary>
        [System.Serializable]
        private sealed class UnmappedPredicates
        {
            public static System.Func<DrawingLevel, bool> unmappedFilter;
            public static System.Func<String, DrawingLevel, String> messageBuilder;
            public static readonly UnmappedPredicates Instance = new UnmappedPredicates();

            /// <summary>
            /// A level counts as unmapped when the selected entry is the last one in its list and
            /// the level text is empty or whitespace; with the placeholder appended, selecting the
            /// placeholder and clearing the text makes a row unmapped.
            /// </summary>
            internal bool IsUnmapped(DrawingLevel level)
            {
                return ((level.CalbedexLevelIndex == level.CalbedexLevelList.Count - 1) && string.IsNullOrWhiteSpace(level.NewLevelText));
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Set by InitializeComponent so the XAML is loaded at most once.
        /// </summary>
        private bool contentLoaded;
        private System.EventHandler changedHandlers;
        private AppliedHandler appliedHandlers;
        #endregion

        #region System.Windows.Controls.UserControl members
        /// <summary>
        /// The view model is created here, on the thread constructing the page, so its posted
        /// notifications return to that thread; the page forwards them as NextEnabledChanged.
        /// </summary>
        public LevelMappingPage()
        {
            InitializeComponent();
            SetViewModel(new LevelMappingViewModel());
            GetViewModel().AddChangeHandler(new System.EventHandler(OnViewModelChanged));
        }

        #endregion

        #region Internal

        /// <summary>
        /// Casts DataContext; if the DataContext is replaced with another type this cast throws.
        /// </summary>
        public LevelMappingViewModel GetViewModel()
        {
            return (LevelMappingViewModel)DataContext;
        }

        public void SetViewModel(LevelMappingViewModel dataContext)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// Must be assigned before RefreshAsync, which reads the project, model, offset, items and
        /// checksum key from these options.
        /// </summary>
        public ExportOptions Options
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

        /// <summary>
        /// Lock-free add and remove with the same CompareExchange retry as the view model's change
        /// handlers.
        /// </summary>
        public event AppliedHandler Applied
        {
            add
            {
                AppliedHandler original;
                AppliedHandler current = appliedHandlers;
                do
                {
                    original = current;
                    AppliedHandler combined = (AppliedHandler)System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref appliedHandlers, combined, original);
                }
                while ((object)current != original);
            }
            remove
            {
                AppliedHandler original;
                AppliedHandler current = appliedHandlers;
                do
                {
                    original = current;
                    AppliedHandler remaining = (AppliedHandler)System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref appliedHandlers, remaining, original);
                }
                while ((object)current != original);
            }
        }

        /// <summary>
        /// Fired through OnViewModelChanged whenever the view model's NextEnabled value changes.
        /// </summary>
        public event System.EventHandler NextEnabledChanged
        {
            add
            {
                System.EventHandler original;
                System.EventHandler current = changedHandlers;
                do
                {
                    original = current;
                    System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref changedHandlers, combined, original);
                }
                while ((object)current != original);
            }
            remove
            {
                System.EventHandler original;
                System.EventHandler current = changedHandlers;
                do
                {
                    original = current;
                    System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref changedHandlers, remaining, original);
                }
                while ((object)current != original);
            }
        }

        /// <summary>
        /// Does nothing at all, not even updating the options, when no Applied handler is
        /// registered.
        /// </summary>
        public void ApplyMappings()
        {
            if (appliedHandlers != null)
            {
                // Check if any Tekla levels don't have a Calbedex level assigned and block exit with msg
                ObservableList<DrawingLevel> levels = GetViewModel().List;
                System.Func<DrawingLevel, bool> filter = UnmappedPredicates.unmappedFilter;
                if (filter == null)
                {
                    filter = UnmappedPredicates.Instance.IsUnmapped;
                    UnmappedPredicates.unmappedFilter = filter;
                }
                // Collects every unmapped level so the message can name all of them at once
                // instead of stopping at the first.
                System.Collections.Generic.List<DrawingLevel> missingCalbedexLevels = levels.Where(filter).ToList();
                if (missingCalbedexLevels.Any())
                {
                    String message = StringTable.Get(-587957265) + Environment.NewLine;
                    message = missingCalbedexLevels.Aggregate(message, (current, level) => current + StringTable.Get(-587957318) + level.Name + Environment.NewLine);
                    // Returns after the message so the options stay unchanged and Applied is not
                    // raised while any level is unmapped.
                    _ = MessageBox.Show(message, StringTable.Get(-587913443), MessageBoxButton.OK);
                    return;
                }

                // Update plugin Options with level assignments
                GetViewModel().Options.LevelEntries.Clear();
                foreach (DrawingLevel tekla in GetViewModel().List)
                {
                    ExportOptions.ExportEntry level = new ExportOptions.ExportEntry { SourceId = tekla.SourceId };
                    // When the placeholder is selected both the elevation and the external ID come
                    // out null.
                    level.Elevation = tekla.CalbedexLevelIndex >= 0 ? tekla.CalbedexLevelList[tekla.CalbedexLevelIndex].Elevation : default;
                    level.ExternalId = tekla.CalbedexLevelIndex >= 0 ? tekla.CalbedexLevelList[tekla.CalbedexLevelIndex].ExternalID : null;
                    // The user-edited level text is stored with surrounding whitespace removed.
                    level.LevelName = tekla.NewLevelText.Trim();
                    GetViewModel().Options.LevelEntries.Add(level);
                }

                appliedHandlers();
            }
        }

        /// <summary>
        /// Clears the bound list first so the page shows no stale rows while the worker runs, then
        /// passes the page's Dispatcher as the work item's state for BuildLevels.
        /// </summary>
        public void RefreshAsync() // Force refresh
        {
            GetViewModel().List = null;
            System.Threading.ThreadPool.QueueUserWorkItem(GetViewModel().RefreshAsync, Dispatcher);
        }

        public void OnLoaded()
        {
        }

        public void OnUnloaded()
        {
        }

        public String Title
        {
            get
            {
                return StringTable.Get(-587957726);
            }
        }

        public Boolean NextEnabled
        {
            get
            {
                return GetViewModel().NextEnabled;
            }
        }

        /// <summary>
        /// Returns the result of CheckViews.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Boolean CanApply()
        {
            return CheckViews();
        }
        #endregion

        #region Private

        /// <summary>
        /// With ValidateViews off this always returns true; with it on, items without a view are
        /// skipped and the first item whose view Session.IsValidView accepts makes it return false.
        /// </summary>
        private bool CheckViews()
        {
            if (Options.ValidateViews)
            {
                foreach (ExportOptions.ExportItem entry in Options.Items)
                {
                    if (entry.View == default(View))
                        continue;
                    if (Session.IsValidView(entry.View))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Relays the view model's notification with its original sender and arguments to
        /// NextEnabledChanged subscribers.
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            EventHandler handlers = this.changedHandlers;
            if (handlers == null) return;
            handlers.Invoke(sender, e);
        }

        /// <summary>
        /// Keeps a row's selected index and displayed level name in step with its combo box; only
        /// the combo box whose Name equals the table entry is handled.
        /// </summary>
        private void OnLevelSelectionChanged(object o, SelectionChangedEventArgs e)
        {
            // Align Calbedex Level combobox choice with the Level text in TreeView
            if (o is ComboBox comboBox)
            {
                if (comboBox.DataContext is DrawingLevel level)
                {
                    int index = comboBox.SelectedIndex;
                    String name = comboBox.Name;
                    if (name == StringTable.Get(-587957706))
                    {
                        // Example: picking the third entry gives index 2, and the row's
                        // CalbedexLevelText becomes CalbedexLevelList[2].Name.
                        if (level.CalbedexLevelIndex != index)
                            level.CalbedexLevelIndex = index;
                        // SelectedIndex is -1 when the combo box has no selection; the row then
                        // keeps the index -1 and its old text.
                        if (level.CalbedexLevelIndex >= 0)
                            level.CalbedexLevelText = level.CalbedexLevelList[index].Name;
                    }
                }
            }
        }
        #endregion

        #region Generated Code

        /// <summary>
        /// Loads the page's XAML from the relative resource URI once; a second call returns at
        /// once.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded) return;
            contentLoaded = true;
            System.Uri resourceLocater = new Uri(StringTable.Get(-587957688), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            contentLoaded = true;
        }

        /// <summary>
        /// Called for connection points inside templates; case 1 attaches OnLevelSelectionChanged
        /// to each generated combo box, so every row's combo box reports its own selection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((System.Windows.Controls.ComboBox)(target)).SelectionChanged += OnLevelSelectionChanged;
                    break;
            }
        }
        #endregion
    }
}

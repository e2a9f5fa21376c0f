/*
 * Maps the level views chosen for export onto levels fetched from a level-mapping service, as one
 * wizard page. OnInitialize clears the view model's list and queues DoEverything on the thread
 * pool. DoEverything fetches the service levels in the background, then builds one LevelItem per
 * distinct view elevation on the UI dispatcher and preselects a level for each. Toggling the view
 * model's NextEnabled posts a notification that the page re-raises as NextRequested.
 * GetLayoutOptions checks the user's choices and writes them into Options.Mappings before raising
 * LevelChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace ExportWizard {
    /// <inheritdoc cref="UserControl" />
    /// <summary>
    /// Interaction logic for ViewLevelMappingCalbedex.xaml
    /// </summary>
    public sealed partial class LevelMappingPage : UserControl, IWizardPage, IWizardStep {

        public event LevelChangedHandler LevelChanged;
        public event EventHandler NextRequested;

        /// <summary>
        /// The view model is created here and kept as the DataContext, so every other member
        /// reaches it through GetViewModel.
        /// </summary>
        public LevelMappingPage() {
            InitializeComponent();
            SetViewModel(new LevelMappingViewModel());

            // The view model calls this handler each time NextEnabled changes, so the page raises
            // NextRequested both when loading starts and when it finishes.
            GetViewModel().AddLevelChangedHandler((sender, args) => {
                NextRequested?.Invoke(sender, args);
            });
        }

        /// <summary>
        /// The cast throws if something else replaces the DataContext with an object that is not a
        /// LevelMappingViewModel.
        /// </summary>
        public LevelMappingViewModel GetViewModel() => (LevelMappingViewModel)DataContext;

        public void SetViewModel(LevelMappingViewModel viewModel) => DataContext = viewModel;

        public AppState Options {
            get => GetViewModel().Options;
            set => GetViewModel().Options = value;
        }

        #region IWizardPage

        public string Title => UI.ViewLevelMapping;

        public bool NextEnabled => GetViewModel().NextEnabled;

        public void OnShow() {
        }

        /// <summary>
        /// Setting List to null empties the bound grid while the reload runs; the page's Dispatcher
        /// is passed as the work item's state so DoEverything can get back onto the UI thread.
        /// </summary>
        public void OnInitialize() {
            GetViewModel().List = null;
            ThreadPool.QueueUserWorkItem(GetViewModel().DoEverything, Dispatcher);
        }

        /// <summary>
        /// Does nothing unless LevelChanged has a subscriber. When any row fails the check below,
        /// it shows one message listing every failing row by name and leaves Mappings unchanged.
        /// </summary>
        public void GetLayoutOptions() {
            if (LevelChanged != null) {
                // A row fails when its selected index is the last entry of its level list and its
                // new-level text is empty or whitespace.
                var invalids = GetViewModel().List.Where(m => m.CalbedexLevelList.Count - 1 == m.CalbedexLevelIndex && string.IsNullOrWhiteSpace(m.NewLevelText)).ToList();
                if (invalids.Any()) {
                    var msg = LangSk.SelectOrAddALevelFor + Environment.NewLine;
                    msg = invalids.Aggregate(msg, (current, invalid) => current + (LangSk.For + invalid.Name + Environment.NewLine));
                    MessageBox.Show(msg, UI.Error, MessageBoxButton.OK);
                    return;
                }
                // Mappings is cleared and rebuilt from every row, so it always matches the current
                // list.
                GetViewModel().Options.Mappings.Clear();
                foreach (var model in GetViewModel().List) {
                    // A negative index gives null elevation and ID; the appended placeholder entry
                    // also carries null for both.
                    GetViewModel().Options.Mappings.Add(new AppState.MappingRow {
                        TeklaLevelKey = model.Key,
                        TeklaLevelElevation = model.CalbedexLevelIndex >= 0 ? model.CalbedexLevelList[model.CalbedexLevelIndex].Elevation : null,
                        CalbedexLevelExternalID = model.CalbedexLevelIndex >= 0 ? model.CalbedexLevelList[model.CalbedexLevelIndex].ExternalID : null,
                        CalbedexLevelName = model.NewLevelText.Trim(),
                    });
                }

                LevelChanged.Invoke();
            }
        }

        public void OnHide() {
        }

        /// <summary>
        /// Finishing is allowed only when level export is off or no selected view is a level view.
        /// </summary>
        public bool CanFinish() {
            return HasNoLevelViews();
        }

        #endregion

        /// <summary>
        /// Views whose View is null are skipped, so a list of only null views also counts as having
        /// no level views.
        /// </summary>
        bool HasNoLevelViews() {
            if (!Options.ExportLevels) {
                return true;
            }
            foreach (var entry in Options.Views) {
                if (entry.View == null) {
                    continue;
                }
                if (ViewChecks.IsLevelView(entry.View)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the combo box named MyLevelCombobox is handled; selection changes from any other
        /// sender or data context are ignored.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantAssignment")]
        void OnLevelSelectionChanged(object sender, SelectionChangedEventArgs e) {
            var comboBox = sender as ComboBox;
            if (comboBox == null) {
                return;
            }
            var model = comboBox.DataContext as LevelItem;
            if (model == null) {
                return;
            }
            var levelIndex = comboBox.SelectedIndex;
            switch (comboBox.Name) {
                case "MyLevelCombobox":
                    if (model.CalbedexLevelIndex != levelIndex) {
                        model.CalbedexLevelIndex = levelIndex;
                    }
                    // The row's displayed text is copied from the list only when the new index is
                    // greater than zero.
                    if (model.CalbedexLevelIndex > 0) {
                        model.CalbedexLevelText = model.CalbedexLevelList[levelIndex].Name;
                    }

                    break;
            }
        }

        /// <summary>
        /// Holds the rows and the Next state for the page and loads the rows in DoEverything.
        /// </summary>
        public sealed class LevelMappingViewModel : ViewModelBase, IWizardStep {

            bool _nextEnabled;
            ObservableList<LevelItem> _list;
            EventHandler _levelChanged;
            AppState _options;
            /// <summary>
            /// Created with the synchronization context current at construction, so posts made from
            /// the worker thread run there.
            /// </summary>
            readonly AsyncOperation _asyncOperation = AsyncOperationManager.CreateOperation(null);

            public void AddLevelChangedHandler(EventHandler handler) {
                _levelChanged += handler;
            }

            public void RemoveLevelChangedHandler(EventHandler handler) {
                _levelChanged -= handler;
            }

            /// <summary>
            /// Raises a change notification only when a different list instance is assigned.
            /// </summary>
            public ObservableList<LevelItem> List {
                get => _list;
                set {
                    if (_list == value) {
                        return;
                    }
                    _list = value;
                    OnPropertyChanged(ResourceLookup.GetString(-697956960));
                }
            }

            public bool NextEnabled {
                get => _nextEnabled;
                set {
                    if (_nextEnabled == value) {
                        return;
                    }
                    _nextEnabled = value;
                    OnPropertyChanged(ResourceLookup.GetString(-697958290));
                    // The handler is posted instead of being called directly, because this setter
                    // also runs on the thread-pool thread inside DoEverything.
                    _asyncOperation.Post(state => {
                        _levelChanged?.Invoke(null, null);
                    }, null);
                }
            }

            public AppState Options {
                get => _options;
                set => _options = value;
            }

            /// <summary>
            /// Runs on a worker thread; the state must be the page's Dispatcher.
            /// </summary>
            internal override void DoEverything(object state) {
                NextEnabled = false;
                var viewLevels = new List<ViewLevel>();
                var externalIdsByElevation = new Dictionary<double, string>();
                LevelMapping levelMapping = null;
                // Any service failure is only traced, so loading goes on with no levels and no
                // stored mappings, and every row gets the placeholder entry.
                try {
                    var service = Options.GetLevelMappingService();
                    levelMapping = service.GetLevelMapping(Options.ProjectId, Options.FileId);
                } catch (Exception ex) {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                if (levelMapping?.Levels?.Count > 0) {
                    viewLevels = levelMapping.Levels.ToList();
                }
                // When two stored mappings share an elevation, the later one overwrites the
                // earlier.
                if (levelMapping?.ElevationMappings != null)
                foreach (var elevationMapping in levelMapping.ElevationMappings) {
                    externalIdsByElevation[elevationMapping.Elevation] = elevationMapping.ExternalID;
                }
                // Levels with no elevation or a NaN elevation are dropped. Because levelInfos is
                // then built from this same filtered list in the same order, an index into
                // viewLevels equals the index of the same level in each row's level list.
                viewLevels = viewLevels.Where(level => level.Elevation.HasValue && !double.IsNaN(level.Elevation.Value)).ToList();

                var levelInfos = new List<LevelInfo2>();
                foreach (var level in viewLevels) {
                    if (level.Elevation.HasValue) {
                        levelInfos.Add(new LevelInfo2 {
                            ExternalID = level.ExternalID,
                            Name = level.Name,
                            Elevation = level.Elevation,
                        });
                    }
                }
                var keyBytes = Options.GetKeyBytes();
                var mappingsByKey = new Dictionary<string, LevelItem>();

                // Views are read on the UI thread; the level data gathered above is only read
                // inside the callback.
                InvokeOnDispatcher(state as Dispatcher, () => {
                    var views = Options.Views
                        .Where(entry => entry.View != null && ViewChecks.IsLevelView(entry.View))
                        .Select(entry => entry.View)
                        .ToList();

                    foreach (var view in views) {
                        // Z is rounded to two decimals before conversion, so views whose origins
                        // differ by less than that rounding get the same key.
                        var elevation = UnitConverter.FromModelUnits(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        var key = KeyBuilder.Build(elevation, keyBytes);
                        // The first view seen for a key becomes the row; later views with the same
                        // key are skipped.
                        if (mappingsByKey.TryGetValue(key, out var item)) {
                            continue;
                        }
                        // The row's elevation includes the Y offset, but the key above was built
                        // without it.
                        item = new LevelItem {
                            Elevation = elevation + Options.Offset.Y,
                            CalbedexLevelIndex = -1,
                            CalbedexLevelList = new List<LevelInfo2>(),
                            Name = view.Name,
                            Key = key,
                        };
                        item.CalbedexLevelList.AddRange(levelInfos);
                        item.NewLevelText = item.TeklaLevelName = string.Concat(
                            item.Name,
                            ResourceLookup.GetString(-697944267),
                            item.Elevation.ToString(ResourceLookup.GetString(-697939433), CultureInfo.InvariantCulture),
                            ResourceLookup.GetString(-697944306));
                        mappingsByKey.Add(item.Key, item);
                    }

                    // Rows are visited in ascending elevation.
                    foreach (var item in mappingsByKey.Values.OrderBy(m => m.Elevation)) {
                        // A stored mapping is used only if it lies strictly within 0.01 of the
                        // row's elevation; the closest one wins.
                        var closestMappedDistance = 0.01;
                        string mappedExternalId = null;
                        foreach (var pair in externalIdsByElevation) {
                            var distance = Math.Abs(pair.Key - item.Elevation);
                            if (distance < closestMappedDistance) {
                                closestMappedDistance = distance;
                                mappedExternalId = pair.Value;
                            }
                        }

                        // For example, a row at 3.0 with levels at 2.9 and 3.15 selects 2.9
                        // (distance 0.1); with no level strictly within 0.2, none is nearest.
                        var nearestIndex = -1;
                        var nearestDistance = 0.2;
                        for (var i = 0; i < viewLevels.Count; i++) {
                            var distance = Math.Abs(viewLevels[i].Elevation.Value - item.Elevation);
                            if (distance < nearestDistance) {
                                nearestIndex = i;
                                nearestDistance = distance;
                            }
                            // A level whose ID matches the stored mapping takes priority over the
                            // nearest level; if several match, the last one wins.
                            if (viewLevels[i].ExternalID == mappedExternalId) {
                                item.CalbedexLevelIndex = i;
                            }
                        }

                        if (nearestIndex >= 0) {
                            if (item.CalbedexLevelIndex < 0) {
                                item.CalbedexLevelIndex = nearestIndex;
                            }
                        } else {
                            // With no nearby level, a placeholder entry is appended to this row's
                            // list only, and it is selected unless a stored mapping already chose
                            // a level.
                            item.CalbedexLevelList.Add(new LevelInfo2 {
                                Name = ResourceLookup.GetString(-697944313),
                                ExternalID = null,
                                Elevation = null,
                            });
                            if (item.CalbedexLevelIndex < 0) {
                                item.CalbedexLevelIndex = item.CalbedexLevelList.Count - 1;
                            }
                        }
                        // By this point the index is never negative, because either the nearest
                        // level or the placeholder was chosen.
                        item.CalbedexLevelText = item.CalbedexLevelList[item.CalbedexLevelIndex].Name;
                    }

                    // Assigning a new list replaces the whole collection at once, so the bound
                    // view refreshes in one step.
                    List = new ObservableList<LevelItem>(mappingsByKey.Values.OrderBy(m => m.Elevation).ToList());
                });

                // Set after the dispatcher callback returns, which posts the notification that
                // becomes NextRequested.
                NextEnabled = true;
            }
        }
    }
}

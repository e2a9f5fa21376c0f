namespace ChangeSummary {

    public sealed class LevelMappingView : System.Windows.Controls.UserControl, IDrawingView, IViewModel, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SavedHandler applied;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler nextEnabledChanged;

        private bool contentLoaded;

        public LevelMappingView() {
            this.InitializeComponent();
            this.SetViewModel(new LevelMappingView.LevelMappingViewModel());
            this.GetViewModel().AddNextEnabledChangedHandler(new System.EventHandler(this.OnViewModelNextEnabledChanged));
        }

        public LevelMappingView.LevelMappingViewModel GetViewModel() {
            return ((LevelMappingView.LevelMappingViewModel)(this.DataContext));
        }

        public void SetViewModel(LevelMappingView.LevelMappingViewModel viewModel) {
            this.DataContext = viewModel;
        }

        public DrawingPackage Options {
            get {
                return this.GetViewModel().Options;
            }
            set {
                LevelMappingView.LevelMappingViewModel viewModel = this.GetViewModel();
                DrawingPackage package = value;
                viewModel.Options = package;
            }
        }

        public event SavedHandler Applied {
            add {
                SavedHandler current = this.applied;
                SavedHandler original;
                do {
                    original = current;
                    SavedHandler combined = ((SavedHandler)(System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.applied, combined, original);
                } while ((current != original));
            }
            remove {
                SavedHandler current = this.applied;
                SavedHandler original;
                do {
                    original = current;
                    SavedHandler remaining = ((SavedHandler)(System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.applied, remaining, original);
                } while ((current != original));
            }
        }

        public event System.EventHandler NextEnabledChanged {
            add {
                System.EventHandler current = this.nextEnabledChanged;
                System.EventHandler original;
                do {
                    original = current;
                    System.EventHandler combined = ((System.EventHandler)(System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.nextEnabledChanged, combined, original);
                } while ((current != original));
            }
            remove {
                System.EventHandler current = this.nextEnabledChanged;
                System.EventHandler original;
                do {
                    original = current;
                    System.EventHandler remaining = ((System.EventHandler)(System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.nextEnabledChanged, remaining, original);
                } while ((current != original));
            }
        }

        public void OnViewLoaded() {
        }

        public void ValidateAndApply() {
            if ((this.applied != null)) {
                System.Collections.Generic.List<LevelItem> unusedLevels = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(this.GetViewModel().List, FilterCache.LevelFilter ?? (FilterCache.LevelFilter = new System.Func<LevelItem, bool>(FilterCache.Instance.IsUnusedNewLevel))));
                if (System.Linq.Enumerable.Any(unusedLevels)) {
                    string message = StringTable.GetString(2141022685) + System.Environment.NewLine;
                    message = System.Linq.Enumerable.Aggregate(unusedLevels, message, (string text, LevelItem level) => text + StringTable.GetString(2141022472) + level.Name + System.Environment.NewLine);
                    System.Windows.MessageBox.Show(message, StringTable.GetString(2140942917), System.Windows.MessageBoxButton.OK);
                }
                else {
                    this.GetViewModel().Options.Files.Clear();
                    foreach (LevelItem level in this.GetViewModel().List) {
                        DrawingPackage.UploadFile file = new DrawingPackage.UploadFile() {FileName = level.dhw};
                        file.Size = ((level.CalbedexLevelIndex < 0) 
                                    ? default(double?) 
                                    : level.CalbedexLevelList[level.CalbedexLevelIndex].Elevation);
                        file.FilePath = ((level.CalbedexLevelIndex >= 0) 
                                    ? level.CalbedexLevelList[level.CalbedexLevelIndex].ExternalID
                                    : null);
                        file.FileId = level.NewLevelText.Trim();
                        this.GetViewModel().Options.Files.Add(file);
                    }
                    this.applied();
                }
            }
        }

        public void LoadLevelsInBackground() {
            this.GetViewModel().List = null;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.GetViewModel().LoadLevels), this.Dispatcher);
        }

        public void OnViewUnloaded() {
        }

        public string Title {
            get {
                return StringTable.GetString(2141022688);
            }
        }

        public bool NextEnabled {
            get {
                return this.GetViewModel().NextEnabled;
            }
        }

        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public bool IsValid() {
            return this.AreViewsValid();
        }

        private bool AreViewsValid() {
            if ((Options.IsValid == false)) {
                return true;
            }
            foreach (DrawingPackage.DrawingEntry entry in Options.Entries) {
                if (((entry.DrawingView != null) 
                            && ModelUploader.iof(entry.DrawingView))) {
                    return false;
                }
            }
            return true;
        }

        private void OnViewModelNextEnabledChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.nextEnabledChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }

        private void OnCalbedexLevelSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
            LevelItem level = ((comboBox != null) ? comboBox.DataContext : null) as LevelItem;
            if ((level == null)) {
                return;
            }
            int selectedIndex = comboBox.SelectedIndex;
            if ((comboBox.Name != StringTable.GetString(2141022612))) {
                return;
            }
            if ((level.CalbedexLevelIndex != selectedIndex)) {
                level.CalbedexLevelIndex = selectedIndex;
            }
            if ((level.CalbedexLevelIndex > 0)) {
                level.CalbedexLevelText = level.CalbedexLevelList[selectedIndex].Name;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocator = new System.Uri(StringTable.GetString(2141022654), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this.contentLoaded = true;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            if ((connectionId == 1)) {
                ((System.Windows.Controls.ComboBox)(target)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnCalbedexLevelSelectionChanged);
            }
        }

        [System.Serializable()]
        private sealed class FilterCache {

            public static System.Func<LevelItem, bool> LevelFilter;

            public static System.Func<string, LevelItem, string> MessageBuilder;

            public static readonly LevelMappingView.FilterCache Instance = new LevelMappingView.FilterCache();

            internal bool IsUnusedNewLevel(LevelItem level) {
                return ((level.CalbedexLevelIndex 
                            == (level.CalbedexLevelList.Count - 1)) 
                            && string.IsNullOrWhiteSpace(level.NewLevelText));
            }
        }

        public sealed class LevelMappingViewModel : NotifyBase, IViewModel {

            private bool nextEnabled;

            private ObservableList<LevelItem> list;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private System.EventHandler nextEnabledChanged;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private DrawingPackage options;

            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);

            public LevelMappingViewModel() {
            }

            public void AddNextEnabledChangedHandler(System.EventHandler handler) {
                System.EventHandler current = this.nextEnabledChanged;
                System.EventHandler original;
                do {
                    original = current;
                    System.EventHandler combined = ((System.EventHandler)(System.Delegate.Combine(original, handler)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.nextEnabledChanged, combined, original);
                } while ((current != original));
            }

            public void RemoveNextEnabledChangedHandler(System.EventHandler handler) {
                System.EventHandler current = this.nextEnabledChanged;
                System.EventHandler original;
                do {
                    original = current;
                    System.EventHandler remaining = ((System.EventHandler)(System.Delegate.Remove(original, handler)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.nextEnabledChanged, remaining, original);
                } while ((current != original));
            }

            public ObservableList<LevelItem> List {
                get {
                    return this.list;
                }
                set {
                    if ((this.list == value)) {
                        return;
                    }
                    this.list = value;
                    this.__na7d519ae16e7af069145f3bb(StringTable.GetString(2141027311));
                }
            }

            public bool NextEnabled {
                get {
                    return this.nextEnabled;
                }
                set {
                    if ((this.nextEnabled == value)) {
                        return;
                    }
                    this.nextEnabled = value;
                    this.__na7d519ae16e7af069145f3bb(StringTable.GetString(2141028152));
                    this.asyncOperation.Post(new System.Threading.SendOrPostCallback(this.RaiseNextEnabledChanged), null);
                }
            }

            public DrawingPackage Options {
                get {
                    return this.options;
                }
                set {
                    this.options = value;
                }
            }

            internal override void LoadLevels(object dispatcher) {
                LevelMappingView.LevelMappingViewModel.LoadContext context = new LevelMappingView.LevelMappingViewModel.LoadContext();
                context.Owner = this;
                this.NextEnabled = false;
                context.TeklaLevels = new System.Collections.Generic.List<TeklaLevel>();
                context.ElevationNames = new System.Collections.Generic.Dictionary<double, string>();
                LevelQuery query = null;
                try {
                    ExportService exportService = Options.CreateReference();
                    query = exportService.__ne2a578c79daa7b151ad8eb79(Options.NextSheetNumber, Options.NextPageNumber);
                } catch (System.Exception ex) {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                if (((query?.fzv()?.Count ?? 0) > 0)) {
                    context.TeklaLevels = System.Linq.Enumerable.ToList(query.fzv());
                }
                if (query?.fzx() != null)
                foreach (LevelEntry entry in query.fzx()) {
                    context.ElevationNames[entry.jpu()] = entry.jpw();
                }
                context.TeklaLevels = System.Linq.Enumerable.ToList(
                            System.Linq.Enumerable.Where(context.TeklaLevels, Filters.HasElevationFilter ?? (Filters.HasElevationFilter = new System.Func<TeklaLevel, bool>(Filters.Instance.HasElevationValue))));
                context.CalbedexLevels = new System.Collections.Generic.List<CalbedexLevel>();
                foreach (TeklaLevel teklaLevel in context.TeklaLevels) {
                    if (teklaLevel.rsl.HasValue) {
                        CalbedexLevel calbedexLevel = new CalbedexLevel();
                        calbedexLevel.ExternalID = teklaLevel.eiw();
                        calbedexLevel.Name = teklaLevel.Name;
                        calbedexLevel.Elevation = teklaLevel.rsl;
                        context.CalbedexLevels.Add(calbedexLevel);
                    }
                }
                context.SettingsBytes = Options.GetContentBytes();
                context.LevelsByKey = new System.Collections.Generic.Dictionary<string, LevelItem>();
                base.__nac5c0dbac22963aaa051163b(dispatcher as System.Windows.Threading.Dispatcher, new System.Action(context.BuildLevels));
                this.NextEnabled = true;
            }

            private void RaiseNextEnabledChanged(object state) {
                System.EventHandler handler = this.nextEnabledChanged;
                if ((handler != null)) {
                    handler(null, null);
                }
            }

            internal sealed class LoadContext {

                public LevelMappingView.LevelMappingViewModel Owner;

                public byte[] SettingsBytes;

                public System.Collections.Generic.Dictionary<string, LevelItem> LevelsByKey;

                public System.Collections.Generic.List<CalbedexLevel> CalbedexLevels;

                public System.Collections.Generic.Dictionary<double, string> ElevationNames;

                public System.Collections.Generic.List<TeklaLevel> TeklaLevels;

                internal void BuildLevels() {
                    System.Collections.Generic.IEnumerable<DrawingPackage.DrawingEntry> entries = System.Linq.Enumerable.Where(Owner.Options.Entries, Filters.ViewFilter ?? (Filters.ViewFilter = new System.Func<DrawingPackage.DrawingEntry, bool>(Filters.Instance.HasViewReference)));
                    System.Func<DrawingPackage.DrawingEntry, Tekla.Structures.Drawing.View> selector = Filters.ViewSelector;
                    if ((selector == null)) {
                        selector = new System.Func<DrawingPackage.DrawingEntry, Tekla.Structures.Drawing.View>(Filters.Instance.GetView);
                        Filters.ViewSelector = selector;
                    }
                    System.Collections.Generic.List<Tekla.Structures.Drawing.View> views = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(entries, selector));
                    foreach (Tekla.Structures.Drawing.View view in views) {
                        double elevation = ElevationRounder.fto(System.Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        string key = HashCalculator.jrp(elevation, SettingsBytes);
                        LevelItem level;
                        if ((LevelsByKey.TryGetValue(key, out level) == false)) {
                            double levelElevation = elevation + Owner.Options.ItemSettings.Y;
                            level = new LevelItem(){
                                    Elevation = levelElevation,
                                    CalbedexLevelIndex = -1,
                                    CalbedexLevelList = new System.Collections.Generic.List<CalbedexLevel>(),
                                    Name = view.Name,
                                    dhw = key
                                };
                            level.CalbedexLevelList.AddRange(CalbedexLevels);
                            level.NewLevelText = level.TeklaLevelName = level.Name + StringTable.GetString(2141022522) + level.Elevation.ToString(StringTable.GetString(2140972733), System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(2141022513);
                            LevelsByKey.Add(level.dhw, level);
                        }
                    }
                    foreach (LevelItem level in System.Linq.Enumerable.OrderBy(LevelsByKey.Values, (LevelItem item) => item.Elevation)) {
                        double closestIdDistance = 0.01;
                        string matchedId = null;
                        foreach (System.Collections.Generic.KeyValuePair<double, string> pair in ElevationNames) {
                            double distance = System.Math.Abs(pair.Key - level.Elevation);
                            if ((distance < closestIdDistance)) {
                                closestIdDistance = distance;
                                matchedId = pair.Value;
                            }
                        }
                        double closestDistance = 0.2;
                        int closestIndex = -1;
                        for (int index = 0; (index < TeklaLevels.Count); index++) {
                            TeklaLevel teklaLevel = TeklaLevels[index];
                            double? teklaElevation = teklaLevel.rsl;
                            double distance = System.Math.Abs(teklaElevation.Value - level.Elevation);
                            if ((distance < closestDistance)) {
                                closestIndex = index;
                                closestDistance = distance;
                            }
                            if ((TeklaLevels[index].eiw() == matchedId)) {
                                level.CalbedexLevelIndex = index;
                            }
                        }
                        if ((closestIndex >= 0)) {
                            if ((level.CalbedexLevelIndex < 0)) {
                                level.CalbedexLevelIndex = closestIndex;
                            }
                        }
                        else {
                            System.Collections.Generic.List<CalbedexLevel> calbedexLevels = level.CalbedexLevelList;
                            CalbedexLevel newLevel = new CalbedexLevel();
                            newLevel.Name = StringTable.GetString(2141022504);
                            newLevel.ExternalID = null;
                            newLevel.Elevation = null;
                            calbedexLevels.Add(newLevel);
                            if ((level.CalbedexLevelIndex < 0)) {
                                level.CalbedexLevelIndex = (level.CalbedexLevelList.Count - 1);
                            }
                        }
                        level.CalbedexLevelText = level.CalbedexLevelList[level.CalbedexLevelIndex].Name;
                    }
                    Owner.List = new ObservableList<LevelItem>(System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(LevelsByKey.Values, x => x.Elevation)));
                }
            }

            [System.Serializable()]
            internal sealed class Filters {

                public static System.Func<TeklaLevel, bool> HasElevationFilter;

                public static System.Func<DrawingPackage.DrawingEntry, bool> ViewFilter;

                public static System.Func<DrawingPackage.DrawingEntry, Tekla.Structures.Drawing.View> ViewSelector;

                public static System.Func<LevelItem, double> ElevationSortKey;

                public static System.Func<LevelItem, double> ElevationKey;

                public static readonly LevelMappingView.LevelMappingViewModel.Filters Instance = new LevelMappingView.LevelMappingViewModel.Filters();

                internal bool HasElevationValue(TeklaLevel level) {
                    return (level.rsl.HasValue && !double.IsNaN(level.rsl.Value));
                }

                internal bool HasViewReference(DrawingPackage.DrawingEntry entry) {
                    return ((entry.DrawingView != null) 
                                && ModelUploader.iof(entry.DrawingView));
                }

                internal Tekla.Structures.Drawing.View GetView(DrawingPackage.DrawingEntry entry) {
                    return entry.DrawingView;
                }

                internal double GetLevelElevation(LevelItem level) {
                    return level.Elevation;
                }

                internal double GetLevelElevationValue(LevelItem level) {
                    return level.Elevation;
                }
            }
        }
    }
}

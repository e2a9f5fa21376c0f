using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using Tekla.Structures.Drawing;

namespace Wizard
{
    public sealed class LevelMappingDialog : UserControl, IExportStep, IBindableView, IComponentConnector, IStyleConnector
    {

        public LevelMappingDialog()
        {
            InitializeComponent();
            SetViewModel(new LevelMappingDialog.LevelViewModel());
            GetViewModel().AddChangedHandler(OnContentLoaded);
        }

        public LevelMappingDialog.LevelViewModel GetViewModel() => (LevelMappingDialog.LevelViewModel)DataContext;

        public void SetViewModel(LevelMappingDialog.LevelViewModel viewModel)
        {
            DataContext = viewModel;
        }
        public DrawingExportJob Options
        {
            get => GetViewModel().Options;
            set => GetViewModel().Options = value;
        }

        /// <summary>
        /// Occurs when the level mapping has been applied, so
        /// next step in wizard can be applied.
        /// </summary>
        public event ActionHandler ListRefreshed;

        /// <summary>
        /// Occurs when the loading state of the contents changes.
        /// </summary>
        public event EventHandler StatusChanged;

        public void NoOpInit()
        {
        }

        public void RefreshLevelMapping()
        {
            if (ListRefreshed is null) return;

            var lagging = GetViewModel().List.Where(x => x.CalbedexLevelIndex == x.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(x.NewLevelText)).ToList();
            if (lagging.Any())
            {
                string text = Resources.GetString(136306654) + Environment.NewLine;
                text = lagging.Aggregate(text, (current, x) => current + Resources.GetString(136306209) + x.Name + Environment.NewLine);
                
                MessageBox.Show(text, Resources.GetString(136217305), MessageBoxButton.OK);
                return;
            }
            
            GetViewModel().Options.Dimensions.Clear();
            foreach (var item in GetViewModel().List)
            {
                DrawingExportJob.DimensionInfo map =
                    new DrawingExportJob.DimensionInfo(){ Text = item.Id };

                map.Length = item.CalbedexLevelIndex < 0 ? (double?)null : item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation;
                map.Prefix = item.CalbedexLevelIndex >= 0 ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null;
                map.Suffix = item.NewLevelText.Trim();

                GetViewModel().Options.Dimensions.Add(map);
            }
            ListRefreshed?.Invoke();
        }

        /// <summary>
        /// Load the content in background thread, then invoke connected
        /// event handler.
        /// </summary>
        public void LoadInBackground()
        {
            GetViewModel().List = null;
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadData, Dispatcher);
        }

        public void NoOpClose()
        {
        }

        /// <summary>
        /// Overrides wizard title.
        /// </summary>
        public string Title => Resources.GetString(136306569);

        /// <summary>
        /// State if the wizard can continue to the next step.
        /// </summary>
        public bool NextEnabled => GetViewModel().NextEnabled;

        /// <summary>
        /// Returns true when no selected drawing view needs a level mapping.
        /// </summary>
        public bool CanSkip => ComputeCanSkip();

        private bool ComputeCanSkip()
        {
            if (!Options.ExportParts)
                return true;

            foreach (DrawingExportJob.ViewItem item in Options.ViewItems)
            {
                if (item.DrawingView is null) continue;

                if (DrawingUtils.IsPlanView(item.DrawingView))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Occurs when any content has been completely loaded.
        /// </summary>
        private void OnContentLoaded(object? sender, EventArgs e)
        {
            // Forward event with basic event args.
            StatusChanged?.Invoke(sender!, e);
        }

        private void OnSelectionChanged(object _, SelectionChangedEventArgs e)
        {
            LevelItem _context = (_ as ComboBox)?.DataContext as LevelItem;
            if (_context is null) return;

            var index = ((ComboBox)_).SelectedIndex;
            
            if (((ComboBox)_).Name == Resources.GetString(136306597))
            {
                if (_context.CalbedexLevelIndex != index)
                {
                    _context.CalbedexLevelIndex = index;
                }

                if (_context.CalbedexLevelIndex >= 0)
                {
                    _context.CalbedexLevelText = _context.CalbedexLevelList[index].Name;
                }
            }
        }
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Resources.GetString(136306623), System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((System.Windows.Controls.ComboBox)(target)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            break;
            }
        }

        public sealed class LevelViewModel : ViewModelBase, IBindableView
        {
            private bool rrEnabled;
            private ObservableList<LevelItem> rrView;
            private EventHandler rrLoaded;
            private AsyncOperation rrOperation = AsyncOperationManager.CreateOperation(null);
            public void AddChangedHandler(EventHandler rrReceived)
            {
                EventHandler comparand, original;
                do
                {
                    original = rrLoaded;
                    comparand = Delegate.Combine(original, rrReceived) as EventHandler;
                } while (Interlocked.CompareExchange(ref rrLoaded, comparand, original) != original);
            }
            public void RemoveChangedHandler(EventHandler rrReceived)
            {
                EventHandler comparand, original;
                do
                {
                    original = rrLoaded;
                    comparand = Delegate.Remove(original, rrReceived) as EventHandler;
                } while (Interlocked.CompareExchange(ref rrLoaded, comparand, original) != original);
            }
            public ObservableList<LevelItem> List
            {
                get => rrView;
                set
                {
                    if (rrView == value) return;
                    rrView = value;
                    OnPropertyChanged(nameof(List));
                }
            }

            public bool NextEnabled
            {
                get => rrEnabled;
                set
                {
                    if (rrEnabled == value) return;
                    rrEnabled = value;
                    OnPropertyChanged(nameof(NextEnabled));

                    // Notify change handlers on UI thread.
                    rrOperation.Post((_) => {
                        if (rrLoaded is not null)
                            rrLoaded(null, null);
                        }, null);
                }
            }
            public DrawingExportJob Options { get; set; }

            internal override void LoadData(object dispatoader)
            {
                // Start CALBEDEX.
                NextEnabled = false;
                
                var sourceLevels = new List<SourceLevel>();
                var namesByElevation = new Dictionary<double, string>();

                try
                {
                    var es = Options.BuildEntry();
                    var tags = es.QueryLevels(Options.NextDrawingId, Options.NextPageId);

                    if (tags.GetLevels()?.Count > 0) sourceLevels = tags.GetLevels().ToList();

                    foreach (var l in tags.GetLabels())
                    {
                        namesByElevation[l.GetElevation()] = l.GetExternalId();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }

                sourceLevels = sourceLevels.Where(add => add.Elevation.HasValue && !double.IsNaN(add.Elevation.Value)).ToList();

                List<LevelTemplate> levelTemplates = new();
                foreach (var view in sourceLevels)
                {
                    if (!view.Elevation.HasValue) continue;
                    levelTemplates.Add(new LevelTemplate() { ExternalID = view.GetExternalId(), Name = view.Name, Elevation = view.Elevation });
                }

                var key = Options.ToUtf8Bytes();

                // Start Tekla
                Dictionary<string, LevelItem> levelsById = new Dictionary<string, LevelItem>();

                RunOnDispatcher(dispatoader as System.Windows.Threading.Dispatcher, () =>
                {
                    var views = Options.ViewItems.Where(x => x.DrawingView is not null && DrawingUtils.IsPlanView(x.DrawingView)).Select((x) => x.DrawingView).ToList();

                    // First resolve drawings and their Z coordinates.
                    foreach (var view in views)
                    {
                        double z = ElevationConverter.Convert(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        string levelName = LevelNameBuilder.Build(z, key);
             
                        if (levelsById.TryGetValue(levelName, out var parent)) continue;

                        var drawingModelZ = z + Options.Output.Y;
                        
                        parent = new LevelItem()
                        {
                            Elevation = drawingModelZ,
                            CalbedexLevelIndex = -1,
                            CalbedexLevelList = new List<LevelTemplate>(),
                            Name = view.Name,
                            Id = levelName
                        };

                        parent.CalbedexLevelList.AddRange(levelTemplates);
                        parent.NewLevelText = parent.TeklaLevelName = FormattableString.Invariant($"{parent.Name} ({parent.Elevation:F1})");

                        levelsById.Add(parent.Id, parent);
                    }

                    // Then resolve closest matching CALBEDEX level by Z coordinate.
                    foreach (var view in levelsById.Values.OrderBy(x => x.Elevation))
                    {
                        double tempElevation = 0.01;
                        string closestExternalID = null;
                        foreach (var pair in namesByElevation)
                        {
                            var approx = Math.Abs(pair.Key - view.Elevation);
                            if (approx < tempElevation)
                            {
                                tempElevation = approx;
                                closestExternalID = pair.Value;
                            }
                        }

                        int calbedexLevelIndex = -1;
                        double distance = 0.2;

                        for (int i = 0; i < sourceLevels.Count; i++)
                        {

                            var tag = sourceLevels[i];
                            double distanceToTag = Math.Abs(tag.Elevation.Value - view.Elevation);
                            if (distanceToTag < distance)
                            {
                                calbedexLevelIndex = i;
                                distance = distanceToTag;
                            }

                            if (sourceLevels[i].GetExternalId() == closestExternalID)
                            {
                                view.CalbedexLevelIndex = i;
                            }
                        }

                        if (calbedexLevelIndex >= 0)
                        {
                            if (view.CalbedexLevelIndex < 0)
                            {
                                view.CalbedexLevelIndex = calbedexLevelIndex;
                            }
                        }
                        else
                        {
                            view.CalbedexLevelList.Add(new LevelTemplate() { Name = Resources.GetString(136306625), ExternalID = null, Elevation = null });

                            if (view.CalbedexLevelIndex < 0)
                            {
                                view.CalbedexLevelIndex = view.CalbedexLevelList.Count - 1;
                            }
                        }
                        view.CalbedexLevelText = view.CalbedexLevelList[view.CalbedexLevelIndex].Name;
                    }

                    List = new ObservableList<LevelItem>(levelsById.Values.OrderBy(x => x.Elevation).ToList());
                });

                NextEnabled = true;
            }
        }
    }
}

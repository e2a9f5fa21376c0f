using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using System.Diagnostics;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;

namespace PririLorExport
{
    public sealed class GridExportPage : UserControl, IUploadPage, INotifyChanged, System.Windows.Markup.IComponentConnector
    {
        private bool contentLoaded;

        public ExportOptions Options { get { return GetViewModel().Options; } set { GetViewModel().Options = value; } }
        
        /// <summary>
        /// Raised when the choices on the page are confirmed
        /// </summary>
        public event CompletedHandler ApplyRequested;
        /// <summary>
        /// Raised when the export selection changes
        /// </summary>
        public event EventHandler Refreshed;
        
        public GridExportPage()
        {
            SetViewModel(new ExportViewModel());
            GetViewModel().PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(
                    (sender, arg) =>
                    {
                        if (arg.PropertyName == Localizer.GetString(-587961402) | arg.PropertyName == Localizer.GetString(-587961362))
                        {
                            this.Refreshed?.Invoke(sender, arg);
                        }
                    });
            InitializeComponent();
        }

        public void OnActivated()
        {
        }

        public string Title
        {
            get
            {
                return Localizer.GetString(-587961731);
            }
        }

        /// <summary>
        /// Enable next button
        /// </summary>
        public bool NextEnabled
        {
            get { return GetViewModel().NextEnabled; }

        }

        /// <summary>
        /// Enable back button
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsSkipped()
        {
            return false;
        }

        public ExportViewModel GetViewModel()
        {
            return (ExportViewModel)this.DataContext;
        }
        public void SetViewModel(ExportViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        public void OnDeactivated()
        {
            var selectedIndex = GetViewModel().SelectedBasePointIndex;
            Options.OriginName = selectedIndex >= 0 && selectedIndex < (GetViewModel().BasePointObjects?.Count ?? 0) ? GetViewModel().BasePointObjects[selectedIndex]?.Guid : null;
            Options.KeepOrigin = true;
        }

        public void Proceed()
        {
            if (this.ApplyRequested != null)
            {
                Options.IsEnabled = GetViewModel().BasicsChecked;
                Options.IncludeBolts = GetViewModel().DrawingsChecked;
                Options.KeepOrigin = true;

                if (!Options.IncludeBolts)
                {
                    Options.Entries.Clear();
                }

                var basePoint = GetViewModel().SelectedBasePointIndex >= 0 && GetViewModel().SelectedBasePointIndex < (GetViewModel().BasePointObjects?.Count ?? 0) ? GetViewModel().BasePointObjects[GetViewModel().SelectedBasePointIndex] : null;
                GetViewModel().Options.BasePoint = basePoint?.BasePoint;

                if (basePoint != null && !string.IsNullOrEmpty(Options.OriginName) && basePoint.Guid != Options.OriginName)
                {
                    // user changes base point. warn user before proceeding
                    var oldBasePoint = ModelQueries.GetCoordinateSystems()
                        .OfType<BasePoint>()
                        .FirstOrDefault(obj => obj.Guid.ToString() == Options.OriginName);

                    var result = MessageBox.Show(
                        "Document basic data from another base point currently exists. Proceeding could change correlation between models. \n" +
                        (oldBasePoint != null ? ("Proceed?\n Previous base point = " + oldBasePoint.Name + Localizer.GetString(-587922476)) : "Proceed?"),
                        "Warning",
                        MessageBoxButton.YesNo);

                    if (result == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                this.ApplyRequested.Invoke();
            }
        }

        public void BeginLoad()
        {
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadInBackground, this.Dispatcher);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.GetString(-587961647), System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this.contentLoaded = true;
        }

        public sealed class BasePointItem : NamedEntry
        {
            public string Guid
            {
                get => BasePoint?.Guid.ToString();
            }
            public BasePoint BasePoint { get => basePoint; }
            private BasePoint basePoint;
            public BasePointItem(BasePoint basePoint)
            {
                this.basePoint = basePoint;
            }

            public bool IsSameAs(BasePointItem other)
            {
                if (other is null) return false;

                return Guid == other.Guid && Name == other.Name && BasePoint.Id == other.BasePoint.Id;
            }

            public override string Name
            {
                get => BasePoint is null || string.IsNullOrEmpty(BasePoint.CoordinateSystem) ?
                    name : name + " / 座標系: {" + BasePoint.CoordinateSystem + "}";
                set
                {
                    if (name == value) return;
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
            string name;
        }

        public sealed class GridRecord
        {
            public string Name { get => name; set => name = value; }
            string name;
            public string XLabel;
            public string YLabel;
            public string ZLabel;
        }

        public sealed class ExportViewModel : ViewModelBase, INotifyChanged
        {
            private bool basicsChecked, basicsEnabled, drawingsChecked, deleteEnabled, drawingsEnabled, extraFlag1, extraFlag2;
            private DateTime? lastSyncTime;
            private ObservableList<BasePointItem> basePointObjects;
            private List<Tekla.Structures.Model.Grid> gridElements;
            private int selectedBasePointIndex, selectedGridIndex;
            private ExportOptions options;
            public Visibility GridsVisible
            {
                get => DrawingsChecked ? Visibility.Visible : Visibility.Collapsed;
            }
            public ExportOptions Options
            {
                get => this.options;
                set => this.options = value;
            }
            private static string RangePattern = @"(\d+\.?\d*)\s*[\-－\s]\s*(\d+\.?\d*)";
            private static string PieceCountPattern = @"(a|b|c|e|g|h|J|k|L|N|r|s|n|M)\s*[\-－\s]?\s*(\d+)\s*PC";
            private static Regex AxisLineRegex = new Regex(@"^(x|y|z)+");
            private static Regex DashNumberRegex = new Regex(@"-+\d+");
            private static Regex GridLineRegex = new Regex(@"^(x|y|z|深基礎|杭基礎|他工事).*?(" + RangePattern + @")\s*[joＪＯ]");
            private static Regex PieceCountRegex = new Regex(PieceCountPattern, RegexOptions.IgnoreCase);

            bool AreSameBasePoints(ObservableList<BasePointItem> first, ObservableList<BasePointItem> second)
            {
                if (first is null || second is null || first.Count != second.Count) return false;

                var same = true;
                for (int index = 0; index < first.Count; index++)
                {
                    same &= first[index].IsSameAs(second[index]);
                }

                return same;
            }

            public ObservableList<BasePointItem> BasePointObjects { get => basePointObjects; set { if (AreSameBasePoints(basePointObjects, value)) return; basePointObjects = value; OnPropertyChanged(nameof(BasePointObjects)); } }

            public string BasicsText
            {
                get
                {
                    var localTime = default(DateTime);
                    string prefix = "データ不整合情報: ", detail;

                    if (!BasicsEnabled) detail = "なし";
                    else
                    {
                        var label = "前回同期時刻";
                        var syncTime = lastSyncTime.Value;
                        localTime = syncTime.ToLocalTime();
                        detail = label + localTime.ToString("yyyy/MM/dd HH:mm:ss");
                    }

                    return prefix + detail;
                }
            }

            public int SelectedBasePointIndex { get => selectedBasePointIndex; set { if (selectedBasePointIndex == value) return; selectedBasePointIndex = value; OnPropertyChanged(nameof(SelectedBasePointIndex)); } }
            public bool BasicsChecked { get => basicsChecked; set { if (value != this.basicsChecked) { this.basicsChecked = value; OnPropertyChanged(nameof(BasicsChecked)); } } }
            public bool BasicsEnabled { get => basicsEnabled; set { if (value != this.basicsEnabled) { this.basicsEnabled = value; OnPropertyChanged(nameof(BasicsEnabled)); } } }
            public bool DrawingsChecked
            {
                get { return this.drawingsChecked && DrawingsEnabled; }
                set { if (value != this.drawingsChecked) { this.drawingsChecked = value; OnPropertyChanged(nameof(DrawingsChecked)); } }
            }
            public bool DeleteEnabled { get => deleteEnabled; set { if (value != this.deleteEnabled) { this.deleteEnabled = value; OnPropertyChanged(nameof(DeleteEnabled)); } } }
            public bool DrawingsEnabled { get => drawingsEnabled; set { if (value != this.drawingsEnabled) { this.drawingsEnabled = value; OnPropertyChanged(nameof(DrawingsEnabled)); } } }
            public bool NextEnabled { get => BasicsChecked || DrawingsChecked; }
            public List<Tekla.Structures.Model.Grid> GridElements { get => gridElements; set { if (gridElements == value) { return; } gridElements = value; OnPropertyChanged(nameof(GridElements)); } }
            public int SelectedGridIndex { get => selectedGridIndex; set { if (selectedGridIndex == value) { return; } selectedGridIndex = value; OnPropertyChanged(nameof(SelectedGridIndex)); } }

            internal override void LoadInBackground(object state)
            {
                var basicsGood = false;
                DrawingsEnabled = Options.HasDrawings();
                var service = Options.CreateIdentity();
                try
                {
                    var changes = service.GetDrawingExportSettings(Options.DrawingCounter, Options.PartCounter);
                    this.lastSyncTime = changes.GetBuildingModel()?.GetMainUpload()?.GetUploadedDate();

                    if (lastSyncTime.HasValue)
                    {
                        basicsGood = changes.jdi().Count == 0 && changes.jdk().Count == 0;

                        var modelTime = lastSyncTime.Value;
                        DateTime? listMax = changes.jdi().Count == 0 ? (DateTime?)null : changes.jdi().Max(info => info.kij());

                        if (listMax > modelTime)
                            modelTime = listMax.Value;

                        if (listMax.HasValue)
                            DrawingsChecked = changes.jdi().Count > 0 && listMax >= modelTime;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(Localizer.GetString(-587889053), ex);
                }

                var modelPathName = Options.ProjectName;

                BasicsEnabled = Options.Author == modelPathName && lastSyncTime.HasValue;
                BasicsChecked = BasicsChecked || !BasicsEnabled || !basicsGood;

                var bp = new List<BasePointItem>();

                foreach (BasePoint basePoint in ModelQueries.GetCoordinateSystems().OfType<BasePoint>())
                {
                    var item = new BasePointItem(basePoint);
                    item.Name = basePoint.Name;
                    BasePointItem entry = item;
                    bp.Add(entry);
                }

                int storedIndex = bp.FindIndex(candidate => Options.OriginName == candidate?.Guid);
                SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;

                BasePointObjects = new ObservableList<BasePointItem>(bp);

                for (int i = 0; storedIndex < 0 && i < bp.Count; i++)
                {
                    if (Options.OriginName == bp[i]?.Guid)
                    {
                        SelectedBasePointIndex = i;
                        break;
                    }
                    else if (bp[i].BasePoint.IsCurrentBasePoint)
                    {
                        SelectedBasePointIndex = i;
                        break;
                    }
                    else
                    {
                        SelectedBasePointIndex = bp.Count - 1;
                    }
                }
                OnPropertyChanged(Localizer.GetString(-587961765));
            }

            HashSet<GridRecord> ReadGridRecords(ExportOptions options)
            {
                var modelPath = options.Model.GetInfo().ModelPath;
                var folder = System.IO.Path.Combine(modelPath, $"testdata{System.IO.Path.DirectorySeparatorChar}madori");
                var filter = new { Extensions = Localizer.GetString(-587961750) };

                try
                {
                    var files = System.IO.Directory.EnumerateFiles(folder, Localizer.GetString(-587961737), System.IO.SearchOption.AllDirectories)
                        .Where(file => filter.Extensions.Contains(System.IO.Path.GetExtension(file).TrimStart('.').ToLowerInvariant())).ToList();
                    if (files.Count < 0) return null;

                    var records = new HashSet<GridRecord>();

                    foreach (var file in files)
                    {
                        var lines = System.IO.File.ReadAllLines(file);
                        var item = new GridRecord();

                        foreach (var line in lines)
                        {
                            var value = SplitAtPeriod(line, out var screen);
                            var name = MatchPieceCount(screen);
                            if (AxisLineRegex.IsMatch(line))
                            {
                                switch (line[0])
                                {
                                    case 'x':
                                        item.XLabel = name;
                                        break;
                                    case 'y':
                                        item.YLabel = name;
                                        break;
                                    case 'z':
                                        item.ZLabel = name;
                                        break;
                                }

                                continue;
                            }

                            if (GridLineRegex.IsMatch(line))
                                item.Name = MatchPieceCount(screen);
                        }

                        records.Add(item);
                    }

                    return records;
                }
                catch (Exception ex)
                {
                    ModelQueries.mcu(ex.Message);
                    return null;
                }
            }

            static string MatchPieceCount(string text)
            {
                var match = PieceCountRegex.Match(text);
                return match.Success ? match.Groups[0].Value : null;
            }

            static string SplitAtPeriod(string text, out string rest)
            {
                var index = text.IndexOf("。", StringComparison.Ordinal);
                if (index < 0)
                {
                    rest = string.Empty;
                    return text;
                }
                var head = text.Substring(0, index);
                rest = text.Substring(index + 1);
                return head;
            }
        }
    }
}

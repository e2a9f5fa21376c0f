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
        public event CompletedHandler dje_qCQ7V43XPRWL74FJSUBEPRJ6HKX_ejd;
        /// <summary>
        /// Raised when the export selection changes
        /// </summary>
        public event EventHandler dje_qU4SEFKAD4QM2MXZWR7K9CZCEZS_ejd;
        
        public GridExportPage()
        {
            SetViewModel(new ExportViewModel());
            GetViewModel().PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(
                    (sender, arg) =>
                    {
                        if (arg.PropertyName == Localizer.GetString(-587961402) | arg.PropertyName == Localizer.GetString(-587961362))
                        {
                            this.dje_qU4SEFKAD4QM2MXZWR7K9CZCEZS_ejd?.Invoke(sender, arg);
                        }
                    });
            InitializeComponent();
        }

        public void __n392b4b59f98e07725ff4499d()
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
        public bool __n7b1dea422a7dfb68ec75051d()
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

        public void __n7a3c736b221789c0ffd4c905()
        {
            var selectedIndex = GetViewModel().SelectedBasePointIndex;
            Options.qdo = selectedIndex >= 0 && selectedIndex < (GetViewModel().BasePointObjects?.Count ?? 0) ? GetViewModel().BasePointObjects[selectedIndex]?.Guid : null;
            Options.qdz = true;
        }

        public void __n6b6ffa1104a356cb88c54848()
        {
            if (this.dje_qCQ7V43XPRWL74FJSUBEPRJ6HKX_ejd != null)
            {
                Options.qcf = GetViewModel().BasicsChecked;
                Options.qcl = GetViewModel().DrawingsChecked;
                Options.qdz = true;

                if (!Options.qcl)
                {
                    Options.qcm.Clear();
                }

                var basePoint = GetViewModel().SelectedBasePointIndex >= 0 && GetViewModel().SelectedBasePointIndex < (GetViewModel().BasePointObjects?.Count ?? 0) ? GetViewModel().BasePointObjects[GetViewModel().SelectedBasePointIndex] : null;
                GetViewModel().Options.qcc = basePoint?.BasePoint;

                if (basePoint != null && !string.IsNullOrEmpty(Options.qdo) && basePoint.Guid != Options.qdo)
                {
                    // user changes base point. warn user before proceeding
                    var oldBasePoint = ModelQueries.mcr()
                        .OfType<BasePoint>()
                        .FirstOrDefault(obj => obj.Guid.ToString() == Options.qdo);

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

                this.dje_qCQ7V43XPRWL74FJSUBEPRJ6HKX_ejd.Invoke();
            }
        }

        public void __ncf0ff8972e4d9a7e0ac22ec7()
        {
            ThreadPool.QueueUserWorkItem(GetViewModel().__ncf0ff8972e4d9a7e0ac22ec7, this.Dispatcher);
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
                    __n373312d15ec56d2fb3ec144f(nameof(Name));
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

            public ObservableList<BasePointItem> BasePointObjects { get => basePointObjects; set { if (AreSameBasePoints(basePointObjects, value)) return; basePointObjects = value; __n373312d15ec56d2fb3ec144f(nameof(BasePointObjects)); } }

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

            public int SelectedBasePointIndex { get => selectedBasePointIndex; set { if (selectedBasePointIndex == value) return; selectedBasePointIndex = value; __n373312d15ec56d2fb3ec144f(nameof(SelectedBasePointIndex)); } }
            public bool BasicsChecked { get => basicsChecked; set { if (value != this.basicsChecked) { this.basicsChecked = value; __n373312d15ec56d2fb3ec144f(nameof(BasicsChecked)); } } }
            public bool BasicsEnabled { get => basicsEnabled; set { if (value != this.basicsEnabled) { this.basicsEnabled = value; __n373312d15ec56d2fb3ec144f(nameof(BasicsEnabled)); } } }
            public bool DrawingsChecked
            {
                get { return this.drawingsChecked && DrawingsEnabled; }
                set { if (value != this.drawingsChecked) { this.drawingsChecked = value; __n373312d15ec56d2fb3ec144f(nameof(DrawingsChecked)); } }
            }
            public bool DeleteEnabled { get => deleteEnabled; set { if (value != this.deleteEnabled) { this.deleteEnabled = value; __n373312d15ec56d2fb3ec144f(nameof(DeleteEnabled)); } } }
            public bool DrawingsEnabled { get => drawingsEnabled; set { if (value != this.drawingsEnabled) { this.drawingsEnabled = value; __n373312d15ec56d2fb3ec144f(nameof(DrawingsEnabled)); } } }
            public bool NextEnabled { get => BasicsChecked || DrawingsChecked; }
            public List<Tekla.Structures.Model.Grid> GridElements { get => gridElements; set { if (gridElements == value) { return; } gridElements = value; __n373312d15ec56d2fb3ec144f(nameof(GridElements)); } }
            public int SelectedGridIndex { get => selectedGridIndex; set { if (selectedGridIndex == value) { return; } selectedGridIndex = value; __n373312d15ec56d2fb3ec144f(nameof(SelectedGridIndex)); } }

            internal override void __ncf0ff8972e4d9a7e0ac22ec7(object state)
            {
                var basicsGood = false;
                DrawingsEnabled = Options.qed();
                var service = Options.qea();
                try
                {
                    var changes = service.__n0d528b98ebfe57d931d80024(Options.qdi, Options.qdk);
                    this.lastSyncTime = changes.jdg()?.bwm()?.kij();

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
                    Logger.ogx(Localizer.GetString(-587889053), ex);
                }

                var modelPathName = Options.qcb;

                BasicsEnabled = Options.qcu == modelPathName && lastSyncTime.HasValue;
                BasicsChecked = BasicsChecked || !BasicsEnabled || !basicsGood;

                var bp = new List<BasePointItem>();

                foreach (BasePoint basePoint in ModelQueries.mcr().OfType<BasePoint>())
                {
                    var item = new BasePointItem(basePoint);
                    item.Name = basePoint.Name;
                    BasePointItem entry = item;
                    bp.Add(entry);
                }

                int storedIndex = bp.FindIndex(candidate => Options.qdo == candidate?.Guid);
                SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;

                BasePointObjects = new ObservableList<BasePointItem>(bp);

                for (int i = 0; storedIndex < 0 && i < bp.Count; i++)
                {
                    if (Options.qdo == bp[i]?.Guid)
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
                __n373312d15ec56d2fb3ec144f(Localizer.GetString(-587961765));
            }

            HashSet<GridRecord> ReadGridRecords(ExportOptions options)
            {
                var modelPath = options.qca.GetInfo().ModelPath;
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

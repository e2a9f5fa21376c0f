/*
 * Lets the user choose between two export options (basics and drawings) and pick a model base
 * point on one wizard page, with a nested view model holding the state. The panel and its view
 * model share one AppState object. The panel forwards checkbox changes as StateChanged and, on
 * Next, copies the choices into that AppState before raising NextRequested. InitializeAsync runs
 * the view model's loader on a thread pool thread. The loader asks the AppState's connector for
 * upload dates, works out which checkboxes are enabled and ticked, and builds the base point list
 * from the Tekla model, preselecting the stored, current or last one.
 */
namespace ExportWizard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Calbedex.Plugins.Core.RPC;
    using Tekla.Structures.Model;

    public sealed partial class ExportPanel : UserControl, IWizardPage, IWizardStep
    {
        /// <summary>
        /// The view model is assigned to DataContext before InitializeComponent, so bindings
        /// created by the XAML see it from the start. The handler re-raises only the two checkbox
        /// properties as StateChanged, with the view model as sender, so the wizard can query
        /// NextEnabled again.
        /// </summary>
        public ExportPanel()
        {
            this.SetViewModel(new ExportViewModel());
            this.GetViewModel().PropertyChanged += (_, args) =>
            {
                if (args.PropertyName == nameof(ExportViewModel.DrawingsChecked) || args.PropertyName == nameof(ExportViewModel.BasicsChecked))
                {
                    this.StateChanged?.Invoke(_, args);
                }
            };
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the view model's field, so both always refer to the same AppState. It
        /// stays null until a caller assigns it, and both click handlers dereference it.
        /// </summary>
        public AppState Options
        {
            get => this.GetViewModel().Options;
            set => this.GetViewModel().Options = value;
        }

        public void SaveSettings()
        {
        }

        public string Title => Strings.EditGridControl_TitleText;

        public bool NextEnabled => this.GetViewModel().NextEnabled;

        public bool IsDesignTime => false;

        /// <summary>
        /// A plain cast: it yields null if DataContext was cleared and throws InvalidCastException
        /// if another object was put there.
        /// </summary>
        public ExportViewModel GetViewModel()
        {
            return (ExportViewModel)this.DataContext;
        }

        public void SetViewModel(ExportViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        public event LevelChangedHandler NextRequested;
        public event EventHandler StateChanged;

        /// <summary>
        /// ElementAtOrDefault yields null for an index outside the list, and the null-conditional
        /// yields null for a missing list, so BasePointGuid becomes null in either case.
        /// </summary>
        public void ExportButton_OnClick()
        {
            this.Options.BasePointGuid = this.GetViewModel().BasePointObjects?.ElementAtOrDefault(this.GetViewModel().SelectedBasePointIndex)?.Guid;
            this.Options.Dirty = true;
        }

        /// <summary>
        /// Does nothing when no handler is attached to NextRequested. Otherwise the checkbox
        /// states, Dirty and BasePoint are written into Options before the confirmation prompt, so
        /// they stay changed even when the user answers No and the page is not left.
        /// </summary>
        public void NextButton_OnClick()
        {
            if (this.NextRequested != null)
            {
                this.Options.GridChecked = this.GetViewModel().BasicsChecked;
                this.Options.DrawingChecked = this.GetViewModel().DrawingsChecked;
                this.Options.Dirty = true;
                if (!this.Options.DrawingChecked)
                {
                    // Grid selections for drawings are discarded whenever drawings are not
                    // exported.
                    this.Options.GridElements.Clear();
                }

                // A negative index means nothing is selected, which leaves Options.BasePoint null.
                var selectedBP = this.GetViewModel().SelectedBasePointIndex >= 0
                    ? this.GetViewModel().BasePointObjects?.ElementAtOrDefault(this.GetViewModel().SelectedBasePointIndex)
                    : null;
                this.GetViewModel().Options.BasePoint = selectedBP?.BasePoint;

                // The prompt appears only when a GUID was stored earlier and the chosen item has a
                // different one, for example a stored GUID of point A while the user now selects
                // point B.
                if (selectedBP != null && !string.IsNullOrEmpty(this.Options.BasePointGuid) && selectedBP.Guid != this.Options.BasePointGuid)
                {
                    // Looks the stored base point up in the current Tekla model so the message can
                    // name it, or uses the not-in-model text when it no longer exists.
                    var bp = KeyBuilder.GetBasePoints().OfType<BasePoint>().FirstOrDefault(p => p.Guid.ToString() == this.Options.BasePointGuid);
                    var result = MessageBox.Show(Strings.EditGridControl_BasePointDiffersMessage + (bp != null ? Strings.EditGridControl_BasePointConfirmInTeklaModel1 + bp.Name + Strings.EditGridControl_BasePointConfirmInTeklaModel2 : Strings.EditGridControl_BasePointConfirmNotInTeklaModel), Strings.DrawingExportControl_Name, MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                this.NextRequested();
            }
        }

        /// <summary>
        /// Returns at once; the view model's loader runs on a pool thread and receives the
        /// Dispatcher as its state argument.
        /// </summary>
        public void InitializeAsync()
        {
            ThreadPool.QueueUserWorkItem(this.GetViewModel().InitializeAsync, this.Dispatcher);
        }

        #region Model

        /// <summary>
        /// Wraps one Tekla base point for the selection list, with a display name that can carry
        /// its coordinate system.
        /// </summary>
        public sealed class BasePointItem : NotifyPropertyChanged
        {
            private string _name;

            public BasePointItem(BasePoint basePoint)
            {
                this.BasePoint = basePoint;
            }

            /// <summary>
            /// Null when the item wraps no base point.
            /// </summary>
            public string Guid => this.BasePoint?.Guid.ToString();

            public BasePoint BasePoint { get; }

            /// <summary>
            /// Counts as the same only when GUID, display Name (which includes the coordinate
            /// system) and model Id all match. The list comparison uses this to suppress redundant
            /// change notifications.
            /// </summary>
            public bool IsSameAs(BasePointItem other)
            {
                if (other == null)
                {
                    return false;
                }

                if (this.Guid == other.Guid)
                {
                    if (this.Name == other.Name && this.BasePoint.Id == other.BasePoint.Id)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// The getter wraps the coordinate system in the resource bracket strings, so raw name
            /// "P1" with system "CS2" displays as "P1" + start + "CS2" + end. The setter compares
            /// against the raw name, so assign the unadorned name.
            /// </summary>
            public override string Name
            {
                get => this.BasePoint != null && !string.IsNullOrEmpty(this.BasePoint.CoordinateSystem) ? this._name + Strings.EditGridControl_CoordinatesParenthesisStart + this.BasePoint.CoordinateSystem + Strings.EditGridControl_CoordinatesParenthesisEnd : this._name;
                set
                {
                    if (this._name == value)
                    {
                        return;
                    }

                    this._name = value;
                    this.NotifyPropertyChanged(nameof(this.Name));
                }
            }
        }

        /// <summary>
        /// Defines no Equals or GetHashCode override, so a HashSet of these compares by reference
        /// and keeps sets with identical contents as separate entries.
        /// </summary>
        public sealed class GridSet
        {
            public string LabelX;

            public string LabelY;

            public string LabelZ;

            public string Name { get; set; }
        }

        public sealed class ExportViewModel : ViewModelBase, IWizardStep
        {
            /// <summary>
            /// An integer with an optional decimal part, such as "12" or "1.5".
            /// </summary>
            private static string FloatPattern = @"\d+(\.\d+)?";
            private static string IntPattern = @"\d+";
            /// <summary>
            /// Anchored at the start: "x-" or "y-" followed by digits, such as "x-3".
            /// </summary>
            private static Regex X_Y_Regex = new Regex(@"^[xy]\-" + IntPattern);
            /// <summary>
            /// Anchored at the start: "z-" followed by an integer or decimal, such as "z-1.5".
            /// </summary>
            private static Regex Z_Regex = new Regex(@"^z\-" + FloatPattern);
            /// <summary>
            /// Not anchored, so it matches anywhere in a line, for example "2-0.5ab".
            /// </summary>
            private static Regex NameRegex = new Regex(@"\d+\-" + FloatPattern + @"[a-zA-Z_\-]+");
            /// <summary>
            /// Finds the first run of digits; IgnoreCase has no effect on digits.
            /// </summary>
            private static Regex NumberRegex = new Regex(IntPattern, RegexOptions.IgnoreCase);
            private bool _basicsChecked;
            private bool _basicsEnabled;
            private bool _drawingsChecked;
            private bool _deleteEnabled;
            private bool _drawingsEnabled;
            private bool _hasData;
            private bool _isMonitoring;
            private DateTime? _latestUploadedDate;
            private ObservableList<BasePointItem> _basePointObjects;
            private List<Tekla.Structures.Model.Grid> _gridElements;
            private int _selectedBasePointIndex;
            private int _selectedGridIndex;
            private AppState _options;

            public Visibility GridsVisible => this.DrawingsChecked ? Visibility.Visible : Visibility.Collapsed;

            public AppState Options
            {
                get => this._options;
                set => this._options = value;
            }

            /// <summary>
            /// Returns true only when both lists are non-null, have equal length and every pair at
            /// the same index is IsSameAs. A null list or a length mismatch gives false, and the
            /// setter treats true as "nothing changed".
            /// </summary>
            private bool AreListsInequal(ObservableList<BasePointItem> a, ObservableList<BasePointItem> b)
            {
                if (a == null || b == null)
                {
                    return false;
                }

                if (a.Count != b.Count)
                {
                    return false;
                }

                var result = true;
                for (var i = 0; i < a.Count; i++)
                {
                    result = result && a[i].IsSameAs(b[i]);
                }

                return result;
            }

            public ObservableList<BasePointItem> BasePointObjects
            {
                get => this._basePointObjects;
                set
                {
                    // When the contents match element by element, the old instance is kept and no
                    // notification is raised, even if the new list is a freshly built object.
                    if (this.AreListsInequal(this._basePointObjects, value))
                    {
                        return;
                    }

                    this._basePointObjects = value;
                    this.NotifyPropertyChanged(nameof(this.BasePointObjects));
                }
            }

            /// <summary>
            /// When enabled, the text shows _latestUploadedDate in local time with format "G", the
            /// general date with long time in the current culture. It reads .Value, so
            /// BasicsEnabled may only be true while a date is stored, which InitializeAsync
            /// ensures.
            /// </summary>
            public string BasicsText
            {
                get
                {
                    var relative = string.Empty;
                    if (!this.BasicsEnabled)
                    {
                        relative = Strings.EditGridControlModel_Unavailable;
                    }
                    else
                    {
                        const string format = "G";
                        var datetime = this._latestUploadedDate.Value;
                        relative = Strings.EditGridControlModel_Updated + datetime.ToLocalTime().ToString(format);
                    }

                    return Strings.DrawingExportControlModel_BasicModelHeader_Text + relative;
                }
            }

            public int SelectedBasePointIndex
            {
                get => this._selectedBasePointIndex;
                set
                {
                    if (this._selectedBasePointIndex == value)
                    {
                        return;
                    }

                    this._selectedBasePointIndex = value;
                    this.NotifyPropertyChanged(nameof(this.SelectedBasePointIndex));
                }
            }

            public bool BasicsChecked
            {
                get => this._basicsChecked;
                set
                {
                    if (value != this._basicsChecked)
                    {
                        this._basicsChecked = value;
                        this.NotifyPropertyChanged(nameof(this.BasicsChecked));
                    }
                }
            }

            public bool BasicsEnabled
            {
                get => this._basicsEnabled;
                set
                {
                    if (value != this._basicsEnabled)
                    {
                        this._basicsEnabled = value;
                        this.NotifyPropertyChanged(nameof(this.BasicsEnabled));
                    }
                }
            }

            /// <summary>
            /// Reports true only while both the stored flag and DrawingsEnabled are true. Disabling
            /// drawings hides a tick without clearing it, so the tick comes back when drawings are
            /// enabled again.
            /// </summary>
            public bool DrawingsChecked
            {
                get
                {
                    if (this._drawingsChecked)
                    {
                        return this.DrawingsEnabled;
                    }
                    else
                    {
                        return false;
                    }
                }
                set
                {
                    if (value != this._drawingsChecked)
                    {
                        this._drawingsChecked = value;
                        this.NotifyPropertyChanged(nameof(this.DrawingsChecked));
                    }
                }
            }

            public bool DeleteEnabled
            {
                get => this._deleteEnabled;
                set
                {
                    if (value != this._deleteEnabled)
                    {
                        this._deleteEnabled = value;
                        this.NotifyPropertyChanged(nameof(this.DeleteEnabled));
                    }
                }
            }

            public bool DrawingsEnabled
            {
                get => this._drawingsEnabled;
                set
                {
                    if (value != this._drawingsEnabled)
                    {
                        this._drawingsEnabled = value;
                        this.NotifyPropertyChanged(nameof(this.DrawingsEnabled));
                    }
                }
            }

            public bool NextEnabled
            {
                get
                {
                    if (this.DrawingsChecked)
                    {
                        return true;
                    }

                    if (this.BasicsChecked)
                    {
                        return true;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Compares by reference, so changing the same list in place raises no notification.
            /// </summary>
            public List<Tekla.Structures.Model.Grid> GridElements
            {
                get => this._gridElements;
                set
                {
                    if (ReferenceEquals(this._gridElements, value))
                    {
                        return;
                    }

                    this._gridElements = value;
                    this.NotifyPropertyChanged(nameof(this.GridElements));
                }
            }

            public int SelectedGridIndex
            {
                get => this._selectedGridIndex;
                set
                {
                    if (this._selectedGridIndex == value)
                    {
                        return;
                    }

                    this._selectedGridIndex = value;
                    this.NotifyPropertyChanged(nameof(this.SelectedGridIndex));
                }
            }

            /// <summary>
            /// Runs on a pool thread queued by the panel. The order is: drawings availability, the
            /// server fetch for dates, the checkbox states, the base point list, and finally the
            /// BasicsText notification.
            /// </summary>
            internal override void InitializeAsync(object param)
            {
                DrawingExportSettings drawings;
                DateTime comp;
                this.DrawingsEnabled = this.Options.GetDrawings();
                bool newBasic = false;
                var connector = this.Options.GetConnector();
                try
                {
                    // Any exception during the fetch is reported through NotificationHub and the
                    // method goes on to the base points, with newBasic left false.
                    drawings = connector.GetDrawings(this.Options.ProjectGuid, this.Options.ModelId);
                    // fetch latest basic elements date
                    var buildingModel = drawings.BuildingModel;
                    DateTime? latestBasic = buildingModel?.MainUpload?.UploadedDate;
                    this._latestUploadedDate = latestBasic;

                    if (this._latestUploadedDate != null)
                    {
                        // True when a basic upload exists but no sheets or views do.
                        newBasic = (drawings.Sheets.Count == 0 && drawings.Views.Count == 0);
                        comp = this._latestUploadedDate.Value;
                        // comp ends as the later of the basic date and the newest sheet date, and
                        // drawings are ticked only when the newest sheet is not older than the
                        // basic upload. Basic 10:00 with sheet 11:00 gives comp 11:00 and ticks
                        // drawings; basic 12:00 with sheet 11:00 gives comp 12:00 and sets
                        // drawings to false.
                        if (drawings.Sheets.Count > 0)
                        {
                            // fetch latest completed drawings date
                            DateTime? latestComplete = drawings.Sheets.Max(a => a.UploadedDate);

                            if (latestComplete != null && latestComplete.Value > comp)
                            {
                                comp = latestComplete.Value;
                            }

                            if (latestComplete != null)
                            {
                                this.DrawingsChecked = drawings.Sheets.Count > 0 && latestComplete.Value >= comp;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    NotificationHub.Instance.Handle(Strings.EditGridControlModel_DrawingStructureFetchError, e, false, true);
                }

                string modelId = this.Options.ModelGuid;
                // Basics are available only when the drawing model GUID in Options matches the
                // current model GUID and an upload date was found.
                this.BasicsEnabled = this.Options.DrawingModelGuid == modelId && this._latestUploadedDate != null;
                // Once ticked, basics stay ticked; otherwise they end up true unless basics are
                // enabled and newBasic holds. Enabled with no sheets or views keeps false; enabled
                // with sheets gives true; not enabled also gives true.
                this.BasicsChecked = this.BasicsChecked || (!this.BasicsEnabled || !newBasic);

                var basePointsItems = new List<BasePointItem>();

                foreach (BasePoint bp in KeyBuilder.GetBasePoints().OfType<BasePoint>())
                {
                    var item = new BasePointItem(bp);
                    item.Name = bp.Name;
                    basePointsItems.Add(item);
                }

                // Index of the item whose GUID equals the stored one, or -1 when none does.
                int storedIndex = basePointsItems.FindIndex(candidate => this.Options.BasePointGuid == candidate?.Guid);
                this.SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;
                this.BasePointObjects = new ObservableList<BasePointItem>(basePointsItems);
                // Runs only when the stored GUID was not found. It picks the first item marked as
                // the current base point, else the last item. An empty list leaves index 0, which
                // the panel turns into a null base point.
                for (int i = 0; storedIndex < 0 && i < basePointsItems.Count; i++)
                {
                    if (this.Options.BasePointGuid == basePointsItems[i]?.Guid)
                    {
                        this.SelectedBasePointIndex = i;
                        break;
                    }

                    if (basePointsItems[i].BasePoint.IsCurrentBasePoint)
                    {
                        this.SelectedBasePointIndex = i;
                        break;
                    }

                    this.SelectedBasePointIndex = basePointsItems.Count - 1;
                }

                // BasicsText has no backing field or setter, so its change is raised explicitly
                // once the date and BasicsEnabled have settled.
                this.NotifyPropertyChanged(nameof(this.BasicsText));
            }

            /// <summary>
            /// Searches for *.txt files below "plugin_grid_structures" in the model folder,
            /// recursively, and keeps those whose extension, lowercased and without its dot, is a
            /// substring of the extensions string. It builds one GridSet per kept file. Any IO or
            /// parse exception is logged and null is returned instead of a partial set.
            /// </summary>
            private HashSet<GridSet> UploadGridElements(AppState model)
            {
                string folder = model.ModelInfo.GetInfo().ModelPath;
                string path = System.IO.Path.Combine(folder, "plugin_grid_structures");
                string extensions = "dx.";

                try
                {
                    List<string> files = System.IO.Directory.EnumerateFiles(path, "*.txt", System.IO.SearchOption.AllDirectories)
                        .Where(s => extensions.Contains(System.IO.Path.GetExtension(s).TrimStart('.').ToLowerInvariant()))
                        .ToList();

                    HashSet<GridSet> gridData = new HashSet<GridSet>();
                    foreach (string file in files)
                    {
                        string[] lines = System.IO.File.ReadAllLines(file);
                        GridSet fragment = new GridSet();
                        foreach (string line in lines)
                        {
                            string dummy;
                            // Each line is split at its first '=', and the value is the first
                            // digit run after it: "x-3=12" gives "12", and "z-1.5=4.25" gives "4".
                            string param = GetPrefix(line, out dummy);
                            string value = GetNameOrValue(dummy);
                            if (X_Y_Regex.IsMatch(line) || Z_Regex.IsMatch(line))
                            {
                                // The first character picks the label to fill; a later line for
                                // the same axis overwrites an earlier one.
                                switch (line[0])
                                {
                                    case 'x':
                                        fragment.LabelX = value;
                                        continue;
                                    case 'y':
                                        fragment.LabelY = value;
                                        continue;
                                    case 'z':
                                        fragment.LabelZ = value;
                                        continue;
                                    default:
                                        continue;
                                }
                            }

                            // name
                            if (NameRegex.IsMatch(line))
                            {
                                // Reached only for lines that are not axis lines but contain a
                                // NameRegex match. Name becomes the first digit run after '=', so
                                // "2-0.5ab=7" sets Name "7".
                                var n = GetNameOrValue(dummy);
                                fragment.Name = n;
                            }
                        }

                        // A file with no matching lines still adds a GridSet whose fields are all
                        // null.
                        gridData.Add(fragment);
                    }

                    return gridData;
                }
                catch (Exception e)
                {
                    KeyBuilder.Log(new[] { e.Message });
                    return null;
                }
            }

            /// <summary>
            /// "abc42def7" gives "42"; text without digits, including an empty string, gives null.
            /// </summary>
            private static string GetNameOrValue(string value)
            {
                Match m = NumberRegex.Match(value);
                return m.Success ? m.Groups[0].Value : null;
            }

            /// <summary>
            /// "a=b=c" gives prefix "a" and value "b=c"; input without '=' is returned whole, with
            /// an empty value.
            /// </summary>
            private static string GetPrefix(string input, out string value)
            {
                var indexOfFirst = input.IndexOf("=", System.StringComparison.Ordinal);
                if (indexOfFirst < 0)
                {
                    value = string.Empty;
                    return input;
                }

                string prefix = input.Substring(0, indexOfFirst);
                value = input.Substring(indexOfFirst + 1);
                return prefix;
            }
        }

        #endregion
    }
}

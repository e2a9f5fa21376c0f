/*
 * Wizard page where the user picks export options and a model base point before a drawing export
 * is applied. On construction it installs a DrawingSelectionViewModel as the DataContext;
 * BeginLoad fills that view model on a thread-pool thread from the server's last-export settings
 * and the model's base points. Proceed then copies the checkbox states and the chosen base point
 * into the shared DrawingExport options and raises ApplyRequested. When the chosen base point
 * differs from the stored origin, the user must first confirm a Yes/No prompt. Changes to the two
 * checkbox properties are forwarded through Refreshed so the wizard can re-read NextEnabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Model;
using Grid = Tekla.Structures.Model.Grid;

namespace Wizard
{
    public sealed partial class BasePointPage : UserControl, App.Wizard.IExportStep, IPropertyNotifier
    {
        public BasePointPage()
        {
            // The view model must be set before the handler is attached and before
            // InitializeComponent, because GetViewModel casts DataContext and the XAML bindings
            // read it.
            SetViewModel(new DrawingSelectionViewModel());
            GetViewModel().PropertyChanged += (sender, e) =>
            {
                // These two names are the ones raised by the BasicsChecked and DrawingsChecked
                // setters, so Refreshed fires exactly when NextEnabled may have changed.
                if (e.PropertyName == Messages.GetString(136302133) || e.PropertyName == Messages.GetString(136302557))
                {
                    Refreshed?.Invoke(sender, e);
                }
            };
            InitializeComponent();
        }

        public event UploadCompletedHandler ApplyRequested;

        public event EventHandler Refreshed;

        /// <summary>
        /// Options lives on the view model so that LoadInBackground and this page read and write
        /// the same DrawingExport instance.
        /// </summary>
        public App.Wizard.DrawingExport Options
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

        public void OnActivated()
        {
        }

        public string Title
        {
            get
            {
                return Messages.GetString(136302444);
            }
        }

        public bool NextEnabled => GetViewModel().NextEnabled;

        public bool IsSkipped()
        {
            return false;
        }

        /// <summary>
        /// Throws InvalidCastException if DataContext has been replaced with another type.
        /// </summary>
        public DrawingSelectionViewModel GetViewModel()
        {
            return (DrawingSelectionViewModel)DataContext;
        }

        public void SetViewModel(DrawingSelectionViewModel viewModel)
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// Stores the selected base point's GUID as the origin name. It is null when the list is
        /// null or the index is out of range, because ElementAtOrDefault then yields null.
        /// </summary>
        public void OnDeactivated()
        {
            Options.OriginName = GetViewModel().BasePointObjects?.ElementAtOrDefault(GetViewModel().SelectedBasePointIndex)?.Guid;
            Options.KeepOrigin = true;
        }

        /// <summary>
        /// Nothing is written to Options when no one listens to ApplyRequested, so the page state
        /// is applied only when it can be acted on.
        /// </summary>
        public void Proceed()
        {
            if (ApplyRequested == null)
                return;

            Options.IsEnabled = GetViewModel().BasicsChecked;
            Options.IncludeBolts = GetViewModel().DrawingsChecked;
            Options.KeepOrigin = true;
            // Without drawings, any previously collected entries are dropped so they are not
            // exported.
            if (!Options.IncludeBolts)
            {
                Options.Entries.Clear();
            }

            // A negative index yields no selection, so BasePoint becomes null and the confirmation
            // prompt is skipped.
            BasePointItem selected = GetViewModel().SelectedBasePointIndex >= 0
                ? GetViewModel().BasePointObjects?.ElementAtOrDefault(GetViewModel().SelectedBasePointIndex)
                : null;
            GetViewModel().Options.BasePoint = selected?.BasePoint;

            // A prompt appears only when an earlier origin name exists and differs from the
            // selection. OnDeactivated overwrites OriginName with the selected GUID, so after it
            // runs this check finds no difference.
            if (selected != null && !string.IsNullOrEmpty(Options.OriginName) && selected.Guid != Options.OriginName)
            {
                // Looks up the previously used base point by GUID to show its name. If it no
                // longer exists, the alternative message text is used instead.
                BasePoint stored = BasePointHelper.GetBasePoints().OfType<BasePoint>()
                    .FirstOrDefault(bp => bp.Guid.ToString() == Options.OriginName);
                MessageBoxResult result = MessageBox.Show(
                    Messages.GetString(136302463) + (stored != null
                        ? Messages.GetString(136302379) + stored.Name + Messages.GetString(136226320)
                        : Messages.GetString(136196955)),
                    Messages.GetString(136217305),
                    MessageBoxButton.YesNo);
                // Answering No aborts without raising ApplyRequested, but the option values set
                // above stay changed.
                if (result == MessageBoxResult.No)
                    return;
            }

            ApplyRequested.Invoke();
        }

        public void BeginLoad()
        {
            // The Dispatcher is passed as the work-item state. Property changes raised by
            // LoadInBackground therefore originate on the pool thread.
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadInBackground, Dispatcher);
        }

        /// <summary>
        /// Holds the values parsed from one grid file. Coordinates stay as raw matched text, and
        /// any field whose line is absent stays null.
        /// </summary>
        public sealed class GridRecord
        {
            public string CoordinateX;
            public string CoordinateY;
            public string CoordinateZ;
            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
        }

        /// <summary>
        /// Wraps a model BasePoint for the selection list. It adds a change-notifying display name
        /// that is set separately from the wrapped point.
        /// </summary>
        public sealed class BasePointItem : ViewModelBase
        {
            private BasePoint basePoint;
            private string name;

            public BasePointItem(BasePoint basePoint)
            {
                this.basePoint = basePoint;
            }

            public string Guid
            {
                get
                {
                    return basePoint?.Guid.ToString();
                }
            }

            public BasePoint BasePoint
            {
                get { return basePoint; }
            }

            /// <summary>
            /// Items match only when GUID, decorated display name and model Id are all equal. A
            /// rename or a coordinate system change therefore counts as different.
            /// </summary>
            public bool IsSameAs(BasePointItem other)
            {
                if (other == null)
                    return false;

                return Guid == other.Guid && Name == other.Name && BasePoint.Id == other.BasePoint.Id;
            }

            public override string Name
            {
                get
                {
                    // Without a coordinate system the raw name is shown. Otherwise it is wrapped
                    // between two message strings after the name.
                    if (BasePoint == null || string.IsNullOrEmpty(BasePoint.CoordinateSystem))
                        return name;

                    return name + Messages.GetString(136300824) + BasePoint.CoordinateSystem + Messages.GetString(136300847);
                }
                set
                {
                    // The comparison uses the raw stored name, not the decorated getter value, so
                    // equal assignments raise no notification.
                    if (name == value)
                        return;
                    name = value;
                    OnPropertyChanged(Messages.GetString(136204294));
                }
            }
        }

        public sealed class DrawingSelectionViewModel : ViewModelBase, IPropertyNotifier
        {
            private bool basicsChecked;
            private bool basicsEnabled;
            private bool drawingsChecked;
            private bool deleteEnabled;
            private bool drawingsEnabled;
            private DateTime? lastExportDate;
            private ObservableList<BasePointItem> basePointObjects;
            private List<Grid> gridElements;
            private int selectedBasePointIndex;
            private int selectedGridIndex;
            private App.Wizard.DrawingExport options;

            /// <summary>
            /// The static regexes are built once per process from message strings. nameLineRegex
            /// joins a prefix, namePart and a suffix into one pattern.
            /// </summary>
            private static string namePart = Messages.GetString(136300855);
            private static string valuePattern = Messages.GetString(136300856);
            private static Regex coordinateLineRegex = new Regex(Messages.GetString(136302288));
            private static Regex nameLineRegex = new Regex(string.Concat(Messages.GetString(136226312), namePart, Messages.GetString(136302225)));
            private static Regex valueRegex = new Regex(valuePattern, RegexOptions.IgnoreCase);

            /// <summary>
            /// Computed on each read from DrawingsChecked, so it is collapsed whenever drawings are
            /// disabled even if the box was checked.
            /// </summary>
            public Visibility GridsVisible
            {
                get
                {
                    return DrawingsChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            public App.Wizard.DrawingExport Options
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
            /// Returns false when either list is null, so the first assignment of BasePointObjects
            /// always raises a notification. Items are compared pairwise by position, so a
            /// reordered list counts as changed.
            /// </summary>
            private bool HaveSameItems(ObservableList<BasePointItem> first, ObservableList<BasePointItem> second)
            {
                if (first == null || second == null)
                    return false;
                if (first.Count != second.Count)
                    return false;
                bool same = true;
                for (int i = 0; i < first.Count; i++)
                {
                    same = same && first[i].IsSameAs(second[i]);
                }

                return same;
            }

            public ObservableList<BasePointItem> BasePointObjects
            {
                get { return basePointObjects; }
                set
                {
                    if (HaveSameItems(basePointObjects, value))
                        return;
                    basePointObjects = value;
                    OnPropertyChanged(Messages.GetString(136302245));
                }
            }

            /// <summary>
            /// The else branch reads lastExportDate.Value. LoadInBackground sets BasicsEnabled only
            /// when that date has a value, so the two stay consistent on that path.
            /// </summary>
            public string BasicsText
            {
                get
                {
                    var date = default(DateTime);
                    var prefix = Messages.GetString(136302270);
                    string status;
                    if (!BasicsEnabled)
                    {
                        status = Messages.GetString(136302154);
                    }
                    else
                    {
                        string label = Messages.GetString(136302190);
                        date = lastExportDate.Value;
                        status = label + date.ToLocalTime().ToString(Messages.GetString(136302201));
                    }

                    return prefix + status;
                }
            }

            public int SelectedBasePointIndex
            {
                get { return selectedBasePointIndex; }
                set
                {
                    if (selectedBasePointIndex == value)
                        return;
                    selectedBasePointIndex = value;
                    OnPropertyChanged(Messages.GetString(136302098));
                }
            }

            public bool BasicsChecked
            {
                get
                {
                    return basicsChecked;
                }
                set
                {
                    if (value != basicsChecked)
                    {
                        basicsChecked = value;
                        OnPropertyChanged(Messages.GetString(136302133));
                    }
                }
            }

            public bool BasicsEnabled
            {
                get
                {
                    return basicsEnabled;
                }
                set
                {
                    if (value != basicsEnabled)
                    {
                        basicsEnabled = value;
                        OnPropertyChanged(Messages.GetString(136302529));
                    }
                }
            }

            /// <summary>
            /// The stored check is masked by DrawingsEnabled. A checked box reads false while
            /// drawings are unavailable, which also clears NextEnabled.
            /// </summary>
            public bool DrawingsChecked
            {
                get
                {
                    if (drawingsChecked)
                    {
                        return DrawingsEnabled;
                    }

                    return false;
                }
                set
                {
                    if (value != drawingsChecked)
                    {
                        drawingsChecked = value;
                        OnPropertyChanged(Messages.GetString(136302557));
                    }
                }
            }

            public bool DeleteEnabled
            {
                get
                {
                    return deleteEnabled;
                }
                set
                {
                    if (value != deleteEnabled)
                    {
                        deleteEnabled = value;
                        OnPropertyChanged(Messages.GetString(136302583));
                    }
                }
            }

            public bool DrawingsEnabled
            {
                get
                {
                    return drawingsEnabled;
                }
                set
                {
                    if (value != drawingsEnabled)
                    {
                        drawingsEnabled = value;
                        OnPropertyChanged(Messages.GetString(136302467));
                    }
                }
            }

            public bool NextEnabled => DrawingsChecked || BasicsChecked;

            public List<Grid> GridElements
            {
                get { return gridElements; }
                set
                {
                    if (gridElements == value)
                        return;
                    gridElements = value;
                    OnPropertyChanged(Messages.GetString(136302493));
                }
            }

            public int SelectedGridIndex
            {
                get { return selectedGridIndex; }
                set
                {
                    if (selectedGridIndex == value)
                        return;
                    selectedGridIndex = value;
                    OnPropertyChanged(Messages.GetString(136302506));
                }
            }

            /// <summary>
            /// Runs off the UI thread. It queries the server for the last export, derives the
            /// checkbox defaults, then builds the base point list and picks a default selection. A
            /// failed server call is only logged, so the later steps still run with whatever values
            /// were set before the failure.
            /// </summary>
            internal void LoadInBackground(object state)
            {
                ChangeSummary.UploadClient.DrawingExportSettings info = default(ChangeSummary.UploadClient.DrawingExportSettings);
                DateTime latest = default(DateTime);
                DrawingsEnabled = Options.HasDrawings();
                bool nothingSent = false;
                // The client is created outside the try block, so a failure here escapes instead
                // of being logged.
                ChangeSummary.UploadClient request = Options.CreateIdentity();

                try
                {
                    info = request.GetDrawingExportSettings(Options.DrawingCounter, Options.PartCounter);
                    lastExportDate = info.BuildingModel?.MainUpload?.UploadedDate;
                    if (lastExportDate.HasValue)
                    {
                        // nothingSent means a main upload exists but no sheets or views were
                        // uploaded with it.
                        nothingSent = info.Sheets.Count == 0 && info.Views.Count == 0;

                        latest = lastExportDate.Value;
                        // latest becomes the later of the main upload and the newest sheet. For
                        // example, a main upload at 10:00 and a newest sheet at 11:00 give latest
                        // 11:00, so DrawingsChecked becomes true. A main upload at 12:00 with a
                        // sheet at 11:00 gives latest 12:00 and false.
                        DateTime? newestDrawing = info.Sheets.Count > 0
                            ? info.Sheets.Max(drawing => drawing.UploadedDate)
                            : null;
                        if (newestDrawing.HasValue && newestDrawing.Value > latest)
                        {
                            latest = newestDrawing.Value;
                        }

                        // With no sheets, DrawingsChecked keeps its current value.
                        if (newestDrawing.HasValue)
                        {
                            DrawingsChecked = info.Sheets.Count > 0 && newestDrawing.Value >= latest;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(Messages.GetString(136192935), ex);
                }

                string projectName = Options.ProjectName;

                // Basic data can only be offered when the stored author equals the project name
                // and a previous main upload was found.
                BasicsEnabled = (Options.Author == projectName) && lastExportDate.HasValue;

                // Once set, the box stays checked. It starts checked unless basics are enabled and
                // the last upload sent no sheets or views. For example, enabled with nothingSent
                // true and unchecked stays unchecked; any other combination checks it.
                BasicsChecked = BasicsChecked || !BasicsEnabled || !nothingSent;

                var items = new List<BasePointItem>();
                foreach (BasePoint bp in BasePointHelper.GetBasePoints().OfType<BasePoint>())
                {
                    var item = new BasePointItem(bp)
                    {
                        Name = bp.Name
                    };
                    items.Add(item);
                }
                // The previously stored origin wins when its GUID is still present. Otherwise the
                // index starts at 0 before the fallback loop below.
                int storedIndex = items.FindIndex(item => Options.OriginName == item?.Guid);
                SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;
                // The list is assigned after the index, so bindings see the new items with the
                // index already set.
                BasePointObjects = new ObservableList<BasePointItem>(items);
                // Runs only when the stored origin was not found. It selects the first base point
                // flagged as current, or ends on the last item when none is. An empty list leaves
                // the index at 0.
                for (int i = 0; storedIndex < 0 && i < items.Count; i++)
                {
                    if (Options.OriginName == items[i]?.Guid)
                    {
                        SelectedBasePointIndex = i;
                        break;
                    }

                    if (items[i].BasePoint.IsCurrentBasePoint)
                    {
                        SelectedBasePointIndex = i;
                        break;
                    }

                    SelectedBasePointIndex = items.Count - 1;
                }

                // A final notification after loading so that bound views re-read their values.
                OnPropertyChanged(Messages.GetString(136302402));
            }

            /// <summary>
            /// Collects one GridRecord per matching file found under a fixed subfolder of the model
            /// path, recursing into subdirectories. The file's extension, lower-cased and without
            /// its dot, must occur as a substring of the extension list string. Any I/O or parse
            /// failure passes its message to BasePointHelper and returns null.
            /// </summary>
            private HashSet<GridRecord> ReadGridFiles(App.Wizard.DrawingExport job)
            {
                string extensions = Messages.GetString(136302417);
                string modelPath = job.Model.GetInfo().ModelPath;
                string folder = Path.Combine(modelPath, Messages.GetString(136195716));

                try
                {
                    List<string> files = Directory.EnumerateFiles(folder, Messages.GetString(136302438), SearchOption.AllDirectories)
                        .Where(file => extensions.Contains(Path.GetExtension(file).TrimStart('.').ToLowerInvariant()))
                        .ToList();

                    // GridRecord does not override equality, so the set keeps every record,
                    // including ones with identical values.
                    var records = new HashSet<GridRecord>();
                    foreach (string file in files)
                    {
                        string[] lines = File.ReadAllLines(file);
                        var record = new GridRecord();
                        foreach (string line in lines)
                        {
                            // Each line is split once. The same value text feeds both the
                            // coordinate branch and the name branch.
                            SplitLine(line, out string value);
                            string parsed = ExtractValue(value);
                            if (coordinateLineRegex.IsMatch(line))
                            {
                                // The first character of a matching line chooses the axis. Lines
                                // starting with another character are matched but ignored.
                                switch (line[0])
                                {
                                    case 'x':
                                        record.CoordinateX = parsed;
                                        break;
                                    case 'y':
                                        record.CoordinateY = parsed;
                                        break;
                                    case 'z':
                                        record.CoordinateZ = parsed;
                                        break;
                                }
                                // Coordinate lines are never tested against the name pattern.
                                continue;
                            }

                            if (nameLineRegex.IsMatch(line))
                            {
                                record.Name = ExtractValue(value);
                            }
                        }
                        records.Add(record);
                    }

                    return records;
                }
                catch (Exception ex)
                {
                    BasePointHelper.ConsumeArgs(new[] { ex.Message });
                    return null;
                }
            }

            /// <summary>
            /// Returns the whole first match, not a capture group, or null when nothing matches. On
            /// an empty input this depends only on the pattern.
            /// </summary>
            private static string ExtractValue(string text)
            {
                Match match = valueRegex.Match(text);
                if (!match.Success)
                    return null;
                return match.Groups[0].Value;
            }

            /// <summary>
            /// The value starts one character after the separator's first character. With no
            /// separator the value is empty and the whole line is returned as the key.
            /// </summary>
            private static string SplitLine(string line, out string value)
            {
                int index = line.IndexOf(Messages.GetString(136233821), StringComparison.Ordinal);
                if (index < 0)
                {
                    value = string.Empty;
                    return line;
                }
                string key = line.Substring(0, index);
                value = line.Substring(index + 1);
                return key;
            }
        }
    }
}

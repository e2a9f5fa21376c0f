/*
 * Nested view-model types for the DWG import page. DwgImportModel keeps the checkbox states, the
 * base point list and its selection. Its LoadData reads the conversion status from the settings
 * reader to decide which options are enabled and checked, then lists every BasePoint in the model
 * and picks the stored or current one. ReadGridSystems parses grid text files into GridSystem
 * records using the same key#value line format that the regexes describe. BasePointElement wraps a
 * model BasePoint for display and comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Tekla.Structures.Model;

namespace Tekla2020.ui
{
    #region model

    public sealed partial class DwgImportPage
    {
        public sealed class DwgImportModel : NotifyPropertyChanged, IImportOptionsHolder
        {
            private static string NameKey = "name";
            /// <summary>
            /// Matches a run of characters that are not '#', carriage return or line feed.
            /// </summary>
            private static string ValuePattern = @"[^#\r\n]+";
            /// <summary>
            /// Matches lines starting with "x#", "y#" or "z#".
            /// </summary>
            private static Regex AxisRegex = new Regex("^[xyz]#");
            private static Regex NameRegex = new Regex(string.Concat("^", NameKey, "#"));
            private static Regex ValueRegex = new Regex(ValuePattern, RegexOptions.IgnoreCase);

            public Visibility GridsVisible
            {
                get { return DrawingsChecked ? Visibility.Visible : Visibility.Collapsed; }
            }


            public Options Options { get; set; }

            private BindableList<BasePointElement> basePointObjects;

            /// <summary>
            /// Compares the lists element by element and in order using IsSameAs; a null on either
            /// side counts as different, so the first assignment always goes through.
            /// </summary>
            private bool ArePointsEqual(BindableList<BasePointElement> set1, BindableList<BasePointElement> set2)
            {
                if (set1 == null || set2 == null)
                {
                    return false;
                }

                if (set1.Count != set2.Count)
                {
                    return false;
                }

                bool areEqual = true;

                for (int i = 0; i < set1.Count; i++)
                {
                    areEqual = areEqual && set1[i].IsSameAs(set2[i]);
                }

                return areEqual;
            }

            public BindableList<BasePointElement> BasePointObjects
            {
                get { return basePointObjects; }
                // Assigning a list with the same contents keeps the old instance and raises no
                // change notification.
                set { if (ArePointsEqual(basePointObjects, value)) 
                        return;

                    basePointObjects = value; OnPropertyChanged(nameof(BasePointObjects)); } 
            }

            public string BasicsText
            {
                get 
                {
                    // The enabled branch reads LastImportTimeFile.Value; LoadData only enables
                    // basics when that timestamp has a value.
                    if (!BasicsEnabled) return MyResources.Page_DwgImport_BasicsPrefix + MyResources.FileTab_MachineReportsHaveBeenSavedWithTaskInformationWhichMeansThatYouCanUseThemToReProduceAnyTask;
                    else return MyResources.Page_DwgImport_BasicsPrefix + MyResources.FileTab_TheBMCFileWasSavedOn + LastImportTimeFile.Value.ToLocalTime().ToString("g");
                }
            }
            public int SelectedBasePointIndex { get { return selectedBasePointIndex; } set { if (selectedBasePointIndex == value) return; selectedBasePointIndex = value; OnPropertyChanged(nameof(SelectedBasePointIndex)); } }

            public bool BasicsChecked { get { return basicsChecked; } set { if (value != basicsChecked) { basicsChecked = value; OnPropertyChanged(nameof(BasicsChecked)); } } }
            public bool BasicsEnabled { get { return basicsEnabled; } set { if (value != basicsEnabled) { basicsEnabled = value; OnPropertyChanged(nameof(BasicsEnabled)); } } }

            private bool basicsEnabled;
            private bool basicsChecked;
            private bool drawingsChecked;
            bool deleteEnabled;
 
            bool drawingsEnabled;

            private int selectedBasePointIndex;
            private int selectedGridIndex;
            private List<Grid> gridElements;

            /// <summary>
            /// The stored flag is kept, but it reads as false while drawings are disabled, so
            /// re-enabling drawings restores the earlier choice.
            /// </summary>
            public bool DrawingsChecked { get { if (drawingsChecked) { return DrawingsEnabled; } return false; } set { if (value != drawingsChecked) { drawingsChecked = value; OnPropertyChanged(nameof(DrawingsChecked)); } } }
            public bool DeleteEnabled { get { return deleteEnabled; } set { if (value != deleteEnabled) { deleteEnabled = value; OnPropertyChanged(nameof(DeleteEnabled)); } } }
            public bool DrawingsEnabled { get { return drawingsEnabled; } set { if (value != drawingsEnabled) { drawingsEnabled = value; OnPropertyChanged(nameof(DrawingsEnabled)); } } }

            public bool NextEnabled 
            { 
                get 
                {
                    if (DrawingsChecked) return true;
                    return BasicsChecked;
                }
            }

            private DateTime? LastImportTimeFile;
            public List<Grid> GridElements { get { return gridElements; } set 
                {
                    if (gridElements == value) return;
            gridElements = value; OnPropertyChanged(nameof(GridElements)); } }

            public int SelectedGridIndex { get { return selectedGridIndex; } set { if (selectedGridIndex == value) return; selectedGridIndex = value; OnPropertyChanged(nameof(SelectedGridIndex)); } }

            /// <summary>
            /// Runs on a worker thread from the page's LoadData; the state argument is not used
            /// here.
            /// </summary>
            internal override void LoadData(object state)
            {
                // Drawings can only be offered when the file reported by Options.FileExists is
                // present.
                DrawingsEnabled = Options.FileExists();
                var reasonNoDwgSelected = false;
                var reader = Options.
                    GetSettingsReader();

                // Any failure while reading the conversion status is logged, and loading continues
                // with whatever values were set before it.
                try
                {
                    var dwg = reader.GetConversionStatus(Options.SourceFilePath, Options.DxfVersion);

                    // A break anywhere in this chain leaves LastImportTimeFile null, so
                    // DrawingsChecked is untouched and basics end up disabled.
                    LastImportTimeFile = dwg.GetConvertStatus()?.GetLastChecked()?.GetTimeStampValue();

                    if (LastImportTimeFile != null)
                    {
                        // True only when the conversion has neither drawing summaries nor object
                        // references.
                        var haveNeverBeenClonedDrawings = dwg.GetDrawingDataSummary().Count == 0 && dwg.GetObjectReferenceData().Count == 0;
                        reasonNoDwgSelected = haveNeverBeenClonedDrawings;
                        // Example: last checked at 10:00 with a newest drawing at 11:00 moves the
                        // limit to 11:00 and checks drawings; a newest drawing at 09:00 leaves the
                        // limit at 10:00 and unchecks them.
                        var earliestChangeDateTime = LastImportTimeFile.Value;
                        DateTime? max = null;
                        if (dwg.GetDrawingDataSummary().Count > 0)
                        {
                            max = dwg.GetDrawingDataSummary().Max(x => x.GetTimeStampValue());
                        }

                        // A null max compares as false here, so the limit stays at the
                        // last-checked time.
                        if (max > earliestChangeDateTime)
                        {
                            earliestChangeDateTime = max.Value;
                        }

                        if (max != null)
                        {
                            DrawingsChecked = dwg.GetDrawingDataSummary().Count > 0 && max.Value >= earliestChangeDateTime;
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorLog.WriteLine(MyResources.DwgDropAdapter_FailedWorkingWithModelObject, e);
                }

                var settingsFilePath = Options.ImportedFilePath;
                // Basics are enabled only when the settings file is the one that was imported and
                // a last-checked time exists.
                BasicsEnabled = Options.SettingsFilePath == settingsFilePath && LastImportTimeFile.HasValue;
                // Never clears an existing check. It becomes true when basics are disabled, or
                // when the conversion has drawing summaries or object references.
                BasicsChecked = BasicsChecked || !BasicsEnabled || !reasonNoDwgSelected;

                var basePoints = new List<BasePointElement>();

                // Each BasePoint object in the model becomes one list entry, named after that
                // object.
                foreach (var a in Utils.GetModelObjects().OfType<BasePoint>())
                {
                    var basePointElement = new BasePointElement(a) { Name = a.Name };
                    basePoints.Add(basePointElement);
                }                        

                var storedIndex = basePoints.FindIndex(candidate => Options.BaseString == candidate?.Guid);
                // The index is set before the list is replaced, so the selection notification
                // fires before the list notification.
                SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;
                BasePointObjects = new BindableList<BasePointElement>(basePoints);
                // Runs only when no stored guid matched. It selects the first base point flagged
                // as current, or else the last one. Example: with three points and the second
                // flagged current, the result is 1; with none flagged, it is 2. With no points,
                // the loop is skipped and the index stays 0.
                for (var index = 0; storedIndex < 0 && index < basePoints.Count; index++)
                {
                    if (Options.BaseString == basePoints[index]?.Guid)
                    {
                        SelectedBasePointIndex = index;
                        break;
                    }

                    if (basePoints[index].BasePoint.IsCurrentBasePoint)
                    {
                        SelectedBasePointIndex = index;
                        break;
                    }

                    SelectedBasePointIndex = basePoints.Count - 1;
                }
                // BasicsText depends on BasicsEnabled and LastImportTimeFile, so it is refreshed
                // once at the end.
                OnPropertyChanged(nameof(BasicsText));
            }

            private HashSet<GridSystem> ReadGridSystems(Options opts)
            {
                string modelPath = opts.Model.GetInfo().ModelPath;

                // Grid files are looked for beneath a folder named by Config.DxfCounter inside the
                // model folder.
                string dir = Path.Combine(modelPath, Config.DxfCounter);

                string extensions = ".dwg.gridlines";

                List<string> gridFiles;
                HashSet<GridSystem> gridData;

                try
                {
                    // Searches all subfolders for .txt files.
                    gridFiles = Directory.
                        EnumerateFiles(dir, "*.txt", SearchOption.AllDirectories)
                        .Where(file => extensions.Contains(Path.GetExtension(file).TrimStart('.').ToLowerInvariant()))
                        .ToList();

                    gridData = new HashSet<GridSystem>();

                    foreach (var gridFile in gridFiles)
                    {
                        string[] list = File.ReadAllLines(gridFile);
                        // Each file yields one GridSystem; when a key repeats, the later line
                        // overwrites the earlier value.
                        GridSystem gridSystem = new GridSystem();

                        foreach (var first1 in list)
                        {
                            // The key part returned by SplitLine is not used; the axis is taken
                            // from the raw line's first character instead. Example: "x#0
                            // 6000#12000" gives valueText "0 6000#12000", and ExtractValue returns
                            // "0 6000".
                            SplitLine(first1, out string valueText);
                            string number = ExtractValue(valueText);

                            if (AxisRegex.IsMatch(first1))
                            {
                                switch (first1[0])
                                {
                                    case 'x':
                                        gridSystem.CoordinatesX = number;
                                        break;

                                    case 'y':
                                        gridSystem.CoordinatesY = number;
                                        break;

                                    case 'z':
                                        gridSystem.CoordinatesZ = number;
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (NameRegex.IsMatch(first1))
                            {
                                gridSystem.Name = ExtractValue(valueText);
                            }
                        }

                        // GridSystem has no equality override, so the set compares by reference
                        // and files with identical contents are all kept.
                        gridData.Add(gridSystem);
                    }
                }
                catch (Exception e)
                {
                    Utils.WriteLine(e.Message);
                    gridData = null;
                }

                return gridData;
            }

            /// <summary>
            /// Returns the first run of characters before a '#' or line break, or null when the
            /// text is empty or begins with one of them.
            /// </summary>
            private static string ExtractValue(string text)
            {
                var match = ValueRegex.Match(text);
                return match.Success ? match.Groups[0].Value : null;
            }

            /// <summary>
            /// Splits at the first '#': the part before it is returned and the rest goes to value.
            /// A line without '#' returns the whole line and sets value to the empty string.
            /// </summary>
            private static string SplitLine(string line, out string value)
            {
                var indexOfHash = line.IndexOf("#", StringComparison.Ordinal);
                if (indexOfHash < 0)
                {
                    value = string.Empty;
                    return line;
                }
                var name = line.Substring(0, indexOfHash);

                value = line.Substring(indexOfHash + 1);
                return name;
            }
        }

        /// <summary>
        /// Holds one grid file's raw coordinate strings for each axis, plus its name, without
        /// parsing them further.
        /// </summary>
        public sealed class GridSystem
        {
            public string CoordinatesX;
            public string CoordinatesY;
            public string CoordinatesZ;
            private string name;

            public string Name { get { return name; } set { name = value; } }
        }

        public sealed class BasePointElement : NamedItem
        {
            /// <summary>
            /// _imBase is the wrapped model object; fCachedValue holds the plain name that was
            /// assigned.
            /// </summary>
            private readonly BasePoint _imBase;
            private string fCachedValue;

            public BasePointElement(BasePoint point)
            {
                _imBase = point;
            }

            public string Guid
            {
                // Null when no BasePoint is wrapped.
                get { var point = _imBase; return point?.Guid.ToString(); }
            }


            public BasePoint BasePoint { get { return _imBase; } }

            /// <summary>
            /// Compares guid, displayed Name (including any coordinate-system suffix) and model Id;
            /// the list setter uses it to skip rebuilding unchanged lists.
            /// </summary>
            public bool IsSameAs(BasePointElement other)
            {
                if (other == null) return false;
                if (Guid == other.Guid
                     && Name == other.Name
                     && BasePoint.Id == other.BasePoint.Id)
                {
                    return true;
                }
                return false;
            }

            public override string Name
            {
                get
                {
                    // Example: with the name "BP1" and coordinate system "CS1", the getter returns
                    // "BP1 #CS1 - ".
                    if (BasePoint != null && !string.IsNullOrEmpty(BasePoint.CoordinateSystem))
                    {
                        return fCachedValue + " #" + BasePoint.CoordinateSystem + " - ";
                    }

                    return fCachedValue;
                }
                set
                {
                    // Compares against the plain stored name, not the decorated value that the
                    // getter returns.
                    if (fCachedValue == value)
                    {
                        return;
                    }

                    fCachedValue = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
    }
    #endregion

}

/*
 * Backs the drawing export grid. It fetches the filtered drawings and the server's record of
 * uploaded sheets, merges them into one list of DrawingItem rows, and exposes discipline choices
 * and visibility flags for binding. Options must be set before LoadDrawings runs. The view runs
 * LoadDrawings on a thread-pool thread; it replaces List and then calls RefreshNextEnabled. A
 * change to NextEnabled is posted through the AsyncOperation captured when the model was created,
 * so changed listeners run on that context. The static StaticLastBuildingModelID is shared by
 * every instance and decides when the drawing filter is reset.
 */
#pragma warning disable 1591

namespace a {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using Tekla.Structures.Drawing;
    using Tekla.Structures.DrawingInternal;
    using ViewFragment = Calbedex.Plugins.Core.RPC.ViewFragment;
    using DrawingExportSettings = Calbedex.Plugins.Core.RPC.DrawingExportSettings;

    public sealed partial class DrawingExportView {
        public sealed class ExportViewModel : AsyncLoaderBase, IPropertyNotifier
        {
            private ObservableList<DrawingItem> drawingItems;
            private string constantDisciplineValue;
            private string disciplineName;
            private string subDisciplineName;
            private bool constantDisciplineVisible;
            private List<string> drawingParameters;
            private List<string> drawingParametersMain;
            private int disciplineIndex;
            private int subDisciplineIndex;
            private bool nextEnabled;
            private EventHandler changed;
            /// <summary>
            /// Created at construction, so it captures the synchronization context current then.
            /// Posting through it makes RaiseChanged run on that context even when NextEnabled is
            /// set from a thread-pool thread.
            /// </summary>
            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            /// <summary>
            /// Raw Drawing parameter names, filled by LoadDrawings. Both display lists put one
            /// extra entry in front of these names, so a combo index minus that offset gives a
            /// position in this list.
            /// </summary>
            internal List<string> drawingParameterNames = new List<string>();
            /// <summary>
            /// Resetting the shared static to -1 makes the first LoadDrawings treat any selected
            /// building model id other than -1 as new, so Options.SetFilter is called.
            /// </summary>
            public ExportViewModel() => StaticLastBuildingModelID = -1;
            public void AddChangedListener(EventHandler handler) {
                changed += handler;
            }
            public void RemoveChangedListener(EventHandler handler) {
                changed -= handler;
            }
            public Visibility WarningTextVisibility {
                get {
                    // A null List counts as having no missing names.
                    bool missingName = List != null && List.Any(x => x.IsSelected && string.IsNullOrWhiteSpace(x.Name));
                    return missingName ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            public int LastBuildingModelID { get; set; }
            /// <summary>
            /// Static, so the value outlives a single view model and is shared by all instances.
            /// </summary>
            public static int? StaticLastBuildingModelID { get; set; }
            public ExportOptions Options { get; set; }
            public bool NextEnabled {
                get => nextEnabled;
                // Notifies and posts only on a real change, so repeated RefreshNextEnabled calls
                // that give the same result raise nothing.
                set {
                    if (nextEnabled == value) {
                        return;
                    }
                    nextEnabled = value;
                    NotifyPropertyChanged(StringTable.Get(258917955));
                    asyncOperation.Post(new SendOrPostCallback(RaiseChanged), null);
                }
            }
            public ObservableList<DrawingItem> List {
                get => drawingItems;
                set {
                    drawingItems = value;
                    NotifyPropertyChanged(StringTable.Get(258923013));
                    NotifyPropertyChanged(StringTable.Get(258918852));
                }
            }
            public bool ConstantDisciplineVisible {
                get => constantDisciplineVisible;
                set {
                    constantDisciplineVisible = value;
                    NotifyPropertyChanged(StringTable.Get(258918818));
                    NotifyPropertyChanged(StringTable.Get(258918786));
                }
            }
            public string ConstantDisciplineValue {
                get => constantDisciplineValue;
                set {
                    constantDisciplineValue = value;
                    NotifyPropertyChanged(StringTable.Get(258918810));
                }
            }
            public string DisciplineName {
                get => disciplineName;
                set {
                    disciplineName = value;
                    NotifyPropertyChanged(StringTable.Get(258918520));
                }
            }
            /// <summary>
            /// Computed and with no backing field, so bindings refresh only when a setter raises a
            /// notification for it.
            /// </summary>
            public bool DisciplineVisible => !ConstantDisciplineVisible;
            public string SubDisciplineName {
                get => subDisciplineName;
                set {
                    subDisciplineName = value;
                    NotifyPropertyChanged(StringTable.Get(258918477));
                    NotifyPropertyChanged(StringTable.Get(258918437));
                    NotifyPropertyChanged(StringTable.Get(258918403));
                }
            }
            /// <summary>
            /// A null or empty sub-discipline name hides the sub-discipline column.
            /// </summary>
            public bool SubDisciplineVisible => !string.IsNullOrEmpty(subDisciplineName);
            public string DisciplineColumnName => StringTable.Get(258907584);
            public string SubDisciplineColumnName => StringTable.Get(258907695);
            public int DisciplineIndex {
                get => disciplineIndex;
                set {
                    disciplineIndex = value;
                    NotifyPropertyChanged(StringTable.Get(258918430));
                }
            }
            public int SubDisciplineIndex {
                get => subDisciplineIndex;
                set {
                    subDisciplineIndex = value;
                    NotifyPropertyChanged(StringTable.Get(258918644));
                }
            }
            public bool DrawingNumberVisibility {
                get {
                    return List != null && List.Any(x => !string.IsNullOrEmpty(x.SheetNumber));
                }
            }
            public List<string> DrawingParameters {
                get => drawingParameters;
                set {
                    drawingParameters = value;
                    NotifyPropertyChanged(StringTable.Get(258918605));
                }
            }
            public List<string> DrawingParametersMain {
                get => drawingParametersMain;
                set {
                    drawingParametersMain = value;
                    NotifyPropertyChanged(StringTable.Get(258918565));
                }
            }
            public Dictionary<string, string> ExistingUploads { get; set; }
            /// <summary>
            /// Rebuilds one row's view-port choices. Only candidates that SessionState.IsModelView
            /// accepts are kept. A view with a blank name is labelled with a prefix plus its
            /// ViewType. The choices are sorted by name, and an empty entry with a null view and
            /// null elevation goes in at index 0. The row's index is read first and written back
            /// after ViewPorts is replaced, so the choice survives the swap. With no candidates the
            /// list holds only the empty entry, and index 0 selects it.
            /// </summary>
            public void AssignViewPorts(List<View> viewCandidates, ref DrawingItem viewholder) {
                int selectedViewPortIndex = viewholder.SelectedViewPortIndex;
                viewCandidates = viewCandidates.OrderBy(v => v.Name).ToList();
                ViewPortItem emptyViewPort = new ViewPortItem();
                emptyViewPort.Name = StringTable.Get(258918529);
                emptyViewPort.view = null;
                emptyViewPort.elevation = default(double?);
                List<ViewPortItem> viewPorts = new List<ViewPortItem>();
                foreach (View view in viewCandidates) {
                    if (!SessionState.IsModelView(view)) {
                        continue;
                    }
                    double? z = view.ViewCoordinateSystem.Origin.Z;
                    string viewName = !string.IsNullOrWhiteSpace(view.Name) ? view.Name : StringTable.Get(258918548) + view.ViewType.ToString();
                    ViewPortItem viewPort = new ViewPortItem();
                    viewPort.Name = viewName;
                    // Id is the view identifier's GUID as a string.
                    viewPort.Id = view.GetIdentifier().GUID.ToString();
                    viewPort.view = view;
                    viewPort.elevation = z;
                    viewPorts.Add(viewPort);
                }
                viewPorts = viewPorts.OrderBy(v => v.Name).ToList();
                viewPorts.Insert(0, emptyViewPort);

                viewholder.ViewPorts = viewPorts;
                viewholder.SelectedViewPortIndex = selectedViewPortIndex;
            }
            /// <summary>
            /// NextEnabled is cleared first and is only set again by RefreshNextEnabled after a
            /// successful load. If the exception path below is taken, it stays false, and List and
            /// ExistingUploads keep their earlier values.
            /// </summary>
            internal override void LoadDrawings(object state)
            {
                NextEnabled = false;
                Dictionary<string, string> alreadySelectedSheets = new Dictionary<string, string>();
                Dictionary<string, ViewFragment> buildingModelRevision = new Dictionary<string, ViewFragment>();
                string fileToSelect = string.Empty;
                List<Drawing> drawings = Options.GetFilteredDrawings();
                ExportClient start = Options.GetSitesApi();
                try {
                    DrawingExportSettings exportSettings = start.GetDrawingExportSettings(Options.SelectedSiteId, new int?(Options.SelectedBuildingModelId));
                    foreach (ViewFragment sheet in exportSettings.Sheets) {
                        // A server sheet is kept only if its ExternalID equals the GUID string of
                        // some filtered drawing. Any other sheet is logged by name and id and
                        // skipped.
                        if (drawings.All(d => d.GetIdentifier().GUID.ToString() != sheet.ExternalID)) {
                            Diagnostics2.GetInstance().Log(StringTable.Get(258919270) + sheet.SheetName + StringTable.Get(258919286) + sheet.ExternalID + StringTable.Get(258919243), null, false, true);
                            continue;
                        }
                        alreadySelectedSheets[sheet.ExternalID] = sheet.SheetName;
                        buildingModelRevision[sheet.ExternalID] = sheet;
                    }
                    ViewFragment latestUploadedContent = exportSettings.BuildingModel?.MainUpload;
                    if (exportSettings.Sheets.Count > 0) {
                        // OrderBy followed by Last gives the sheet with the latest UploadedDate.
                        // For example, a MainUpload at 10:00 and a newest sheet at 11:00 make the
                        // sheet win, and its GeometrySelection becomes fileToSelect. If neither
                        // exists, fileToSelect stays empty.
                        ViewFragment metaSheet = exportSettings.Sheets.OrderBy(to => to.UploadedDate).Last();
                        if (latestUploadedContent == null || metaSheet.UploadedDate > latestUploadedContent.UploadedDate)
                            latestUploadedContent = metaSheet;
                    }
                    if (latestUploadedContent != null)
                        fileToSelect = latestUploadedContent.GeometrySelection;

                    // The filter is applied only when the building model differs from the last one
                    // loaded, so reloading the same model keeps the user's current filter.
                    if (StaticLastBuildingModelID != Options.SelectedBuildingModelId) {
                        StaticLastBuildingModelID = Options.SelectedBuildingModelId;
                        Options.SetFilter(fileToSelect);
                    }
                    LastBuildingModelID = Options.SelectedBuildingModelId;
                    ExportOptions.ExportOptionsState pairedSettings = Options.SharedSettings;
                    List<DrawingItem> list = new List<DrawingItem>();
                    drawingParameterNames = Formatter.GetParameterNames(typeof(Drawing));
                    // Deferred LINQ query, so ParameterFormatter.Format runs again each time
                    // displayNames is enumerated, including once per drawing in the loop below.
                    IEnumerable<string> displayNames = drawingParameterNames.Select(p => ParameterFormatter.Format(p));
                    List<string> parameters = new List<string>() { StringTable.Get(258919225) };
                    parameters.AddRange(displayNames);
                    DrawingParameters = parameters;
                    // The offset is the count of leading entries, 1 here. With 20 names,
                    // DrawingParameters has 21 entries, so SubDisciplineIndex 5 maps to
                    // drawingParameterNames[4].
                    int subDisciplineOffset = DrawingParameters.Count - drawingParameterNames.Count;
                    parameters = new List<string>() { StringTable.Get(258919175) };
                    parameters.AddRange(displayNames);
                    DrawingParametersMain = parameters;
                    int disciplineOffset = DrawingParametersMain.Count - drawingParameterNames.Count;
                    ConstantDisciplineValue = pairedSettings.ConstantDisciplineValue;
                    DisciplineName = pairedSettings.DisciplineName;
                    SubDisciplineName = pairedSettings.SubDisciplineName;
                    // Index 0 is the leading entry rather than a parameter, so choosing it
                    // switches to the constant discipline value.
                    ConstantDisciplineVisible = DisciplineIndex == 0;
                    // Rows selected before this reload, keyed by ExternalID, so the new rows keep
                    // their selection and view ports. Add throws on a duplicate ExternalID, and
                    // the catch below reports it.
                    Dictionary<string, DrawingItem> currentlySelected = new Dictionary<string, DrawingItem>();
                    if (List != null)
                        foreach (DrawingItem item in List)
                            if (item.IsSelected)
                                currentlySelected.Add(item.ExternalID, item);
                    foreach (Drawing drw in drawings) {
                        string extGuid = drw.GetIdentifier().GUID.ToString();
                        bool alreadySelected = currentlySelected.ContainsKey(extGuid);
                        // Initializer order matters here. DrawingID is assigned before IsSelected
                        // and ActionList is still null, so the IsSelected guard keeps a
                        // carried-over selection only when DrawingID is non-zero.
                        DrawingItem drawing = new DrawingItem() {
                            DrawingID = drw.GetIdentifier().ID,
                            Name = drw.Name,
                            Title1 = drw.Title1,
                            ExternalID = extGuid,
                            Discipline = null,
                            SubDiscipline = null,
                            IsSelected = alreadySelected,
                            SelectedViewPortIndex = alreadySelected ? currentlySelected[extGuid].SelectedViewPortIndex : 0,
                            ViewPorts = alreadySelected ? currentlySelected[extGuid].ViewPorts : null,
                            LastUpload = string.Empty,
                            SheetNumber = SheetNumberReader.GetSheetNumber(drw),
                            drawing = drw
                        };
                        // A server sheet can be keyed by either the drawing GUID or this
                        // submission id, so both are checked and both are removed below.
                        string drawingSub_id = Formatter.GetSubmissionId(drawing.ExternalID, Options.GetToken());
                        if (buildingModelRevision.TryGetValue(drawing.ExternalID, out ViewFragment dufuItem)) {
                            // Server upload time, converted to local time and formatted with the
                            // table's format string.
                            drawing.LastUpload = dufuItem.UploadedDate.ToLocalTime().ToString(StringTable.Get(258891797));
                        }
                        drawing.ActionList = new List<ExportOptions.DrawingExportData.ExportState>();
                        // A drawing already on the server offers Update and Delete; any other
                        // drawing offers only New. The default Action is the first entry, so it is
                        // Update or New.
                        if (alreadySelectedSheets.ContainsKey(drawing.ExternalID) || alreadySelectedSheets.ContainsKey(drawingSub_id)) {
                            drawing.ActionList.Add(ExportOptions.DrawingExportData.ExportState.Update);
                            drawing.ActionList.Add(ExportOptions.DrawingExportData.ExportState.Delete);
                        } else {
                            drawing.ActionList.Add(ExportOptions.DrawingExportData.ExportState.New);
                        }
                        drawing.Action = drawing.ActionList[0];

                        // For assembly drawings, the drawing's own SheetNumber replaces the value
                        // from SheetNumberReader.
                        if (drw is AssemblyDrawing assemblyDrawing) {
                            drawing.SheetNumber = assemblyDrawing.SheetNumber.ToString();
                        }

                        // Removing by both keys leaves in the dictionary only server sheets that
                        // no drawing claimed.
                        buildingModelRevision.Remove(drawing.ExternalID);
                        buildingModelRevision.Remove(drawingSub_id);
                        list.Add(drawing);
                        foreach (string item in displayNames) {
                            // The index minus the offset turns a combo position into a raw name.
                            // For example, DisciplineIndex 4 with offset 1 reads
                            // drawingParameterNames[3].
                            if (item == DrawingParametersMain[DisciplineIndex])
                                drawing.Discipline = Formatter.GetParameterValue(drw, drawingParameterNames[DisciplineIndex - disciplineOffset]);
                            if (item == DrawingParameters[SubDisciplineIndex])
                                drawing.SubDiscipline = Formatter.GetParameterValue(drw, drawingParameterNames[SubDisciplineIndex - subDisciplineOffset]);
                        }
                    }
                    // A row built from a leftover server sheet has DrawingID 0 and offers only
                    // Delete.
                    foreach (ViewFragment item in buildingModelRevision.Values) {
                        DrawingItem sheet = new DrawingItem {
                            DrawingID = 0,
                            Name = item.SheetName,
                            IsSelected = true,
                            Discipline = null,
                            ExternalID = item.ExternalID
                        };
                        sheet.LastUpload = item.UploadedDate.ToLocalTime().ToString(StringTable.Get(258891797));
                        sheet.ActionList = new List<ExportOptions.DrawingExportData.ExportState>() { ExportOptions.DrawingExportData.ExportState.Delete };
                        sheet.Action = sheet.ActionList[0];
                        list.Add(sheet);
                    }
                    // Puts selected rows first. List.Sort is not stable, so the order inside each
                    // group can change.
                    list.Sort((x, y) => y.IsSelected.CompareTo(x.IsSelected));
                    // Assigned only once the list is complete, so bindings never see a half-built
                    // list.
                    List = new ObservableList<DrawingItem>(list);
                    RefreshNextEnabled(null);
                    ExistingUploads = alreadySelectedSheets;
                } catch (Exception ex) {
                    // Reports the exception together with the client that was in use.
                    ErrorReporter.Report(ex, start);
                }
            }
            /// <summary>
            /// NextEnabled ends up true only when at least one row is selected and no selected row
            /// has a blank name. For example, two selected rows where one has the name "  " gives
            /// false.
            /// </summary>
            internal void RefreshNextEnabled(object state)
            {
                NotifyPropertyChanged(StringTable.Get(258919198));
                bool missingNames = WarningTextVisibility == Visibility.Visible;
                if (missingNames) NextEnabled = false;
                else {
                    NextEnabled = List != null && List.Any(x => x.IsSelected);
                }
            }
            private void RaiseChanged(object state)
            {
                // Copied to a local first so a listener removed on another thread between the
                // check and the call cannot cause a null invocation.
                EventHandler handler = changed;
                if (handler == null) {
                    return;
                }
                // Raised with a null sender and null args, which the view passes on unchanged.
                handler.Invoke(null, null);
            }
            /// <summary>
            /// One view-port choice. view is null for the empty entry at index 0.
            /// </summary>
            public sealed class ViewPortItem : NamedItem {
                public double? elevation;
                public View view;
                public override string Name { get; set; }
            }
            /// <summary>
            /// One grid row. Rows built from a Drawing carry it in drawing; rows built from a
            /// leftover server sheet have DrawingID 0 and no drawing.
            /// </summary>
            public sealed class DrawingItem : NamedItem {
                private bool isSelected;
                public Drawing drawing;
                private int selectedViewPortIndex;
                private List<ViewPortItem> viewPorts;
                public bool IsSelected {
                    get => isSelected;
                    set {
                        if (isSelected == value) {
                            return;
                        }
                        isSelected = value;
                        // Setting the value to true is undone when the row has no ActionList and
                        // DrawingID is 0. The notification still fires, so the checkbox re-reads
                        // the reverted value.
                        bool nothingToExport = ActionList == null && DrawingID == 0;
                        if (nothingToExport) isSelected = false;
                        NotifyPropertyChanged(StringTable.Get(258923045));
                    }
                }
                public string Discipline { get; set; }
                public string SubDiscipline { get; set; }
                public override string Name { get; set; }
                public string Title1 { get; set; }
                public string LastUpload { get; set; }
                public string SheetNumber { get; set; }
                /// <summary>
                /// Index into ViewPorts; ExecuteExport reads ViewPorts[SelectedViewPortIndex].view.
                /// </summary>
                public int SelectedViewPortIndex {
                    get => selectedViewPortIndex;
                    set {
                        if (value == selectedViewPortIndex) {
                            return;
                        }
                        selectedViewPortIndex = value;
                        NotifyPropertyChanged(StringTable.Get(258918680));
                    }
                }
                public List<ViewPortItem> ViewPorts {
                    get => viewPorts;
                    set {
                        if (viewPorts == value) {
                            return;
                        }
                        viewPorts = value;
                        NotifyPropertyChanged(StringTable.Get(258918900));
                    }
                }
                public int DrawingID { get; set; }
                public string ExternalID { get; set; }
                public List<ExportOptions.DrawingExportData.ExportState> ActionList { get; set; }
                public ExportOptions.DrawingExportData.ExportState Action { get; set; }
            }
        }
    }
}
#pragma warning restore 1591

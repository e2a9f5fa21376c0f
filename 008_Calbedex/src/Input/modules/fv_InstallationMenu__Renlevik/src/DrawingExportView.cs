/*
 * A WPF control that hosts the export grid. An ExportViewModel is its DataContext, and the model's
 * changed signal is forwarded as NextEnabledChanged. Checkbox and combo events become selection
 * changes and filter changes. Reloads queue ExportViewModel.LoadDrawings on the thread pool,
 * passing the Dispatcher as state. ExecuteExport turns the selected rows into
 * ExportOptions.DrawingExportData and warns about out-of-date drawings. It stops on a forbidden
 * name or a failed catalogue site check. Otherwise it writes the discipline choices back to the
 * shared settings and raises ExportRequested.
 */
#pragma warning disable 1591

namespace a {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Tekla.Structures.Drawing;

    public sealed partial class DrawingExportView : UserControl, IExportHost, IPropertyNotifier {
        public DrawingExportView()
        {
            InitializeComponent();
            SetViewModel(new ExportViewModel());
            // Subscribes after the model is set, so NextEnabled changes posted by the model reach
            // the host as NextEnabledChanged.
            GetViewModel().AddChangedListener(new EventHandler(TeklaViewModelPropertyChanged));
        }
        public event ExportCompletedHandler ExportRequested;
        public event EventHandler NextEnabledChanged;
        public string Title {
            get => StringTable.Get(258919418);
        }
        public bool NextEnabled {
            get => GetViewModel().NextEnabled;
        }
        /// <summary>
        /// A site counts as unrestricted only when Options.IsInCatalogue is false.
        /// </summary>
        public bool IsSiteUnrestricted() => !GetViewModel().Options.IsInCatalogue;
        private void TeklaViewModelPropertyChanged(object sender, EventArgs e)
        {
            EventHandler handler = NextEnabledChanged;
            if (handler == null) {
                return;
            }
            handler.Invoke(sender, e);
        }
        /// <summary>
        /// Applies the checkbox state to every selected grid row, not just the row whose box was
        /// clicked. An indeterminate checkbox is ignored. A newly selected row that has no view
        /// ports gets a list holding only the empty entry, so ExecuteExport can index ViewPorts[0].
        /// RefreshNextEnabled runs on the thread pool, and its result comes back through the
        /// model's posted changed event.
        /// </summary>
        private void HandleExportSelectedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            bool noState = cb is null || !cb.IsChecked.HasValue;
            if (noState) {
                return;
            }
            foreach (object selected in drawingsGrid.SelectedItems) {
                ExportViewModel.DrawingItem drawingItem = selected as ExportViewModel.DrawingItem;
                if (drawingItem is null) {
                    continue;
                }
                drawingItem.IsSelected = cb.IsChecked.Value;
                if (drawingItem.IsSelected && drawingItem.ViewPorts == null) {
                    GetViewModel().AssignViewPorts(new List<View>(), ref drawingItem);
                }
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().RefreshNextEnabled));
        }
        private void HandleFilterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            bool noneSelected = e.AddedItems.Count < 1;
            if (cb is null || noneSelected) {
                return;
            }
            bool dirty = false;
            // Index 0 is the leading entry, which maps to null. Any other index uses the text of
            // the added item.
            string filterSelected = e.AddedItems.Count == 0 || cb.SelectedIndex == 0 ? null : e.AddedItems[0].ToString();
            ExportOptions.ExportOptionsState pairedSettings = GetViewModel().Options.SharedSettings;
            // On the discipline box, index 0 shows the constant-discipline input and any other
            // index clears the constant value. Any other box is treated as the sub-discipline box,
            // which also copies the constant value into the shared settings.
            if (cb == disciplineBox) {
                if (cb.SelectedIndex == 0 || filterSelected == null) {
                    filterSelected = null;
                }
                GetViewModel().ConstantDisciplineVisible = cb.SelectedIndex == 0;
                if (!GetViewModel().ConstantDisciplineVisible)
                    GetViewModel().ConstantDisciplineValue = null;
                if (pairedSettings.DisciplineName != filterSelected)
                    dirty = true;
                pairedSettings.DisciplineName = filterSelected;
            } else {
                if (pairedSettings.SubDisciplineName != filterSelected)
                    dirty = true;
                pairedSettings.SubDisciplineName = filterSelected;
                pairedSettings.ConstantDisciplineValue = GetViewModel().ConstantDisciplineValue;
            }
            // A reload is queued only when the stored name actually changed, so reselecting the
            // same entry does not reload.
            if (dirty)
                QueueReload();
        }
        public ExportOptions Options {
            get => GetViewModel().Options;
            set => GetViewModel().Options = value;
        }
        public void NoopInitializer() {
        }
        /// <summary>
        /// Casts the DataContext, so it throws if the DataContext holds some other type.
        /// </summary>
        public ExportViewModel GetViewModel() => (ExportViewModel) this.DataContext;
        public void SetViewModel(ExportViewModel viewModel) => this.DataContext = viewModel;
        /// <summary>
        /// Recurses only into entries that are DrawingItem rows with IsSelected true; all other
        /// entries are skipped.
        /// </summary>
        private void ValidateDrawingExportSelectionStatusRecursive(IList items)
        {
            foreach (object item in items) {
                ExportViewModel.DrawingItem drawingItem = item as ExportViewModel.DrawingItem;
                if (drawingItem is null) {
                    continue;
                }
                if (drawingItem.IsSelected) {
                    ValidateDrawingExportSelectionStatusRecursive(drawingItem);
                }
            }
        }
        public void NoopHandler() {
        }
        /// <summary>
        /// Does nothing when no one subscribes to ExportRequested. A forbidden name stops the
        /// export at that row, before DrawingExportData is stored on Options. Each entry carries
        /// the View of the row's chosen view port, which is null for the empty entry.
        /// </summary>
        public void ExecuteExport() {
            if (ExportRequested != null) {
                List<ExportViewModel.DrawingItem> drawingListStructure = new List<ExportViewModel.DrawingItem>();
                List<ExportOptions.DrawingExportData> exportData = new List<ExportOptions.DrawingExportData>();
                ObservableList<ExportViewModel.DrawingItem> drawings = GetViewModel().List;
                foreach (ExportViewModel.DrawingItem drawingItem in drawings.Where(x => x.IsSelected)) {
                    bool drawingNotUpToDate = drawingItem.drawing.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate;
                    if (drawingNotUpToDate) {
                        drawingListStructure.Add(drawingItem);
                    }
                    if (NameValidator.IsForbidden(drawingItem.Name)) {
                        System.Windows.MessageBox.Show(StringTable.Get(258919379) + drawingItem.Name + StringTable.Get(258919340), StringTable.Get(258919021));
                        return;
                    }
                    exportData.Add(new ExportOptions.DrawingExportData() {
                        DrawingID = drawingItem.DrawingID,
                        DrawingExternalID = drawingItem.ExternalID,
                        DrawingFolderName = Formatter.GetDrawingUrl(drawingItem.ExternalID, Options.GetToken()),
                        DrawingView = drawingItem.ViewPorts[drawingItem.SelectedViewPortIndex].view,
                        DrawingAction = drawingItem.Action,
                        Name = drawingItem.Name,
                        DrawingSheetNumber = drawingItem.SheetNumber,
                        Drawing = drawingItem.drawing,
                    });
                }
                // Lists the mark and name of each out-of-date drawing in one message. The message
                // is only informational, and the export continues after it.
                if (drawingListStructure.Count > 0) {
                    StringBuilder m = new StringBuilder();
                    drawingListStructure.ForEach((ExportViewModel.DrawingItem x) => {
                        m.Append(x.drawing.Mark + StringTable.Get(258876091) + x.Name + StringTable.Get(258872391));
                    });
                    System.Windows.MessageBox.Show(string.Format(StringTable.Get(258918997), m));
                    drawingListStructure.Clear();
                }
                GetViewModel().Options.DrawingExportData = exportData;
                // SelectedSheets is replaced only when the last load found existing uploads;
                // otherwise the earlier value is kept.
                if (GetViewModel().ExistingUploads != null && GetViewModel().ExistingUploads.Count > 0) {
                    GetViewModel().Options.SelectedSheets = GetViewModel().ExistingUploads;
                }
                ExportClient start;
                Calbedex.Plugins.Core.RPC.SiteRestrictions siteRestrictions;
                string msg;
                // Only catalogue sites are checked against the site restrictions. A null result or
                // invalid drawings stop the export after a message, but DrawingExportData has
                // already been stored on Options by then.
                if (GetViewModel().Options.IsInCatalogue) {
                    start = GetViewModel().Options.GetSitesApi();
                    siteRestrictions = start.GetSiteInfo(GetViewModel().Options.SelectedSiteId, new int?(GetViewModel().Options.SelectedBuildingModelId));
                    if (siteRestrictions == null) {
                        System.Windows.MessageBox.Show(StringTable.Get(258916587));
                        return;
                    }
                    if (SessionState.HasInvalidDrawings(GetViewModel().Options, siteRestrictions, out msg)) {
                        System.Windows.Forms.MessageBox.Show(msg);
                        return;
                    }
                }
                // The discipline choices are saved just before ExportRequested is raised, so the
                // next LoadDrawings restores them from the shared settings.
                ExportOptions.ExportOptionsState sharedSettings = GetViewModel().Options.SharedSettings;
                sharedSettings.ConstantDisciplineValue = GetViewModel().ConstantDisciplineValue;
                sharedSettings.DisciplineName = GetViewModel().DisciplineName;
                sharedSettings.SubDisciplineName = GetViewModel().SubDisciplineName;
                ExportRequested.Invoke();
            }
        }
        public void QueueReload()
        {
            WaitCallback callback = new WaitCallback(GetViewModel().LoadDrawings);
            // The Dispatcher is passed as LoadDrawings' state argument.
            ThreadPool.QueueUserWorkItem(callback, this.Dispatcher);
        }
        public void ReloadDrawings()
        {
            // Clearing List first empties the grid until the queued load assigns the new list.
            GetViewModel().List = null;
            QueueReload();
        }
        /// <summary>
        /// Validates the row that owns the opened combo if it is not in the grid selection, then
        /// validates all selected grid rows.
        /// </summary>
        private void HandleViewPortDropDownOpened(object sender, EventArgs e)
        {
            ComboBox dropDownComboBox = sender as ComboBox;
            if (dropDownComboBox is null) {
                return;
            }
            ExportViewModel.DrawingItem drawingItem = dropDownComboBox.DataContext as ExportViewModel.DrawingItem;
            if (drawingItem is null) {
                return;
            }
            if (!drawingsGrid.SelectedItems.Contains(drawingItem)) {
                ValidateDrawingExportSelectionStatusRecursive(drawingItem);
            }
            ValidateDrawingExportSelectionStatusRecursive(drawingsGrid.SelectedItems);
        }
    }
}

/*
 * Window that gathers IFC export options and runs the export. The constructor keeps the model,
 * builds the controls, then fills the base-point and property-set combo boxes. On Export, the
 * radio buttons and combo selections are copied into an IFCExportPlugin.PluginData, which is
 * passed with the model to ExportLauncher.Export, and then the window closes.
 */
namespace Wizard {
    
    
    public sealed partial class IfcExportWindow : System.Windows.Window {
        
        private readonly Tekla.Structures.Model.Model model;
        
        public IfcExportWindow(Tekla.Structures.Model.Model model) {
            this.model = model;
            this.InitializeComponent();
            // Must follow InitializeComponent, since it sets ItemsSource on named controls that
            // exist only after that call.
            this.LoadOptions();
        }
        
        private void LoadOptions() {
            System.Collections.Generic.List<BasePointPage.BasePointItem> basePoints = new System.Collections.Generic.List<BasePointPage.BasePointItem>();
            // OfType keeps only BasePoint entries and skips other objects and nulls.
            foreach (Tekla.Structures.Model.BasePoint basePoint in System.Linq.Enumerable.OfType<Tekla.Structures.Model.BasePoint>(PathHelper.GetBasePoints())) {
                BasePointPage.BasePointItem item = new BasePointPage.BasePointItem(basePoint){Name = basePoint.Name};
                basePoints.Add(item);
            }
            // The list is reversed before binding, so the combo box shows the base points in
            // reverse order and LocationBy later takes its index from that order. For example,
            // points A, B, C appear as C, B, A, and choosing A gives index 2.
            basePoints.Reverse();
            this.locationByComboBox.ItemsSource = basePoints;
            this.additionalPSetsComboBox.ItemsSource = ModelQueries.GetPropertySetNames(this.model);
        }
        
        private void OnExportClick(object sender, System.Windows.RoutedEventArgs e) {
            IFCExportPlugin.PluginData data = new IFCExportPlugin.PluginData();
            data.OutputFile = this.outputFileTextBox.Text;
            // IsChecked is a nullable bool boxed for Convert.ToInt32, so checked gives 1 and
            // unchecked or null gives 0.
            data.CreateAll = System.Convert.ToInt32(this.createAllRadio.IsChecked);
            data.Assemblies = System.Convert.ToInt32(this.assembliesRadio.IsChecked);
            data.Bolts = System.Convert.ToInt32(this.boltsRadio.IsChecked);
            data.Welds = System.Convert.ToInt32(this.weldsRadio.IsChecked);
            data.SurfaceTreatments = System.Convert.ToInt32(this.surfaceTreatmentsRadio.IsChecked);
            data.GridExport = System.Convert.ToInt32(this.gridExportRadio.IsChecked);
            // SelectedIndex is -1 when nothing is chosen.
            data.LocationBy = this.locationByComboBox.SelectedIndex;
            data.ReinforcingBars = System.Convert.ToInt32(this.reinforcingBarsRadio.IsChecked);
            data.PourObjects = System.Convert.ToInt32(this.pourObjectsRadio.IsChecked);
            data.LayersNameAsPart = System.Convert.ToInt32(this.layersNameAsPartRadio.IsChecked);
            data.PLprofileToPlate = System.Convert.ToInt32(this.plProfileToPlateRadio.IsChecked);
            data.ExcludeSnglPrtAsmb = System.Convert.ToInt32(this.excludeSnglPrtAsmbRadio.IsChecked);
            data.LocsFromOrganizer = System.Convert.ToInt32(this.locsFromOrganizerRadio.IsChecked);
            data.AdditionalPSets = this.additionalPSetsComboBox.SelectionBoxItem.ToString();
            ExportLauncher.Export(this.model, data);
            this.Close();
        }
    }
}

/*
 * Fills a WPF options window with the currently selected base points and the model's property
 * sets. On Export it copies each radio button state and both combo selections into a PluginData
 * object, passes it with the constructor's model to the export runner and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;
using System.Windows;

namespace Wizard
{
    public sealed partial class IfcExportWindow : Window
    {
        private readonly Model model;

        public IfcExportWindow(Model model)
        {
            this.model = model;
            InitializeComponent();

            // Called after InitializeComponent because the combo boxes exist only once the XAML
            // has been loaded.
            LoadOptions();
        }

        private void LoadOptions()
        {
            List<BasePointViewModels.BasePointItem> items = new List<BasePointViewModels.BasePointItem>();
            // Only selected objects that are BasePoint instances are listed; with no such
            // selection the combo stays empty.
            foreach (BasePoint basePoint in ModelSelection.GetObjects().OfType<BasePoint>())
            {
                BasePointViewModels.BasePointItem item = new BasePointViewModels.BasePointItem(basePoint)
                {
                    Name = basePoint.Name
                };
                items.Add(item);
            }
            // The list is reversed, so SelectedIndex refers to the reversed order: with three base
            // points, index 0 is the last one enumerated.
            items.Reverse();
            locationByCombo.ItemsSource = items;
            additionalPSetsCombo.ItemsSource = PSetProvider.GetPropertySets(model);
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            IFCExportPlugin.PluginData pluginData = new IFCExportPlugin.PluginData();
            pluginData.OutputFile = outputFileBox.Text;
            // IsChecked is a nullable bool, and Convert.ToInt32 gives 1 for true and 0 for false
            // or null.
            pluginData.CreateAll = Convert.ToInt32(createAllRadio.IsChecked);
            pluginData.Assemblies = Convert.ToInt32(assembliesRadio.IsChecked);
            pluginData.Bolts = Convert.ToInt32(boltsRadio.IsChecked);
            pluginData.Welds = Convert.ToInt32(weldsRadio.IsChecked);
            pluginData.SurfaceTreatments = Convert.ToInt32(surfaceTreatmentsRadio.IsChecked);
            pluginData.GridExport = Convert.ToInt32(gridExportRadio.IsChecked);
            // SelectedIndex is -1 when no base point is chosen.
            pluginData.LocationBy = locationByCombo.SelectedIndex;
            pluginData.ReinforcingBars = Convert.ToInt32(reinforcingBarsRadio.IsChecked);
            pluginData.PourObjects = Convert.ToInt32(pourObjectsRadio.IsChecked);
            pluginData.LayersNameAsPart = Convert.ToInt32(layersNameAsPartRadio.IsChecked);
            pluginData.PLprofileToPlate = Convert.ToInt32(plateProfileRadio.IsChecked);
            pluginData.ExcludeSnglPrtAsmb = Convert.ToInt32(excludeSinglePartAssemblyRadio.IsChecked);
            pluginData.LocsFromOrganizer = Convert.ToInt32(locsFromOrganizerRadio.IsChecked);
            // Takes the text of the item shown in the combo box, not the item itself.
            pluginData.AdditionalPSets = additionalPSetsCombo.SelectionBoxItem.ToString();
            IfcExportRunner.Export(model, pluginData);
            Close();
        }
    }
}

/*
 * Builds the settings for an IFC export of the open model from the choices made in a WPF dialog.
 * The constructor fills two combo boxes, one with the model's base points and one with the model's
 * property set names. The export button then copies each radio button and combo box into a plugin
 * data object, inserts the export component into the same model and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Tekla.Structures.Model;

namespace App.Wizard
{
    public sealed partial class ExportWindow : Window
    {
        readonly Model model;
        public ExportWindow(Model model)
        {
            // The model is stored before the lists are filled, because FillLists reads property
            // set names from it.
            this.model = model;
            InitializeComponent();
            // This runs after InitializeComponent, because it writes to combo boxes that only
            // exist once the XAML has loaded.
            this.FillLists();
        }

        void FillLists()
        {
            var basePoints = new List<global::Wizard.BasePointPage.BasePointItem>();
            foreach (BasePoint basePoint in BasePointHelper.GetBasePoints().OfType<BasePoint>())
            {
                var item = new global::Wizard.BasePointPage.BasePointItem(basePoint)

                {
                    Name = basePoint.Name
                };
                basePoints.Add(item);
            }

            // The order is reversed, so SelectedIndex read at export time counts from the last
            // base point that GetBasePoints returns.
            basePoints.Reverse();

            this.locationByComboBox.ItemsSource = basePoints;
            this.additionalPSetsComboBox.ItemsSource = ModelValueHelper.GetPropertySetNames(this.model);
        }

        void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            var data = new IFCExportPlugin.PluginData();
            data.OutputFile = outputFileTextBox.Text;
            // IsChecked is a nullable bool: checked gives 1, while unchecked or null gives 0,
            // since Convert.ToInt32 turns a null object into 0.
            data.CreateAll = Convert.ToInt32(createAllRadio.IsChecked);
            data.Assemblies = Convert.ToInt32(assembliesRadio.IsChecked);
            data.Bolts = Convert.ToInt32(boltsRadio.IsChecked);
            data.Welds = Convert.ToInt32(weldsRadio.IsChecked);
            data.SurfaceTreatments = Convert.ToInt32(surfaceTreatmentsRadio.IsChecked);
            data.GridExport = Convert.ToInt32(gridExportRadio.IsChecked);
            // This is an index into the reversed list, not the base point itself, and it is -1
            // when nothing is selected.
            data.LocationBy = locationByComboBox.SelectedIndex;
            data.ReinforcingBars = Convert.ToInt32(reinforcingBarsRadio.IsChecked);
            data.PourObjects = Convert.ToInt32(pourObjectsRadio.IsChecked);
            data.LayersNameAsPart = Convert.ToInt32(layersNameAsPartRadio.IsChecked);
            data.PLprofileToPlate = Convert.ToInt32(plProfileToPlateRadio.IsChecked);
            data.ExcludeSnglPrtAsmb = Convert.ToInt32(excludeSinglePartAssemblyRadio.IsChecked);
            data.LocsFromOrganizer = Convert.ToInt32(locsFromOrganizerRadio.IsChecked);
            data.AdditionalPSets = additionalPSetsComboBox.SelectionBoxItem.ToString();
            // The data goes to the model the window was built with, and the dialog closes only
            // after the insert returns.
            ComponentWriter.InsertExportComponent(this.model, data);
            Close();
        }
    }
}

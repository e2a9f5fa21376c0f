/*
 * Builds the IFC export dialog. On construction it fills a location combo with the model's
 * coordinate systems and a property-set combo with names read from the model. On the create button
 * it copies every control into a PluginData record, passes it with the stored model to
 * IfcExporter.Export, and then closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IFCExportPlugin;
using Tekla.Structures.Model;

namespace PririLorExport;

/// <summary>
/// Interaction logic for IfcExportWindow.xaml
/// </summary>
public sealed partial class IfcExportWindow : Window
{
    readonly Model model;
    public IfcExportWindow(Model model)
    {
        this.model = model;
        InitializeComponent();
        // Must run after InitializeComponent, because it assigns ItemsSource on combos that the
        // XAML creates.
        InitLocalListOfCoordinateSystems();
    }

    void InitLocalListOfCoordinateSystems()
    {
        // Output variable
        BasePoint currentOrigin;

        List<GridExportPage.BasePointItem> updatedCoordinateSystems = [];
        // Get coordinate systems
        foreach (BasePoint origin in ModelQueries.GetCoordinateSystems().OfType<BasePoint>())
        {
            currentOrigin = origin;
            GridExportPage.BasePointItem tmpMatrix = new GridExportPage.BasePointItem(currentOrigin);
            tmpMatrix.Name = currentOrigin.Name;
            updatedCoordinateSystems.Add(tmpMatrix);
        }
        // The combo shows the systems in the reverse of the query order, so the SelectedIndex
        // later sent as LocationBy indexes this reversed list.
        updatedCoordinateSystems.Reverse();

        // Set to combo box
        LocationByCombo.ItemsSource = updatedCoordinateSystems;
        AdditionalPSetsCombo.ItemsSource = PartSetProvider.GetPropertySetNames(model);
    }

    void btnCreateIfcClick(object sender, RoutedEventArgs e)
    {
        PluginData pd = new PluginData();

        /* Create Data -structure */
        pd.OutputFile = OutputFileBox.Text;
        // Each radio becomes 1 when checked and 0 otherwise; a null IsChecked boxes to null, which
        // Convert.ToInt32 turns into 0.
        pd.CreateAll = Convert.ToInt32(CreateAllRadio.IsChecked);
        pd.Assemblies = Convert.ToInt32(AssembliesRadio.IsChecked);
        pd.Bolts = Convert.ToInt32(BoltsRadio.IsChecked);
        pd.Welds = Convert.ToInt32(WeldsRadio.IsChecked);
        pd.SurfaceTreatments = Convert.ToInt32(SurfaceTreatmentsRadio.IsChecked);
        pd.GridExport = Convert.ToInt32(GridExportRadio.IsChecked);
        // WPF reports -1 here when no coordinate system is selected.
        pd.LocationBy = LocationByCombo.SelectedIndex;
        pd.ReinforcingBars = Convert.ToInt32(ReinforcingBarsRadio.IsChecked);
        pd.PourObjects = Convert.ToInt32(PourObjectsRadio.IsChecked);
        pd.LayersNameAsPart = Convert.ToInt32(LayersNameAsPartRadio.IsChecked);
        pd.PLprofileToPlate = Convert.ToInt32(PlProfileToPlateRadio.IsChecked);
        pd.ExcludeSnglPrtAsmb = Convert.ToInt32(ExcludeSnglPrtAsmbRadio.IsChecked);
        pd.LocsFromOrganizer = Convert.ToInt32(LocsFromOrganizerRadio.IsChecked);
        // The text shown in the combo's selection box is sent, not the selected item object.
        pd.AdditionalPSets = AdditionalPSetsCombo.SelectionBoxItem.ToString();

        // The window closes only after Export returns.
        IfcExporter.Export(model, pd);

        Close();
    }
}

/*
 * Shows an IFC export dialog for a Tekla model. On construction it fills the location list with
 * BasePoint items and the property-set list from the model. On Export it copies each control into
 * a PluginData, passes that with the model to IfcExporter.dzj, and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IFCExportPlugin;
using Tekla.Structures.Model;

namespace ExportWizard
{
	public sealed partial class IfcExportWindow : Window
	{
		private readonly Model model;

		public IfcExportWindow(Model model)
		{
			this.model = model;
			InitializeComponent();
			LoadOptions();
		}

		private void LoadOptions()
		{
			List<ExportPanel.BasePointItem> list = new List<ExportPanel.BasePointItem>();
			foreach (BasePoint item in KeyBuilder.fpk().OfType<BasePoint>())
			{
				list.Add(new ExportPanel.BasePointItem(item)
				{
					Name = item.Name
				});
			}
			// The combo shows the BasePoints in the reverse of the order fpk yields them, and
			// LocationBy later stores an index into this reversed list.
			list.Reverse();
			LocationComboBox.ItemsSource = list;
			PropertySetComboBox.ItemsSource = PropertySetProvider.gkq(model);
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			PluginData pluginData = new PluginData();
			pluginData.OutputFile = OutputFileBox.Text;
			// Convert.ToInt32 on the boxed nullable bool gives 1 for checked and 0 for unchecked
			// or null; the other flags below follow the same rule.
			pluginData.CreateAll = Convert.ToInt32(CreateAllRadio.IsChecked);
			pluginData.Assemblies = Convert.ToInt32(AssembliesRadio.IsChecked);
			pluginData.Bolts = Convert.ToInt32(BoltsRadio.IsChecked);
			pluginData.Welds = Convert.ToInt32(WeldsRadio.IsChecked);
			pluginData.SurfaceTreatments = Convert.ToInt32(SurfaceTreatmentsRadio.IsChecked);
			pluginData.GridExport = Convert.ToInt32(GridExportRadio.IsChecked);
			pluginData.LocationBy = LocationComboBox.SelectedIndex;
			pluginData.ReinforcingBars = Convert.ToInt32(ReinforcingBarsRadio.IsChecked);
			pluginData.PourObjects = Convert.ToInt32(PourObjectsRadio.IsChecked);
			pluginData.LayersNameAsPart = Convert.ToInt32(LayersNameAsPartRadio.IsChecked);
			pluginData.PLprofileToPlate = Convert.ToInt32(PLprofileToPlateRadio.IsChecked);
			pluginData.ExcludeSnglPrtAsmb = Convert.ToInt32(ExcludeSnglPrtAsmbRadio.IsChecked);
			pluginData.LocsFromOrganizer = Convert.ToInt32(LocsFromOrganizerRadio.IsChecked);
			// Uses the text of the item shown in the box, not SelectedItem.
			pluginData.AdditionalPSets = PropertySetComboBox.SelectionBoxItem.ToString();
			IfcExporter.dzj(model, pluginData);
			// Close is reached only after dzj returns, so an exception during export leaves the
			// dialog open.
			Close();
		}
	}
}

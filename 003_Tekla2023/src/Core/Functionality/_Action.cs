/*
 * Each uploadable property becomes a custom column, hidden when it is not available for the
 * current selection. All columns are added to the editor, and the changes are then applied once.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using static Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn;

internal sealed class ColumnUploader : IUploadHandler
{
	public void Handle(IColumnEditor menu, ObjectSelection modelInf, System.Collections.Generic.List<UploadFileHandler> availableProperties)
	{
		availableProperties.ForEach(delegate(UploadFileHandler property)
		{
			PluginWeb_CustomColumn pluginWeb_CustomColumn = PluginColumnFromBoxProperty(property);
			pluginWeb_CustomColumn.IsVisible = property.IsAvailable(modelInf);
			menu.AddCustomColumn(pluginWeb_CustomColumn);
		});
		// This runs after the loop, so the editor commits only after every column has been added.
		menu.ApplyChanges(new CustomButtonProvider());
	}
}

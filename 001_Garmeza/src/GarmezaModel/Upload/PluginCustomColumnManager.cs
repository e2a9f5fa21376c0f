/*
 * Registers one custom column per handler in list order, copying each handler's visibility onto
 * it.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class ColumnUploader : IPluginEventSink
{
    public void Configure(IPropertyMappingSink sink, UploadPluginBase plugin, List<FilePropertyHandler> customColumns)
    {
        customColumns.ForEach(customColumn =>
        {
            PluginWeb_CustomColumn column = PluginWeb_CustomColumn.PluginColumnFromBoxProperty(customColumn);
            column.IsVisible = customColumn.IsVisible();
            sink.AddCustomColumn(column);
        });
        // The mapping button is added once, after all custom columns, even for an empty list.
        sink.AddColumn(new PropertyMappingButton());
    }
}

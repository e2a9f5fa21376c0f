/*
 * Turns each box property into a custom column, visible only when the property applies to the
 * upload context, registers every column, then sets a new upload state.
 */
using System.Collections.Generic;

internal class CustomColumnsUploader : IPropertyChangeHandler
{
    public void ApplyChanges(IUploadCallbacks modelContext, UploadPluginBase context, List<FilePluginBase> boxProperties)
    {
        boxProperties.ForEach(b =>
        {
            var column = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn.PluginColumnFromBoxProperty(b);
            column.IsVisible = b.IsApplicable(context);
            modelContext.AddCustomColumn(column);
        });

        modelContext.SetUploadState(new ProgressReporter());
    }
}

/*
 * Applies a fixed sequence of section objects to the column editor, adding one extra section first
 * only when the selection check passes, and clears the busy flag last.
 */
using System.Collections.Generic;

internal sealed class DocumentSetupWriter : IUploadHandler
{
    public void Handle(IColumnEditor editor, ObjectSelection selection, List<UploadFileHandler> files)
    {
        if (ObjectSelection.jpg(selection))
        {
            editor.ApplyChanges(new HeaderSection());
        }

        editor.ApplyChanges(new PluginActions());
        editor.ApplyChanges(new MetadataSection());
        editor.ApplyChanges(new ButtonFactory());
        editor.SetBusy(false);
    }
}

using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The file names part of DisciplineHelper (FileNamePropertyProvider): the name that the model gives each drawing or view.
/// </summary>
internal static partial class DisciplineHelper
{
    /// <summary>
    /// Pairs each file's guid with the name of its section in the model (the drawing's or view's name); files without
    /// a section are left out, their property keeps the file name.
    /// </summary>
    public static List<KeyValueStringString> GetUidFileNameList(UploadPluginBase plugin, LongId propertyId, List<PluginWeb_File> files)
    {
        List<KeyValueStringString> result = new List<KeyValueStringString>();
        ImportResult importResult = plugin.GetUploadState();
        if (importResult == null || files == null)
        {
            return result;
        }

        foreach (PluginWeb_File file in files)
        {
            ProjectSection section = importResult.FindDocumentByGuid(file.NativeFileGuid);
            if (section != null && !string.IsNullOrWhiteSpace(section.Name))
            {
                result.Add(new KeyValueStringString(file.NativeFileGuid, section.Name));
            }
        }

        return result;
    }
}

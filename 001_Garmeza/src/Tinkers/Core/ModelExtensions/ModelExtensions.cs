/*
 * Helpers for a Tekla Structures model: one lists file names in a folder under the model path, and
 * the other two set a component attribute only when a value is given.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tekla.Structures.Model;

// ReSharper disable once CheckNamespace 
public static class ModelHelpers
{
    public static List<string> ListModelFiles(Model model)
    {
        var listModelTemplateViews = new List<string>();

        // Only bare file names are returned, not full paths; if the folder is missing, the list
        // comes back empty.
        var dirTemplate = Path.Combine(model.GetInfo().ModelPath, ResourceStrings.LookupString(-337302920));

        if (Directory.Exists(dirTemplate))
            listModelTemplateViews.AddRange(new DirectoryInfo(dirTemplate).GetFiles().Select(x => x.Name).ToList());
        return listModelTemplateViews;
    }

    public static void SetIntAttribute(this Component component, string attributeName, int attributeValue)
    {
        // Zero counts as unset, so a zero leaves any existing attribute untouched; the string
        // helper treats null or empty the same way.
        if (!attributeValue.Equals(0))
            component.SetAttribute(attributeName, attributeValue);
    }

    public static void SetStringAttribute(this Component component, string attributeName, string attributeValue)
    {
        if (!string.IsNullOrEmpty(attributeValue))
            component.SetAttribute(attributeName, attributeValue);
    }
}

/*
 * Reads file names from a subfolder of the open model's directory, and sets component attributes
 * only when a value is actually given.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tekla.Structures.Model;

public static class ComponentFileExtensions
{
    public static List<string> ListModelFileNames(Model model)
    {
        var fileNames = new List<string>();
        string folder = Path.Combine(model.GetInfo().ModelPath, StringTable.Get(-260624234));
        // A missing folder gives an empty list rather than an exception; only top-level file names
        // are returned, without their paths.
        if (Directory.Exists(folder))
        {
            FileInfo[] files = new DirectoryInfo(folder).GetFiles();
            List<string> names = files.Select(file => file.Name).ToList();
            fileNames.AddRange(names);
        }
        return fileNames;
    }

    public static void SetIntAttribute(this Component component, string name, int value)
    {
        // Zero counts as unset: 0 is never written, so this call leaves the attribute as it was.
        if (!value.Equals(0))
        {
            component.SetAttribute(name, value);
        }
    }

    public static void SetStringAttribute(this Component component, string name, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            component.SetAttribute(name, value);
        }
    }
}

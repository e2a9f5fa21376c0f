using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

// The unit tables that LoadCache reads, and the key conversion of the exported attributes.
// - The advanced units: XML whose elements are unit systems (attribute "name", else the element name) holding one
//   element per property (attribute "name", else the element name) whose unit label is the attribute "unit", else the
//   text. The plug-in's own table is units.xml beside the plug-in assembly; Tekla's table (units.dat) adds to it.
// - The user-defined units: units.txt lists one XML file per line; each element with a "name" attribute in those files
//   is one property (the attributes of UploadRecord2: type, references, primary, decimals, significant, unit, values,
//   default) and may give the label of its unit ("label"), which UnitHelper then shows for that unit type.
public static partial class TeklaAttributeExporter
{
    // Tekla names properties and enum values in upper case with underscores (CAST_IN_PLACE, ASSEMBLY_POS); the
    // upload shows them as words (Cast in place, Assembly pos).
    private static string fromTeklaInternalKey(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return key;
        }
        string words = key.Replace('_', ' ').Trim().ToLowerInvariant();
        if (words.Length == 0)
        {
            return key;
        }
        return char.ToUpperInvariant(words[0]) + words.Substring(1);
    }

    private static class XFile
    {
        public static IEnumerable<XElement> readUnitXml()
        {
            string folder = Path.GetDirectoryName(typeof(TeklaAttributeExporter).Assembly.Location) ?? string.Empty;
            return readXml(Path.Combine(folder, "units.xml")) ?? Enumerable.Empty<XElement>();
        }

        public static IEnumerable<XElement> readXml(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return XDocument.Load(path).Root?.Elements().ToList() ?? new List<XElement>();
        }

        public static IEnumerable<XElement> concat(IEnumerable<XElement> first, IEnumerable<XElement> second)
        {
            return first.Concat(second).ToList();
        }

        public static Dictionary<string, Dictionary<string, string>> createAdUnitDictionary(IEnumerable<XElement> elements)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            foreach (XElement system in elements)
            {
                string systemName = (string)system.Attribute("name") ?? system.Name.LocalName;
                if (!result.TryGetValue(systemName, out Dictionary<string, string> units))
                {
                    units = new Dictionary<string, string>();
                    result[systemName] = units;
                }
                foreach (XElement unit in system.Elements())
                {
                    string key = (string)unit.Attribute("name") ?? unit.Name.LocalName;
                    units[key] = (string)unit.Attribute("unit") ?? unit.Value.Trim();
                }
            }
            return result;
        }

        public static List<string> getFiles(string listFile)
        {
            return File.ReadAllLines(listFile)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("//") && !line.StartsWith("#"))
                .ToList();
        }

        public static void readUdUnitXml(string path, Dictionary<string, UploadRecord2> units)
        {
            foreach (XElement element in XDocument.Load(path).Descendants().Where(e => e.Attribute("name") != null))
            {
                UploadRecord2 record = new UploadRecord2(
                    (string)element.Attribute("name"),
                    (string)element.Attribute("type") ?? string.Empty,
                    (string)element.Attribute("references"),
                    (string)element.Attribute("primary"),
                    (string)element.Attribute("decimals"),
                    (string)element.Attribute("significant"),
                    (string)element.Attribute("unit"),
                    (string)element.Attribute("values"),
                    (string)element.Attribute("default"));
                units[record.Name] = record;
                UnitHelper.RegisterUnit(record.Unit, (string)element.Attribute("label"), record.Width);
            }
        }
    }
}

/*
 * Turns an XML scene into a list of shapes and a list of checked-file records, both stored on a
 * model the caller passes in. ReadSceneText parses raw text. If that parse fails, it strips
 * certain substrings from the text and parses again, then hands the root to ReadScene. ReadScene
 * reads the file type from a root attribute and then walks the root's direct children.
 * Checked-file elements get a sequential id and have their descendants converted through
 * ConvertElements, while other elements are converted directly with Shape.ofs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

internal sealed class SceneXmlReader
{
    /// <summary>
    /// Converts a collection of XML elements into shapes.
    /// </summary>
    /// <param name="elements">The XML elements to convert.</param>
    /// <param name="fileId">Identifier applied to each resulting record.</param>
    /// <param name="elementFilter">
    /// An optional predicate invoked with the element name; only elements for which
    /// it returns true are converted.
    /// </param>
    private static System.Collections.Generic.List<Shape> ConvertElements(System.Collections.Generic.List<System.Xml.Linq.XElement> elements, int fileId, System.Func<string, bool> elementFilter)
    {
        System.Collections.Generic.List<Shape> items = new System.Collections.Generic.List<Shape>();
        foreach (XElement element in elements)
        {
            if (elementFilter != null && !elementFilter(element.Name.LocalName))
            {
                continue;
            }

            // Shape.ofs can return null, and such elements are dropped, so the result may be
            // shorter than the input even with no filter.
            Shape bimFile = Shape.ofs(element, fileId);
            if (bimFile != null)
            {
                items.Add(bimFile);
            }
        }

        return items;
    }

    internal static void ReadScene(XElement xnXml, ref BoundsCalculator.bki model, out BoundsCalculator.filetypes fileType, System.Collections.Generic.Dictionary<string, string[]> dictionary, System.Func<string, bool> elementFilter)
    {
        List<Shape> identifiedIfcData = new List<Shape>();
        List<BoundsCalculator.bkk> checkIfc = new List<BoundsCalculator.bkk>();
        // An out parameter must be assigned on every path, including the early return below.
        fileType = BoundsCalculator.filetypes.unknown;
        if (xnXml == null)
        {
            // With no root, the caller's model is replaced by null and nothing else is read.
            model = null;
            return;
        }
        if (xnXml.Attribute(StringTable.GetString(-260630817)) != null)
        {
            // Enum.Parse throws if the value names no member; without the attribute, fileType
            // stays unknown.
            fileType = (BoundsCalculator.filetypes)Enum.Parse(typeof(BoundsCalculator.filetypes), xnXml.Attribute(StringTable.GetString(-260630817)).Value);
        }

        foreach (XElement xnFile in xnXml.Elements())
        {
            if (xnFile.NodeType != XmlNodeType.Element) continue;

            if (xnFile.Name == StringTable.GetString(-260630834))
            {
                // Ids come from the list count, so entries are numbered 0, 1, 2 in document order.
                // The element must carry both attributes and the flag must parse as true or false,
                // or this throws.
                var checkIfcModel = new BoundsCalculator.bkk
                {
                    pyv = checkIfc.Count,
                    pyx = xnFile.Attribute(StringTable.GetString(-260686168)).Value,
                    pyw = bool.Parse(xnFile.Attribute(StringTable.GetString(-260630790)).Value)
                };
                checkIfc.Add(checkIfcModel);

                // Descendants takes every nesting level, and each one gets this entry's id; the
                // filter is tested on these elements, never on the entry itself.
                List<XElement> checkIfcChildren = xnFile.Descendants().ToList();
                identifiedIfcData.AddRange(ConvertElements(checkIfcChildren, checkIfcModel.pyv, elementFilter));
                continue;
            }

            if (elementFilter == null || elementFilter(xnFile.Name.LocalName))
            {
                var attribute = xnFile.Attribute(StringTable.GetString(-260630816));
                // A missing id gives 0, the same id as the first checked-file entry; a non-integer
                // value makes int.Parse throw.
                int fileId = attribute == null ? 0 : int.Parse(attribute.Value);
                Shape bimFile = Shape.ofs(xnFile, fileId);
                if (bimFile != null) identifiedIfcData.Add(bimFile);
            }
        }

        // The model must be non-null here, and both lists replace whatever it held.
        model.pyl = identifiedIfcData;
        model.pyo = checkIfc;
    }

    /// <summary>
    /// Accepts an arbitrary XML string, sanitises it if necessary to fix common
    /// formatting errors, and then delegates to the primary parse routine.
    /// </summary>
    internal static void ReadSceneText(string xmlRaw, ref BoundsCalculator.bki model, out BoundsCalculator.filetypes fileType, System.Collections.Generic.Dictionary<string, string[]> dictionary)
    {
        XElement xnXml;
        string str;
        try
        {
            xnXml = ayj.LoadXElement(xmlRaw);
        }
        catch (XmlException ex)
        {
            // This runs only after the first load throws; each removal below runs only when the
            // parser message contains its phrase.
            str = ayj.LoadText(xmlRaw);
            if (ex.Message.Contains(StringTable.GetString(-260630804)))
            {
                string cleaned = str.Replace(StringTable.GetString(-260630885), string.Empty);
                str = cleaned;
            }

            if (ex.Message.Contains(StringTable.GetString(-260630905)))
            {
                str = str.Replace(StringTable.GetString(-260630862), string.Empty);
            }

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int startIndex = 0;
            // For each opening marker, text up to and including the marker is copied and the inner
            // content is stripped. For example, a 3-character marker at 10 with the closing marker
            // at 20 copies up to 13, then cleans chars 13 to 19.
            int openIndex = str.IndexOf(StringTable.GetString(-260630849), startIndex, StringComparison.Ordinal);
            while (openIndex != -1)
            {
                int contentStart = openIndex + StringTable.GetString(-260630849).Length;
                stringBuilder.Append(str, startIndex, contentStart - startIndex);
                int closeIndex = str.IndexOf(StringTable.GetString(-260630869), contentStart, StringComparison.Ordinal);
                // If no closing marker follows, closeIndex is -1 and Substring throws.
                string content = str.Substring(contentStart, closeIndex - contentStart).Replace(StringTable.GetString(-260622871), string.Empty);
                content = content.Replace(StringTable.GetString(-260637218), string.Empty);
                content = content.Replace(StringTable.GetString(-260630954), string.Empty);
                stringBuilder.Append(content);
                // Starting at the closing marker means the marker itself is copied by the next
                // append.
                startIndex = closeIndex;
                openIndex = str.IndexOf(StringTable.GetString(-260630849), startIndex, StringComparison.Ordinal);
            }

            stringBuilder.Append(str, startIndex, str.Length - startIndex);
            // A second parse failure propagates to the caller.
            xnXml = XElement.Parse(stringBuilder.ToString());
        }

        // A null filter means every element is converted.
        ReadScene(xnXml, ref model, out fileType, dictionary, null);
    }
}

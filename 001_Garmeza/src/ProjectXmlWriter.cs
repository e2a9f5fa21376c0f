/*
 * Writes grid sets to an XML file in the given folder and returns a reference to that file. Under
 * a root element and a container element, each grid set produces two grid elements. The first
 * holds the set's id, label and start offset, plus one child per link with a sanitized name and
 * formatted endpoints. The second holds only the end offset. Numbers use invariant culture, so the
 * output does not depend on the machine's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

public static class ProjectXmlWriter
{
    public static FileReference2 WriteProjectXml(string outputFolder, List<GridSet> gridSets)
    {
        XDocument document = new XDocument();
        XElement root = new XElement(ResourceStrings.LookupString(-337302625));
        document.Add(root);

        XElement container = new XElement(ResourceStrings.LookupString(-337302642));
        root.Add(container);

        // An empty list still writes a file that holds only the root and container elements.
        foreach (GridSet gridSet in gridSets)
        {
            XElement gridElement = CreateGridElement(gridSet.GetIdentifier(), gridSet.GetLabel(), gridSet.GetStartOffset(), true);
            foreach (LinkInfo link in gridSet.GetLines())
            {
                AddLink(link.GetSource(), link.GetTarget(), link.Name, gridElement);
            }

            container.Add(gridElement);
            // The end element carries no id or label, so only its position right after the start
            // element ties it to its grid set.
            container.Add(CreateGridElement(gridSet.GetIdentifier(), gridSet.GetLabel(), gridSet.GetEndOffset(), false));
        }

        string fileName = ResourceStrings.LookupString(-337302654);
        document.Save(Path.Combine(outputFolder, fileName));
        // The returned reference holds only the file name, not the path combined with the output
        // folder.
        return new ExportResult3(fileName);
    }

    private static void AddLink(Vector2D start, Vector2D end, string name, XElement parent)
    {
        string startText = FormatPoint(start);
        string endText = FormatPoint(end);

        XElement linkElement = new XElement(ResourceStrings.LookupString(-337302542));
        parent.Add(linkElement);

        linkElement.SetAttributeValue(ResourceStrings.LookupString(-337370042), TextSanitizer.Sanitize(name, ResourceStrings.LookupString(-337367624)));
        linkElement.SetAttributeValue(ResourceStrings.LookupString(-337302555), startText);
        linkElement.SetAttributeValue(ResourceStrings.LookupString(-337302567), endText);
    }

    private static XElement CreateGridElement(Guid id, string label, double offset, bool includeIdentity)
    {
        XElement element = new XElement(ResourceStrings.LookupString(-337302573));
        if (includeIdentity)
        {
            element.Add(new XAttribute(ResourceStrings.LookupString(-337331104), id.ToString()));
            element.Add(new XAttribute(ResourceStrings.LookupString(-337302586), label));
        }

        element.Add(new XAttribute(ResourceStrings.LookupString(-337331191), offset.ToString(ResourceStrings.LookupString(-337334111), CultureInfo.InvariantCulture)));
        return element;
    }

    private static string FormatPoint(Vector2D point)
    {
        // Both coordinates use the same format string and are joined by a separator string into
        // one attribute value.
        return point.X.ToString(ResourceStrings.LookupString(-337334111), CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337367599) + point.Y.ToString(ResourceStrings.LookupString(-337334111), CultureInfo.InvariantCulture);
    }
}

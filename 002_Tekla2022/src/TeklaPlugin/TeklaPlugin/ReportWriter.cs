/*
 * Writes a FittingSheet XML file into the given directory from markup items and returns a
 * descriptor that names the file. Each item adds two Point elements under Faces. The first carries
 * the item's ID, its name, its X position as Area and one Line child per segment. The second
 * carries only the Y position. Numbers use invariant culture and at most five decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

public static class ReportWriter
{
    public static LinkedFile WriteReport(string directory, List<MarkupData> items)
    {
        XDocument document = new XDocument();
        XElement root = new XElement("FittingSheet");
        document.Add(root);
        XElement faces = new XElement("Faces");
        root.Add(faces);
        foreach (MarkupData item in items)
        {
            XElement point = CreatePoint(item.GetIdentifier(), item.GetLabel(), item.GetPositionX(), true);
            foreach (LineSegment2 segment in item.GetItems())
            {
                AddLine(segment.GetStart(), segment.GetEnd(), segment.Name, point);
            }
            faces.Add(point);
            faces.Add(CreatePoint(item.GetIdentifier(), item.GetLabel(), item.GetPositionY(), false));
        }
        // The file name is fixed, so each call replaces any earlier report in the same directory.
        string name = "FittingSheet.et";
        document.Save(Path.Combine(directory, name));
        return new PluginDescriptor(name);
    }

    private static void AddLine(Point2D start, Point2D end, string name, XElement parent)
    {
        string value = FormatPoint(start);
        string value2 = FormatPoint(end);
        XElement content = new XElement("Line");
        parent.Add(content);
        content.SetAttributeValue("ID", Formatter.fit(name, "Line"));
        content.SetAttributeValue("T1", value);
        content.SetAttributeValue("T2", value2);
    }

    private static XElement CreatePoint(Guid id, string label, double area, bool includeIdentity)
    {
        XElement element = new XElement("Point");
        if (includeIdentity)
        {
            element.Add(new XAttribute("ID", id.ToString()));
            element.Add(new XAttribute("Name", label));
        }
        // The "0.#####" format drops trailing zeros and rounds at five decimals: 3.0 becomes "3",
        // 2.50 becomes "2.5", and 0.1234567 becomes "0.12346".
        element.Add(new XAttribute("Area", area.ToString("0.#####", CultureInfo.InvariantCulture)));
        return element;
    }

    private static string FormatPoint(Point2D point)
    {
        string text = point.X.ToString("0.#####", CultureInfo.InvariantCulture);
        string str = point.Y.ToString("0.#####", CultureInfo.InvariantCulture);
        // Points are written as "x,y", so (1.5, -2) gives "1.5,-2"; invariant culture keeps the
        // decimal mark a dot, leaving the comma free as the separator.
        return text + "," + str;
    }
}

/*
 * Represents a triangle shape element defined by three corner points, which can be built from a
 * split text record or an XML element and written back to XML. Translation and rotation move all
 * three corners together, while the scale, layout and item-collection overrides do nothing. Order
 * is set to -1 on construction and is written out only when a type tag is requested.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class Triangle : FormElement
{
    public Vector2D PointA;
    public Vector2D PointB;
    public Vector2D PointC;

    public Triangle(Vector2D start, Vector2D einde, Vector2D hoekpunt)
    {
        PointA = start;
        PointB = einde;
        PointC = hoekpunt;
        // FromXml never reads the Type attribute, so triangles loaded from XML also keep Order at
        // -1.
        Order = -1;
    }

    public override string ToString() =>
          "X1: " + PointA.X
        + ResourceStrings.LookupString(-337367599) + PointA.Y
        + ResourceStrings.LookupString(-337367599) + PointB.X
        + ResourceStrings.LookupString(-337367599) + PointB.Y
        + ResourceStrings.LookupString(-337367599) + PointC.X
        + ResourceStrings.LookupString(-337367599) + PointC.Y;

    /// <summary>
    /// Each corner gets the same offset; for example, corners (0,0), (1,0) and (0,1) plus (2,3)
    /// become (2,3), (3,3) and (2,4).
    /// </summary>
    public override void AddAssembly(Vector2D pnt)
    {
        PointA += pnt;
        PointB += pnt;
        PointC += pnt;
    }

    public override void SetScale(double dblScale) {
    }

    /// <summary>
    /// Each corner is rotated by dblAngle around pnt, so the triangle keeps its size and shape.
    /// </summary>
    public override void ScaleAssembly(double dblAngle, Vector2D pnt) {
        PointA = PointA.RotatedAround(dblAngle, pnt);
        PointB = PointB.RotatedAround(dblAngle, pnt);
        PointC = PointC.RotatedAround(dblAngle, pnt);
    }

    public override void CalculateLayout(BoundingBox2 ktr) {
    }

    public override void CollectItems(
        ref System.Collections.Generic.List<Vector2D> lstPunten,
        ref System.Collections.Generic.List<int> lstIds,
        BoundingBox2 ktr)
    {
    }

    /// <summary>
    /// Entry 0 is skipped, and entries 1 to 6 are x,y pairs for A, B and C in invariant format;
    /// fewer than seven entries or an unparsable number throws.
    /// </summary>
    public static Triangle Parse(string[] strsString) =>
        new Triangle(
            new Vector2D(
                double.Parse(strsString[1], NumberFormats.Invariant),
                double.Parse(strsString[2], NumberFormats.Invariant)),
            new Vector2D(
                double.Parse(strsString[3], NumberFormats.Invariant),
                double.Parse(strsString[4], NumberFormats.Invariant)),
            new Vector2D(
                double.Parse(strsString[5], NumberFormats.Invariant),
                double.Parse(strsString[6], NumberFormats.Invariant)));

    public override XElement ToXml(bool zTag, int intPrecision = 5)
    {
        // The same formatting string is used for all three corners, so they share one precision.
        string strPrecision = BuildIndent(intPrecision);
        return new XElement(
            "Plank",
            new XAttribute("Start", PointA.ToString3(strPrecision)),
            new XAttribute("Einde", PointB.ToString3(strPrecision)),
            new XAttribute("Hoekpunt", PointC.ToString3(strPrecision)),
            zTag ? new XAttribute("Type", Order.ToString()) : null);
    }

    public override bool IsValid() => true;

    /// <summary>
    /// A missing Start, Einde or Hoekpunt attribute makes Attribute return null, so reading Value
    /// throws.
    /// </summary>
    internal static Triangle FromXml(XElement xeBranch) =>
        new Triangle(
            Vector2D.Parse(xeBranch.Attribute("Start").Value),
            Vector2D.Parse(xeBranch.Attribute("Einde").Value),
            Vector2D.Parse(xeBranch.Attribute("Hoekpunt").Value));
}

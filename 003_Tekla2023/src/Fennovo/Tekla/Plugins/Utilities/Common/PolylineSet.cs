/*
 * Holds an ordered list of Contour2 contours in which index 0 has its own role: FirstPolyline
 * returns it, SkipFirst leaves it out, and the format-1 XML writes it apart from the rest. Bounds,
 * point tests and the centroid each combine per-contour results from Contour2 members. ToXml
 * writes one of two layouts, and FromXml picks a reader by checking for the child that only the
 * format-1 writer creates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

internal sealed class PolylineSet
{
	private List<Contour2> polylines = new List<Contour2>();

	public PolylineSet(List<Point2D> points)
	{
		AddPolyline(points);
	}

	public PolylineSet(List<Point2D[]> pointArrays)
	{
		foreach (Point2D[] item in pointArrays)
		{
			AddPolyline(item.ToList());
		}
	}

	public PolylineSet(List<Contour2> contours)
	{
		foreach (Contour2 item in contours)
		{
			AddPolyline(item);
		}
	}

	public PolylineSet()
	{
	}

	public List<Contour2> GetPolylines()
	{
		// Returns the live list, so callers who add or remove items change this set.
		return polylines;
	}

	public Contour2 FirstPolyline()
	{
		if (!(polylines?.Count > 0))
		{
			return null;
		}
		return polylines[0];
	}

	public List<Contour2> SkipFirst()
	{
		if (!(polylines?.Count > 1))
		{
			return new List<Contour2>();
		}
		return polylines.Skip(1).ToList();
	}

	public BoundingBox GetBounds()
	{
		// Needs at least one contour, since polylines[0] throws on an empty set. The first
		// contour's box seeds the result, and every contour's box is then unioned in.
		BoundingBox box = polylines[0].mnj();
		foreach (Contour2 item in polylines)
		{
			box.Extend(item.mnj());
		}
		return box;
	}

	public bool ContainsPoint(Point2D point)
	{
		// Rejects points outside the combined bounds before asking each contour.
		if (!GetBounds().ContainsPoint(point))
		{
			return false;
		}
		bool flag = false;
		// Each contour whose mnq returns true flips the flag, so the result is true only for an
		// odd count: one true gives true, two give false.
		foreach (Contour2 item in polylines)
		{
			if (item.mnq(point))
			{
				flag = !flag;
			}
		}
		return flag;
	}

	public Point2D GetCentroid()
	{
		// Unweighted mean of each contour's mnl point: (0,0) and (4,2) give (2,1). An empty set
		// makes Aggregate throw InvalidOperationException.
		return polylines.Select((Contour2 contour) => contour.mnl()).Aggregate((Point2D first, Point2D second) => first + second) / (double)polylines.Count();
	}

	public void AddPolyline(List<Point2D> points)
	{
		polylines.Add(new Contour2(points));
	}

	public void AddPolyline(Contour2 polyline)
	{
		polylines.Add(polyline);
	}

	public XElement ToXml(int format)
	{
		XElement result;
		// Format 1 puts the first contour and the rest in separate children, format 2 puts all
		// contours side by side, and any other value returns null.
		switch (format)
		{
		case 1:
			result = WriteWithHoles();
			break;
		case 2:
			result = WriteFlat();
			break;
		default:
			result = null;
			break;
		}
		return result;
	}

	public static PolylineSet FromXml(XElement element)
	{
		if (element.Element(StringTable.GetString(-260635658)) != null)
		{
			return ReadWithHoles(element);
		}
		return ReadFlat(element);
	}

	private XElement WriteWithHoles()
	{
		XElement xElement = new XElement(StringTable.GetString(-260635678));
		XElement xElement2 = new XElement(StringTable.GetString(-260635658));
		// polylines[0] is written without a check, so this needs at least one contour.
		xElement2.Add(polylines[0].mnu());
		XElement xElement3 = new XElement(StringTable.GetString(-260635753));
		foreach (Contour2 item in polylines.Skip(1))
		{
			XElement content = item.mnu();
			xElement3.Add(content);
		}
		xElement.Add(xElement2);
		xElement.Add(xElement3);
		return xElement;
	}

	private XElement WriteFlat()
	{
		XElement xElement = new XElement(StringTable.GetString(-260635773));
		foreach (Contour2 item in polylines)
		{
			XElement content = item.mnu();
			xElement.Add(content);
		}
		return xElement;
	}

	private static PolylineSet ReadWithHoles(XElement element)
	{
		PolylineSet set = new PolylineSet();
		XElement xElement2 = element.Element(StringTable.GetString(-260635658));
		XElement xElement3 = element.Element(StringTable.GetString(-260635753));
		// A missing first contour is skipped, but the second child must exist, or the Elements
		// call below dereferences null.
		XElement xElement4 = xElement2.Element(StringTable.GetString(-260631851));
		if (xElement4 != null)
		{
			set.AddPolyline(Contour2.mnw(xElement4));
		}
		foreach (XElement item in xElement3.Elements(StringTable.GetString(-260631851)))
		{
			set.AddPolyline(Contour2.mnw(item));
		}
		return set;
	}

	private static PolylineSet ReadFlat(XElement element)
	{
		PolylineSet set = new PolylineSet();
		foreach (XElement item in element.Elements(StringTable.GetString(-260631851)))
		{
			set.AddPolyline(Contour2.mnw(item));
		}
		return set;
	}
}

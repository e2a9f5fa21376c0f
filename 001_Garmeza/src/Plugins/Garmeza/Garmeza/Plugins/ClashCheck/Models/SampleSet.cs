/*
 * Holds an ordered list of 2D polygons that is treated as one shape. It answers point-in-shape
 * queries, gives a combined bounding box and an average centroid, and round-trips to XML. Two XML
 * layouts exist: one separates the first polygon from the rest, and the other lists all polygons
 * flat. FromXml picks the matching reader by checking for the first-polygon wrapper element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

sealed class SampleSet
{
    /// <summary>
    /// Order matters, because index 0 is the sample that GetFirst and the first/rest layout treat
    /// specially.
    /// </summary>
    private List<Polygon2> _samples = new();

    public SampleSet(List<Vector2D> points)
    {
        AddSamples(points);
    }

    /// <summary>
    /// Each point array becomes one polygon, in list order.
    /// </summary>
    public SampleSet(List<Vector2D[]> pointList)
    {
        foreach (Vector2D[] points in pointList)
        {
            AddSamples(points.ToList());
        }
    }

    public SampleSet(List<Polygon2> sampleList)
    {
        foreach (Polygon2 sample in sampleList)
        {
            AddSample(sample);
        }
    }

    public SampleSet()
    {
    }

    public List<Polygon2> GetSamples()
    {
        return _samples;
    }

    public Polygon2 GetFirst()
    {
        if (_samples == null || _samples.Count <= 0)
        {
            return null;
        }
        return _samples[0];
    }

    public List<Polygon2> GetRest()
    {
        if (_samples == null || _samples.Count <= 1)
        {
            return new List<Polygon2>();
        }
        return _samples.Skip(1).ToList();
    }

    //Create a bounding box containing the samples
    public BoundingBox2 ToSummary()
    {
        // The box starts from the first sample, so the set must hold at least one polygon. The
        // loop then grows the box to cover every sample.
        BoundingBox2 box = _samples[0].GetSpatialIndex();
        foreach (Polygon2 sample in _samples)
        {
            box.Include(sample.GetSpatialIndex());
        }

        return box;
    }

    public bool ContainsValue(Vector2D point)
    {
        // This is a quick rejection: a point outside the combined box cannot lie in any sample.
        if (!ToSummary().ContainsPoint(point))
            return false;

        bool found = false;
        // The result is true when at least one sample contains the point, and overlapping samples
        // do not change it.
        foreach (Polygon2 sample in _samples)
        {
            if (sample.ContainsPoint(point))
            {
                if (!found)
                    found = true;
            }
        }

        return found;
    }

    public Vector2D Average()
    {
        // Sums the centroids and divides by the count. For example, centroids (0,0) and (4,2) give
        // (2,1). Aggregate throws on an empty set.
        return _samples.Select(x => x.GetCentroid()).Aggregate((a, b) => a + b) / _samples.Count();
    }

    public void AddSamples(List<Vector2D> points)
    {
        _samples.Add(new Polygon2(points));
    }

    public void AddSample(Polygon2 sample)
    {
        _samples.Add(sample);
    }

    public XElement ToXml(int format)
    {
        // Format 1 selects the first/rest layout and format 2 the flat layout. Any other value
        // returns null.
        if (format == 1)
        {
            return ToFirstRestXml();
        }
        if (format == 2)
        {
            return ToFlatXml();
        }
        return null;
    }

    public static SampleSet FromXml(XElement element)
    {
        // The presence of the first-sample wrapper selects the first/rest reader. Anything else is
        // read as a flat list.
        if (element.Element(ResourceStrings.LookupString(-337305909)) != null)
        {
            return FromFirstRestXml(element);
        }
        return FromFlatXml(element);
    }

    private XElement ToFirstRestXml()
    {
        XElement root = new XElement(ResourceStrings.LookupString(-337307329));
        XElement first = new XElement(ResourceStrings.LookupString(-337305909));
        // Needs a non-empty set, because the first sample is read by index.
        first.Add(_samples[0].ToXml());
        XElement rest = new XElement(ResourceStrings.LookupString(-337307356));
        foreach (Polygon2 sample in _samples.Skip(1))
        {
            rest.Add(sample.ToXml());
        }
        root.Add(first);
        root.Add(rest);
        return root;
    }

    private XElement ToFlatXml()
    {
        XElement root = new XElement(ResourceStrings.LookupString(-337307368));
        foreach (Polygon2 sample in _samples)
        {
            root.Add(sample.ToXml());
        }
        return root;
    }

    private static SampleSet FromFirstRestXml(XElement element)
    {
        SampleSet set = new SampleSet();
        XElement first = element.Element(ResourceStrings.LookupString(-337305909));
        XElement rest = element.Element(ResourceStrings.LookupString(-337307356));
        XElement firstSample = first.Element(ResourceStrings.LookupString(-337311258));
        // An empty first wrapper is accepted and adds no polygon, but the rest wrapper must be
        // present.
        if (firstSample != null)
        {
            set.AddSample(Polygon2.FromXml(firstSample));
        }
        foreach (XElement sample in rest.Elements(ResourceStrings.LookupString(-337311258)))
        {
            set.AddSample(Polygon2.FromXml(sample));
        }
        return set;
    }

    private static SampleSet FromFlatXml(XElement element)
    {
        SampleSet set = new SampleSet();
        foreach (XElement sample in element.Elements(ResourceStrings.LookupString(-337311258)))
        {
            set.AddSample(Polygon2.FromXml(sample));
        }
        return set;
    }
}

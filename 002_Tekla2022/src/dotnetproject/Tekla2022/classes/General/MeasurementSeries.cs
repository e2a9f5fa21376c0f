/*
 * Holds an ordered list of Polygon2D shapes, treating the first as the primary one and the others
 * as the rest. It merges their bounding boxes, runs an even-odd containment test across all of
 * them and averages their centroids. The list can be written to XML and read back in two layouts:
 * a nested one that separates the first polygon from the rest, and a flat one. FromXml tells the
 * layouts apart by whether the first-polygon wrapper element is present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

internal sealed class MeasurementSeries {
  private List<Polygon2D> polygons = new List<Polygon2D>();

  public MeasurementSeries(List<Point2D> points) {
    Append(points);
  }

  public MeasurementSeries(List<Point2D[]> pointArrays) {
    foreach (Point2D[] points in pointArrays) Append(points.ToList());
  }

  public MeasurementSeries(List<Polygon2D> polygonList) {
    foreach (Polygon2D polygon in polygonList) Append(polygon);
  }

  public MeasurementSeries() { }

  public List<Polygon2D> GetItems() => polygons;

  /// <summary>
  /// Returns null rather than throwing when there are no polygons.
  /// </summary>
  public Polygon2D GetFirstOrDefault() => polygons?.Count > 0 ? polygons[0] : null;

  public List<Polygon2D> GetRest() => polygons?.Count > 1 ? polygons.Skip(1).ToList() : new List<Polygon2D>();

  /// <summary>
  /// Starts from the first polygon's box, so at least one polygon is required. The loop extends
  /// that box with the first polygon again, which leaves it unchanged.
  /// </summary>
  public BoundingBox3 MergeAll() {
    BoundingBox3 result = polygons[0].GetSpatialIndex();
    foreach (Polygon2D polygon in polygons) result.Extend(polygon.GetSpatialIndex());

    return result;
  }

  /// <summary>
  /// A point outside the merged box is rejected straight away. Otherwise each polygon containing
  /// the point flips the result, so an odd count means inside. For example, a point inside an outer
  /// shape and one hole gives two flips and false, while three nested hits give true.
  /// </summary>
  public bool HasSingleMatch(Point2D point) {
    if (!MergeAll().Contains(point)) return false;

    bool result = false;
    foreach (Polygon2D polygon in polygons) if (polygon.ContainsPoint(point)) result = !result;

    return result;
  }

  /// <summary>
  /// Takes an unweighted mean of the centroids. For example, (0,0) and (2,4) give (1,2). Aggregate
  /// needs at least one polygon.
  /// </summary>
  public Point2D Average() {
    return polygons.Select(polygon => polygon.GetCentroid()).Aggregate((sum,
                                                                         centroid) => sum + centroid) /
           (double)polygons.Count();
  }

  public void Append(List<Point2D> points) {
    polygons.Add(new Polygon2D(points));
  }

  public void Append(Polygon2D polygon) {
    polygons.Add(polygon);
  }

  /// <summary>
  /// Kind 1 selects the nested layout and kind 2 the flat one. Any other value yields null.
  /// </summary>
  public XElement ToXmlByKind(int kind) {
    switch (kind) {
      case 1: return ToNestedXml();
      case 2: return ToFlatXml();
    }

    return null;
  }

  public static MeasurementSeries FromXml(XElement element) =>
      element.Element(StringPool.GetString(744477242)) != null ? FromNestedXml(element) : FromFlatXml(element);

  /// <summary>
  /// The first wrapper holds polygon 0. The second holds every later polygon in list order, which
  /// FromNestedXml reads back in the same order.
  /// </summary>
  private XElement ToNestedXml() {
    XElement root = new XElement(StringPool.GetString(744477230));
    XElement first = new XElement(StringPool.GetString(744477242));
    first.Add(polygons[0].ToXml());
    XElement result = new XElement(StringPool.GetString(744477275));
    foreach (Polygon2D polygon in polygons.Skip(1)) {
      XElement polygonElement = polygon.ToXml();
      result.Add(polygonElement);
    }

    root.Add(first);
    root.Add(result);
    return root;
  }

  private XElement ToFlatXml() {
    XElement root = new XElement(StringPool.GetString(744477263));
    foreach (Polygon2D polygon in polygons) {
      XElement polygonElement = polygon.ToXml();
      root.Add(polygonElement);
    }

    return root;
  }

  private static MeasurementSeries FromNestedXml(XElement element) {
    MeasurementSeries series = new MeasurementSeries();
    XElement first = element.Element(StringPool.GetString(744477242));
    XElement rest = element.Element(StringPool.GetString(744477275));

    XElement firstPolygon = first.Element(StringPool.GetString(744473369));
    // The first polygon is optional when reading, so a wrapper with no polygon child adds nothing
    // and the first polygon read from the rest becomes the primary one.
    if (firstPolygon != null) series.Append(Polygon2D.FromXElement(firstPolygon));
    foreach (XElement polygonElement in rest.Elements(StringPool.GetString(744473369)))
      series.Append(Polygon2D.FromXElement(polygonElement));

    return series;
  }

  private static MeasurementSeries FromFlatXml(XElement element) {
    MeasurementSeries series = new MeasurementSeries();
    // Reads every polygon child in document order. An element with no such children gives an empty
    // series.
    foreach (XElement polygonElement in element.Elements(StringPool.GetString(744473369))) {
      series.Append(Polygon2D.FromXElement(polygonElement));
    }

    return series;
  }
}

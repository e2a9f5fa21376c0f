using System.Collections.Generic;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

/// <summary>
/// Writes the model objects of a Tekla model export (DrawingExporter.RunStep) to an XML file: each object that has a solid
/// with its export id (from the id registry that the report, Data.xml, shares), guid, type and the corners of its solid,
/// in metres, Y up (as GeoLayer and TeklaHelpers.GetModelCenter turn Tekla's points), scaled and shifted by the model's offset.
/// The corners go to the caller too (the oriented box of the export is computed from them).
/// </summary>
internal sealed class ModelXmlExporter
{
    private readonly Model model;

    private ModelIdRegistry resolver = new ModelIdRegistry();

    private int depth;

    public ModelXmlExporter(Model model)
    {
        this.model = model;
    }

    public void SetResolver(ModelIdRegistry registry)
    {
        resolver = registry;
    }

    /// <summary>The number of objects written by the last export.</summary>
    public int GetDepth()
    {
        return depth;
    }

    /// <summary>
    /// Exports the objects selected in the model (<paramref name="selectedOnly"/>) or all objects of the model to
    /// <paramref name="path"/>, adds the corners of their solids to <paramref name="points"/> and returns the objects written.
    /// </summary>
    public List<ModelObject> ExportObjects(bool selectedOnly, string path, List<Point> points, float scale, Point offset)
    {
        ModelObjectEnumerator objects = selectedOnly
            ? new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects()
            : model.GetModelObjectSelector().GetAllObjects();
        List<ModelObject> exported = new List<ModelObject>();
        XElement root = new XElement("Objects");
        while (objects.MoveNext())
        {
            ModelObject modelObject = objects.Current;
            Solid solid = GetSolid(modelObject);
            if (solid == null || solid.MinimumPoint == null || solid.MaximumPoint == null)
            {
                continue;
            }

            XElement objectXml = new XElement("Object");
            objectXml.SetAttributeValue("id", resolver.GetOrAssignId(modelObject.Identifier.ID, false));
            objectXml.SetAttributeValue("guid", modelObject.Identifier.GUID.ToString());
            objectXml.SetAttributeValue("type", modelObject.GetType().Name);
            foreach (Point corner in GetCorners(solid.MinimumPoint, solid.MaximumPoint))
            {
                Point point = ToExportPoint(corner, scale, offset);
                points.Add(point);
                objectXml.Add(new XElement("Point", new Vector3D(point.X, point.Y, point.Z).ToString2("0.####")));
            }
            root.Add(objectXml);
            exported.Add(modelObject);
        }

        depth = exported.Count;
        new XDocument(root).Save(path);
        return exported;
    }

    private static Solid GetSolid(ModelObject modelObject)
    {
        if (modelObject is Part part)
        {
            return part.GetSolid();
        }
        if (modelObject is PourObject pour)
        {
            return pour.GetSolid();
        }
        if (modelObject is Reinforcement rebar)
        {
            return rebar.GetSolid();
        }
        if (modelObject is BoltGroup bolts)
        {
            return bolts.GetSolid();
        }
        if (modelObject is BaseWeld weld)
        {
            return weld.GetSolid();
        }
        return null;
    }

    private static IEnumerable<Point> GetCorners(Point min, Point max)
    {
        foreach (double x in new[] { min.X, max.X })
        {
            foreach (double y in new[] { min.Y, max.Y })
            {
                foreach (double z in new[] { min.Z, max.Z })
                {
                    yield return new Point(x, y, z);
                }
            }
        }
    }

    private static Point ToExportPoint(Point point, float scale, Point offset)
    {
        Vector3D metres = GeometryExtensions.ToPoint3d(UnitConverter.ToInternalPoint(point)).YZX;
        return new Point(metres.X * scale + offset.X, metres.Y * scale + offset.Y, metres.Z * scale + offset.Z);
    }
}

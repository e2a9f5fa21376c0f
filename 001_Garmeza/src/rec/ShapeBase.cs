public abstract partial class ShapeBase
{
    private readonly CoordinateBasis geometry;

    public double? Tolerance;

    protected abstract CameraKind GetCameraKind();

    protected abstract string GetTypeName();

    protected ShapeBase(Vector3D first, Vector3D second, Vector3D third, double? tolerance)
    {
        this.geometry = new CoordinateBasis(second, third, first);
        this.Tolerance = tolerance;
    }

    protected ShapeBase(CoordinateBasis geometry, double? tolerance)
    {
        this.geometry = geometry;
        this.Tolerance = tolerance;
    }

    public CoordinateBasis GetGeometry()
    {
        return this.geometry;
    }

    public Vector3D GetPointA()
    {
        return this.GetGeometry().GetXAxis();
    }

    public Vector3D GetPointB()
    {
        return this.GetGeometry().GetYAxis();
    }

    public Vector3D GetPointC()
    {
        return this.GetGeometry().GetZAxis();
    }
}

/// <summary>
/// An axis-aligned bounding box of a model (minimum and maximum corner), sent with an uploaded file
/// as the service's AppAABB (see BoundsExtensions.ToAppAabb).
/// </summary>
internal sealed class Box3D
{
    private readonly double minX;
    private readonly double minY;
    private readonly double minZ;
    private readonly double maxX;
    private readonly double maxY;
    private readonly double maxZ;

    public Box3D(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        this.minX = System.Math.Min(minX, maxX);
        this.minY = System.Math.Min(minY, maxY);
        this.minZ = System.Math.Min(minZ, maxZ);
        this.maxX = System.Math.Max(minX, maxX);
        this.maxY = System.Math.Max(minY, maxY);
        this.maxZ = System.Math.Max(minZ, maxZ);
    }

    public double GetMinX() => minX;

    public double GetMinY() => minY;

    public double GetMinZ() => minZ;

    public double GetMaxX() => maxX;

    public double GetMaxY() => maxY;

    public double GetMaxZ() => maxZ;
}

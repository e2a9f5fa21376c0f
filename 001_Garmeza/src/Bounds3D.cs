/// <summary>
/// Holds a 3D box as six separate minimum and maximum coordinates, each read and written through
/// its own getter and setter. Every field starts at zero, so a new instance is a zero-size box at
/// the origin. No setter checks its value against the others, so a minimum can end up above its
/// maximum.
/// </summary>
public sealed class Bounds3D
{
    private double minX;

    private double minY;

    private double minZ;

    private double maxX;

    private double maxY;

    private double maxZ;

    public double GetMinX()
    {
        return this.minX;
    }

    public void SetMinX(double value)
    {
        this.minX = value;
    }

    public double GetMinY()
    {
        return this.minY;
    }

    public void SetMinY(double value)
    {
        this.minY = value;
    }

    public double GetMinZ()
    {
        return this.minZ;
    }

    public void SetMinZ(double value)
    {
        this.minZ = value;
    }

    public double GetMaxX()
    {
        return this.maxX;
    }

    public void SetMaxX(double value)
    {
        this.maxX = value;
    }

    public double GetMaxY()
    {
        return this.maxY;
    }

    public void SetMaxY(double value)
    {
        this.maxY = value;
    }

    public double GetMaxZ()
    {
        return this.maxZ;
    }

    public void SetMaxZ(double value)
    {
        this.maxZ = value;
    }
}

internal sealed class Measurements
{
    private double width;

    private double height;

    private double depth;

    private double scale;

    public double GetWidth()
    {
        return this.width;
    }

    public void SetWidth(double value)
    {
        this.width = value;
    }

    public double GetHeight()
    {
        return this.height;
    }

    public void SetHeight(double value)
    {
        this.height = value;
    }

    public double GetDepth()
    {
        return this.depth;
    }

    public void SetDepth(double value)
    {
        this.depth = value;
    }

    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        this.scale = value;
    }
}

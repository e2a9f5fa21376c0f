public abstract partial class PlacedElement
{
    private readonly CoordinateTriple placement;

    public double? Offset;

    protected abstract PlacedElement.PlacementKind CreateKind();

    protected abstract string GetLabel();

    /// <summary>
    /// The parameters arrive as third, first, second but are stored in first, second, third order.
    /// Callers must pass the third point first.
    /// </summary>
    protected PlacedElement(Vector32 thirdPoint, Vector32 firstPoint, Vector32 secondPoint, double? offset)
    {
        this.placement = new CoordinateTriple(firstPoint, secondPoint, thirdPoint);
        this.Offset = offset;
    }

    /// <summary>
    /// The triple is taken as given, so it keeps its first, second and third order.
    /// </summary>
    protected PlacedElement(CoordinateTriple placement, double? offset)
    {
        this.placement = placement;
        this.Offset = offset;
    }

    /// <summary>
    /// The three point getters below all read through this placement.
    /// </summary>
    public CoordinateTriple GetPlacement()
    {
        return this.placement;
    }

    public Vector32 GetFirstPoint()
    {
        return this.GetPlacement().GetFirst();
    }

    public Vector32 GetSecondPoint()
    {
        return this.GetPlacement().GetSecond();
    }

    public Vector32 GetThirdPoint()
    {
        return this.GetPlacement().GetThird();
    }
}

/// <summary>

/// Represents a linear dimension.

/// </summary>

internal sealed class LinearDimension : ClippingContext

{

    /// <summary>

    /// Holds the scale.

    /// </summary>

    public double Scale;



    public LinearDimension(Vector3D first, Vector3D second, Vector3D third, double? distance, double scale)

    : base(first, second, third, distance)

    {

        Scale = scale;

        Distance = distance;

    }



    public LinearDimension(Placement placement, double? distance, double scale)

    : base(placement, distance)

    {

        Scale = scale;

        Distance = distance;

    }



    /// <summary>

    /// Gets the kind of this dimension.

    /// </summary>

    protected override ClippingContext.DimensionKind GetDimensionKind()

    {

        return ClippingContext.DimensionKind.Linear;

    }



    /// <summary>

    /// Gets the description of this dimension.

    /// </summary>

    protected override string GetDescription()

    {

        return "Diagonal analysis load single relationship";

    }

}

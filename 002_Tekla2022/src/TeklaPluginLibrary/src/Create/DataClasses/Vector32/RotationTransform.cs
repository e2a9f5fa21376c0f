/*
 * Holds a rotation, given by an origin point, an axis vector and an angle in the range checked
 * below, as an immutable model node. ToXElement writes all three values as attributes onto the
 * element the base class builds.
 */
using System;
using System.Xml.Linq;

internal sealed class RotationTransform : ModelNode
{
    private readonly Vector32 origin;
    private readonly Vector32 axis;
    private readonly double angle;

    public RotationTransform(Vector32 origin, Vector32 axis, double angle)
    {
        if (!origin.IsNaNOrInfinity())
            throw new ArgumentException(string.Format(StringPool.GetString(744390014),
                StringPool.GetString(744390041), origin));
        // An axis equal to Vector32.Zero or with any component below zero throws. For example, (0,
        // 0, 1) passes the zero and sign tests, while (0, 0, -1) throws.
        if (!axis.IsNaNOrInfinity() || axis == Vector32.Zero() || HasNegativeComponent(axis))
            throw new ArgumentException(string.Format(StringPool.GetString(744390014),
                StringPool.GetString(744390026), axis));
        // Both bounds are inclusive, so 360 and -360 are accepted and 360.5 throws. Every check
        // runs before any field is set.
        if (angle < -360.0d || angle > 360.0d)
            throw new ArgumentException(StringPool.GetString(744390017));
        this.origin = origin;
        this.axis = axis;
        this.angle = angle;
    }

    private bool HasNegativeComponent(Vector32 vector)
    {
        return vector.X < 0.0 || vector.Y < 0.0 || vector.Z < 0.0;
    }

    public override string GetElementName()
    {
        return StringPool.GetString(744390049);
    }

    public override XElement ToXElement()
    {
        var xelement = base.ToXElement();
        xelement.SetAttributeValue(StringPool.GetString(744390041), origin);
        xelement.SetAttributeValue(StringPool.GetString(744390026), axis);
        xelement.SetAttributeValue(StringPool.GetString(744388270), angle);
        return xelement;
    }
}

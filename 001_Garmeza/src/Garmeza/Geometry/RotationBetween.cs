/*
 * Validated rotation node holding an origin, a direction and an angle, which are written as
 * attributes on top of the base element's XML.
 */
using System;
using System.Xml.Linq;

internal sealed class RotationBetween : ModelNode
{
    private readonly Vector3D origin;
    private readonly Vector3D direction;
    private readonly double angle;

    public RotationBetween(Vector3D origin, Vector3D direction, double angle)
    {
        if (!origin.IsFinite())
        {
            // The message and the attribute written in ToXElement use the same name lookup.
            throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337332644), ResourceStrings.LookupString(-337332549), origin));
        }

        // The direction must be finite, non-zero and free of negative components, so (0,0,1)
        // passes and (0,0,-1) throws.
        if (!direction.IsFinite() || direction == Vector3D.Zero() || HasNegativeComponent(direction))
        {
            throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337332644), ResourceStrings.LookupString(-337332568), direction));
        }

        // Both bounds are inclusive: 360 is accepted, and 360.5 throws.
        if (angle < -360d || angle > 360d)
        {
            throw new ArgumentException(ResourceStrings.LookupString(-337332573));
        }

        this.origin = origin;
        this.direction = direction;
        this.angle = angle;
    }

    private bool HasNegativeComponent(Vector3D vector)
    {
        return vector.X < 0d || vector.Y < 0d || vector.Z < 0d;
    }

    public override string GetElementName() => ResourceStrings.LookupString(-337332605);

    public override XElement ToXElement()
    {
        // The angle is written in XML number format; the vectors use their own string form.
        XElement result = base.ToXElement();
        result.SetAttributeValue(ResourceStrings.LookupString(-337332549), origin);
        result.SetAttributeValue(ResourceStrings.LookupString(-337332568), direction);
        result.SetAttributeValue(ResourceStrings.LookupString(-337330804), angle);
        return result;
    }
}

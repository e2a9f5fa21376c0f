/*
 * Holds a validated set of bookmark values and writes them as attributes onto the element built by
 * the ModelNode base, named BookmarkClad. All checks run in the constructor before any field is
 * assigned, so a rejected argument produces no instance.
 */
using System;
using System.Xml.Linq;

/// <summary>
///     Represents a bookmark.
///     All Properties of this class are mandatory, and no default values are provided.
/// </summary>
internal sealed class RotatedView : ModelNode
{
    private readonly string projectId;
    private readonly Vector32 orgId;
    private readonly double rotation;
    private readonly string id;

    public RotatedView(string projectId, Vector32 orgId, double rotation, string id)
    {
        if (string.IsNullOrWhiteSpace(projectId))
            throw new ArgumentException(nameof(projectId));
        // Besides blank text, the all-zero GUID in its default string form is refused.
        if (projectId == Guid.Empty.ToString())
            throw new ArgumentException(nameof(projectId));
        if (!orgId.IsNaNOrInfinity())
            throw new ArgumentException(
                $"{nameof(orgId)} provided is not an authorized value, the value provided is '{orgId}'");

        // Bounds are inclusive: 360 and -360 pass, 360.5 throws.
        if (rotation is < -360 or > 360)
            throw new ArgumentException(nameof(rotation));
        if (string.IsNullOrWhiteSpace(id))
            throw new ArgumentException(nameof(id));

        this.projectId = projectId;
        this.orgId = orgId;
        this.rotation = rotation;
        this.id = id;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return "BookmarkClad";
    }

    public override XElement ToXElement()
    {
        // These attributes are set after base serialization, so they replace any same-named
        // attributes the base already wrote.
        var xElement = base.ToXElement();
        xElement.SetAttributeValue("ProjectId", projectId);
        xElement.SetAttributeValue("OrgId", orgId);
        xElement.SetAttributeValue("Rotation", rotation);
        xElement.SetAttributeValue("Id", id);
        return xElement;
    }
}

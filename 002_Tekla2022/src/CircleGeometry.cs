/*
 * A placed circular element: center and optional elevation go to the base class, and the
 * constructor rejects a radius that is not positive.
 */
using System;

internal sealed class CircleGeometry : PlacedElement {
public double Radius;

public CircleGeometry(CoordinateTriple center, double? elevation, double radius) : base(center, elevation) {
if (radius <= 0) {
throw new ArgumentException(StringPool.GetString(744419643));
}

this.Radius = radius;
}

protected override PlacementKind CreateKind() { return PlacementKind.Circle; }

protected override string GetLabel() { return StringPool.GetString(744419659); }
}

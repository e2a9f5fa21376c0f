/// <summary>
/// What a tessellation (Tess.Tessellate) puts out: polygons of at most the given size, polygons that share edges,
/// or the boundary contours of the filled region.
/// </summary>
internal enum ElementType
{
	Polygons,
	ConnectedPolygons,
	BoundaryContours
}

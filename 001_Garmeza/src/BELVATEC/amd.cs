/// <summary>
/// What a tessellation (pa.fnw) puts out: polygons of at most the given size, polygons that share edges,
/// or the boundary contours of the filled region.
/// </summary>
internal enum amd
{
	Polygons,
	ConnectedPolygons,
	BoundaryContours
}

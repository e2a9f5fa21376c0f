/// <summary>
/// The tags of a drawing mark that name the drawing it points at (SectionMarkPlacer.FindDrawingGuid).
/// </summary>
internal enum MarkTagKind
{
    DrawingName,
    DrawingTitle,
}

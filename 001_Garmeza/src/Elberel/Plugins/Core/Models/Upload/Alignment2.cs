/// <summary>
/// How the printed area of an export is placed on the paper (ExportOptions.GetPaperSize):
/// centred on the sheet (the default), at a fixed position, or clipped to the sheet.
/// </summary>
internal enum Alignment2
{
    Center,
    Fixed,
    Clipped,
}

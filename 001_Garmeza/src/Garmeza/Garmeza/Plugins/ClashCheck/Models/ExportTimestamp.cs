/// <summary>
/// Paper size of a printed or exported sheet: the ISO A series, a size that fits none of them (Custom),
/// and the size of the clash-check report, the default of DisplayOptions.
/// </summary>
internal enum ExportTimestamp
{
    CBGeometryClash,
    Custom,
    A0,
    A1,
    A2,
    A3,
    A4,
    A5,
    A6,
    A7,
    A8,
    A9,
    A10,
}

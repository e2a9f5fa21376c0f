/// <summary>
/// Winding rule of a tessellation: which regions of overlapping contours count as inside,
/// by the winding number of the region (see GeometryHelper.EvaluateCompare).
/// </summary>
internal enum ComparisonOp
{
    EvenOdd,
    NonZero,
    Positive,
    Negative,
    AbsGeqTwo,
}

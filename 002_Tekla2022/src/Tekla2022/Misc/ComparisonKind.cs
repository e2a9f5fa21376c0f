/// <summary>
/// Winding rule of a tessellation: which winding values count as inside.
/// Outline marks glyph outlines that carry no winding rule of their own.
/// </summary>
public enum ComparisonKind
{
    EvenOdd,
    NonZero,
    Positive,
    Negative,
    AbsGeqTwo,
    Odd = EvenOdd,
    AbsAtLeastTwo = AbsGeqTwo,
    Outline
}

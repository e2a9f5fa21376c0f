/// <summary>
/// Pivot placement modes; Origin, value 0, is the default.
/// </summary>
internal enum PivotMode {
    Origin = 0,
    Center = 1,
    CenterIfNeeded = 2,
    OriginNoTranslate = 3,
}

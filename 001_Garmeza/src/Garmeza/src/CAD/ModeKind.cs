/// <summary>
/// Mode of a measure or a match setting, stored as its number in the setting's XML (0, the default, when it is missing).
/// </summary>
internal enum ModeKind
{
    Default = 0,
}

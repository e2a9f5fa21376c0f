/// <summary>
/// Export kinds; no member has value 0, which is the enum's default.
/// </summary>
public enum ExportKind {
    RoomExport = 1,
}

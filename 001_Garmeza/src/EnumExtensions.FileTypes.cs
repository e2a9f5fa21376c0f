/// <summary>
/// Kind of a file that a plug-in setting names (see EnumExtensions.GetDisplayName).
/// </summary>
internal enum PluginSettingFileType
{
    Ifc,
    Dwg,
    Dxf,
    Novados,
    Revit,
    Word,
    Excel,
    Pdf,
    Image,
    Navisworks,
    Sketchup,
}

/// <summary>
/// Kind of the data that a standard file holds: a file as it is, or the objects read from it.
/// </summary>
internal enum StandartFileDataType
{
    File,
    Object,
}

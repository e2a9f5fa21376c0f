/// <summary>The CAD program, in the format that the API requests use.</summary>
public enum ProgramKind
{
    Revit,
    Navisworks,
    Tekla,
    ArchiCad
}

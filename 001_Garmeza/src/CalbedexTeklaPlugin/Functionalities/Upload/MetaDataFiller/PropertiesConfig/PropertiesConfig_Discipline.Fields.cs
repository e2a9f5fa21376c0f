/// <summary>
/// The property definition id of the discipline property (set by the static constructor).
/// </summary>
internal sealed partial class PropertiesConfig_Discipline
{
    internal static readonly int fixedDefinitionId;
}

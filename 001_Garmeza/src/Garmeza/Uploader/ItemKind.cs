/// <summary>
/// Phase of the model that an export is for; it orders exports (ScoreCalculator.ScoreFor).
/// </summary>
public enum ItemKind
{
    Advance,
    Concept,
    Design,
    Engineering,
    FabricationPart,
    FabricationPartOnEnvelope,
    FabricationAssembly,
    Analytical,
    Erection,
    Upload,
}

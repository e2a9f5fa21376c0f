/// <summary>
/// A level of the building on Calbedex, as the level-mapping pages offer it for each Tekla level: its name, its id on
/// the service (null for a level that the upload will create) and its elevation. Declared in the global namespace: its
/// users live in ChangeSummary, a, PririLorExport and the 002 level-mapping panel.
/// </summary>
public sealed class CalbedexLevel
{
    public string ExternalID { get; set; }

    public string Name { get; set; }

    public double? Elevation { get; set; }
}

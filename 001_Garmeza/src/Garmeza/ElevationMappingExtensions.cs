/// <summary>
/// Turns a level elevation mapping into a Measurement whose value is the elevation and whose unit
/// is the mapping's external ID; null gives null.
/// </summary>
internal static class ElevationMappingExtensions
{
    public static Measurement ToElevation(this BuildingApiClient.ResponseLevelsElevationMapping mapping)
    {
        if (mapping == null)
        {
            return null;
        }
        Measurement measurement = new Measurement();
        measurement.SetValue(mapping.Elevation);
        measurement.SetUnit(mapping.ExternalID);
        return measurement;
    }
}

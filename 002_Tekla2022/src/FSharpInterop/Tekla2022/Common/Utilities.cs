/// <summary>
/// Maps a BuildReport to ItemMetadata, carrying model id, errors and warnings over as timestamp,
/// tags and aliases; null maps to null.
/// </summary>
internal static class BuildingResultExtensions
{
    internal static ItemMetadata ToResult(this BuildReport arg1)
    {
        if (arg1 == null) return null;
        ItemMetadata result = new ItemMetadata();
        result.SetTimestamp(arg1.BuildingModelId);
        result.SetTags(arg1.Errors);
        result.SetAliases(arg1.Warnings);
        return result;
    }
}

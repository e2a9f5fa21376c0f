/// <summary>
/// Turns an allocation conflict into a Record keyed by its conflicting model id and titled by its
/// external id; null gives null.
/// </summary>
internal static class AllocationConflictExtensions
{
    public static Record ToConflictRecord(this BuildingApiClient.AllocationConflict conflict)
    {
        if (conflict == null)
        {
            return null;
        }
        Record record = new Record();
        record.SetKey(conflict.ConflictingModelId);
        record.SetTitle(conflict.ExternalId);
        return record;
    }
}

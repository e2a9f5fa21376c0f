/// <summary>
/// Turns uncommitted model info from the building API client into a TimeRecord holding its Id and
/// UploadedDate. A null input returns null instead of throwing.
/// </summary>
internal static class UncommittedModelExtensions
{
    public static TimeRecord ToUploadRequest(this
        BuildingApiClient.UncommittedModelInfo uncommittedModelInfo)
    {
        if (uncommittedModelInfo == null) return null;
        TimeRecord timeRecord = new TimeRecord();
        timeRecord.SetTicks(uncommittedModelInfo.Id);
        timeRecord.SetUpdatedAt(uncommittedModelInfo.UploadedDate);
        return timeRecord;
    }
}

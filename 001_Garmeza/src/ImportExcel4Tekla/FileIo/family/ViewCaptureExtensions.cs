/// <summary>
/// Converts a ViewCaptureGroup into a new FileRecord holding its ID and Name; a null group gives
/// null.
/// </summary>
internal static class ViewCaptureExtensions {
    public static FileRecord ToCaptureGroup(this BuildingApiClient.ViewCaptureGroup group) {
        if (group == null) {
            return null;
        }
        FileRecord record = new FileRecord();
        record.SetSizeBytes(group.ID);
        record.Name = group.Name;
        return record;
    }
}

/// <summary>
/// Copies a ViewCaptureGroup's ID and Name into a new IdentifiedItem2; a null group maps to null.
/// </summary>
internal static class ViewCaptureMapping
{
    public static IdentifiedItem2 ToCaptureInfo(this BuildingApiClient.ViewCaptureGroup group)
    {
        if (group == null)
            return null;
        var captureInfo = new IdentifiedItem2();
        captureInfo.SetNumericId(group.ID);
        captureInfo.Name = group.Name;
        return captureInfo;
    }
}

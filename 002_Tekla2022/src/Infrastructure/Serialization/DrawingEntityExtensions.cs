/// <summary>
/// Copies a drawing's name, number and external id into a new LabelSet2 as its title, subtitle and
/// footer. A null drawing gives null.
/// </summary>
internal static class DrawingInfoMapper
{
    public static LabelSet2 ToDrawingRecord(this BuildingApiClient.DrawingInfo drawing)
    {
        if (drawing == null)
        {
            return null;
        }
        LabelSet2 record = new LabelSet2();
        record.SetTitle(drawing.DrawingName);
        record.SetSubtitle(drawing.DrawingNumber);
        record.SetFooter(drawing.DrawingExternalId);
        return record;
    }
}

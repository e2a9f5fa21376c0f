namespace Wizard
{
    /// <summary>
    /// Where a level mapping entry of the wizard options (DrawingExportJob.DimensionInfo.Anchor) is anchored. Nothing in
    /// the code base sets or reads an anchor, so the kinds of anchor are not known: the type has no named values.
    /// </summary>
    public enum DimensionAnchor
    {
    }
}

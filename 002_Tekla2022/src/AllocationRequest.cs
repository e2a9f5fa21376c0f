/// <summary>
/// The request to allocate the model ids of a published page on the Calbedex service
/// (built by AllocationBuilder): the range summary and the privacy checks that the service may skip.
/// </summary>
internal sealed class AllocationRequest
{
    private bool disableModelPrivacy;

    private bool disableFacetPrivacy;

    private bool disableDeletionPrivacy;

    public AllocationSummary Summary { get; set; }

    public bool GetDisableModelPrivacy()
    {
        return disableModelPrivacy;
    }

    public void SetDisableModelPrivacy(bool value)
    {
        disableModelPrivacy = value;
    }

    public bool GetDisableFacetPrivacy()
    {
        return disableFacetPrivacy;
    }

    public void SetDisableFacetPrivacy(bool value)
    {
        disableFacetPrivacy = value;
    }

    public bool GetDisableDeletionPrivacy()
    {
        return disableDeletionPrivacy;
    }

    public void SetDisableDeletionPrivacy(bool value)
    {
        disableDeletionPrivacy = value;
    }
}

/// <summary>
/// Turns a successful building-API allocation into a Reference by passing its ModelId to SetSize
/// and its ExternalId to SetCode; null gives null.
/// </summary>
internal static class AllocationExtensions
{
    public static Reference ToModelAllocation(this BuildingApiClient.SuccessfulAllocation allocation)
    {
        if (allocation == null)
        {
            return null;
        }
        Reference reference = new Reference();
        reference.SetSize(allocation.ModelId);
        reference.SetCode(allocation.ExternalId);
        return reference;
    }
}

/// <summary>
/// Allocation extension methods.
/// </summary>
internal static class AllocationExtensions
{
    /// <summary>
    /// Converts the successful allocation to an <see cref="AllocationModel"/>.
    /// </summary>
    public static AllocationModel ToAllocationModel(this Allocation.SuccessfulAllocation allocation)
    {
        if (allocation == null)
            return null;
        var result = new AllocationModel();
        result.SetModelId(allocation.ModelId);
        result.SetExternalId(allocation.ExternalId);
        return result;
    }
}

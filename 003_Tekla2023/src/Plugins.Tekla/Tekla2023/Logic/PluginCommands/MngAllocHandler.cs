using System.Linq;

/// <summary>
/// Extension methods.
/// </summary>
internal static class ModelAllocationExtensions
{
    /// <summary>
    /// Converts the ModelAllocationResult DTO to the view friendly AllocationResultModel type.
    /// </summary>
    /// <param name="allocResult">The allocation result from the daluxplus service.</param>
    /// <returns>The allocation result ready for rendering in the GUI.</returns>
    public static AllocationResultModel ToAllocationResult(this BuildingApiClient.ModelAllocationResult allocResult)
    {
        if (allocResult == null)
            return null;
        AllocationResultModel rt = new AllocationResultModel();
        rt.SetAllocations(allocResult.SuccessfulAllocations?.ConvertAll<AllocationModel>(AllocationExtensions.ToAllocationModel));
        rt.SetResolvableConflicts(allocResult.ResolvableConflicts?.ConvertAll<SessionInfo>(AllocationConflictConverter.Convert));
        rt.SetUnresolvableConflicts(allocResult.UnresolvableConflicts?.ConvertAll<SessionInfo>(AllocationConflictConverter.Convert));
        return rt;
    }
}

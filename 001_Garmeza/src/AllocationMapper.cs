/// <summary>
/// Turns a building API allocation result into a CommentBundle by converting its three lists
/// element by element. A null result gives null.
/// </summary>
static class AllocationMapper
{
    public static CommentBundle ToAllocationResult(this BuildingApiClient.ModelAllocationResult result)
    {
        if (result == null)
        {
            return null;
        }
        CommentBundle bundle = new CommentBundle();
        // Successful allocations go to the comments, resolvable conflicts to the attachments and
        // unresolvable ones to the links. A missing list is passed on as null.
        bundle.SetComments(result.SuccessfulAllocations?.ConvertAll<Reference>(AllocationExtensions.ToModelAllocation));
        bundle.SetAttachments(result.ResolvableConflicts?.ConvertAll<Record>(AllocationConflictExtensions.ToConflictRecord));
        bundle.SetLinks(result.UnresolvableConflicts?.ConvertAll<Record>(AllocationConflictExtensions.ToConflictRecord));
        return bundle;
    }
}

/*
 * Outcome of a model allocation: successful allocations, plus conflicts kept in two lists as
 * resolvable or unresolvable.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ModelAllocationResult
    {
        public List<SuccessfulAllocation> SuccessfulAllocations { get; set; }
        public List<AllocationConflict> ResolvableConflicts { get; set; }
        public List<AllocationConflict> UnresolvableConflicts { get; set; }
    }
}

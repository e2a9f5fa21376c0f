/*
 * Model id paired with an external id, listed in ModelAllocationResult.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class SuccessfulAllocation
    {
        public int ModelId { get; set; }
        public string ExternalId { get; set; }
    }
}

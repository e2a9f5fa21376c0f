/*
 * Pairs a conflicting model id with the external id in conflict.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class AllocationConflict
    {
        public int ConflictingModelId { get; set; }
        public string ExternalId { get; set; }
    }
}

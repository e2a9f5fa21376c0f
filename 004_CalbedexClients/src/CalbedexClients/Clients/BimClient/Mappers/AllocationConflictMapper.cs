/*
 * Copies an allocation conflict's model id and external id between the generated CadPluginsClient
 * type and the internal AllocationConflict, in both directions. Each method returns null for null
 * input instead of throwing, and otherwise builds a new object, so changing the result leaves the
 * source untouched.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;
using Mapper = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class AllocationConflictMapper
    {
        public static AllocationConflict MapToInternal(this Mapper.AllocationConflict allocationConflict)
        {
            if (allocationConflict == null)
            {
                return null;
            }

            return new AllocationConflict
            {
                ConflictingModelId = allocationConflict.ConflictingModelId,
                ExternalId = allocationConflict.ExternalId
            };
        }

        public static Mapper.AllocationConflict MapToCommitFlow(this AllocationConflict allocationConflict)
        {
            if (allocationConflict == null)
            {
                return null;
            }

            return new Mapper.AllocationConflict
            {
                ConflictingModelId = allocationConflict.ConflictingModelId,
                ExternalId = allocationConflict.ExternalId
            };
        }
    }
}

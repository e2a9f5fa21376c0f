/*
 * Copies a model allocation result, ModelId and ExternalId, between the CadPluginsClient type and
 * the internal model in both directions. Null input returns null, so optional allocations pass
 * through without checks at the call site.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class SuccessfulAllocationMapper
    {
        public static Models.SuccessfulAllocation MapToInternal(this GeneratedClients.CadPluginsClient.SuccessfulAllocation successfulAllocation)
        {
            if (successfulAllocation == null)
            {
                return null;
            }

            return new Models.SuccessfulAllocation
            {
                ModelId = successfulAllocation.ModelId,
                ExternalId = successfulAllocation.ExternalId,
            };
        }

        /// <summary>
        /// Inverse of MapToInternal with the same two fields, so a round trip leaves both values as
        /// they were.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.SuccessfulAllocation MapToCommitFlow(this Models.SuccessfulAllocation successfulAllocation)
        {
            if (successfulAllocation == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.SuccessfulAllocation
            {
                ModelId = successfulAllocation.ModelId,
                ExternalId = successfulAllocation.ExternalId,
            };
        }
    }
}

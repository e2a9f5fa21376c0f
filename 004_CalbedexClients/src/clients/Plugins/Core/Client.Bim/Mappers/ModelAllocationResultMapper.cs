/*
 * Converts allocation results between CadPluginsClient and the internal model in both directions,
 * mapping each of three lists element by element. Successful allocations go through
 * SuccessfulAllocationMapper, and both conflict lists go through AllocationConflictMapper. A null
 * result maps to null.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ModelAllocationResultMapper
    {
        public static Models.ModelAllocationResult MapToInternal(this CadPluginsClient.ModelAllocationResult modelAllocationResult)
        {
            if (modelAllocationResult == null)
            {
                return null;
            }
            var mappedObject = new Models.ModelAllocationResult()
            {
                SuccessfulAllocations = modelAllocationResult.SuccessfulAllocations?.ConvertAll(SuccessfulAllocationMapper.MapToInternal),
                ResolvableConflicts = modelAllocationResult.ResolvableConflicts?.ConvertAll(AllocationConflictMapper.MapToInternal),
                UnresolvableConflicts = modelAllocationResult.UnresolvableConflicts?.ConvertAll(AllocationConflictMapper.MapToInternal),
            };
            return mappedObject;
        }

        public static CadPluginsClient.ModelAllocationResult MapToCommitFlow(this Models.ModelAllocationResult modelAllocationResult)
        {
            if (modelAllocationResult == null)
            {
                return null;
            }
            var mappedObject = new CadPluginsClient.ModelAllocationResult()
            {
                SuccessfulAllocations = modelAllocationResult.SuccessfulAllocations?.ConvertAll(SuccessfulAllocationMapper.MapToCommitFlow),
                ResolvableConflicts = modelAllocationResult.ResolvableConflicts?.ConvertAll(AllocationConflictMapper.MapToCommitFlow),
                UnresolvableConflicts = modelAllocationResult.UnresolvableConflicts?.ConvertAll(AllocationConflictMapper.MapToCommitFlow),
            };
            return mappedObject;
        }
    }
}

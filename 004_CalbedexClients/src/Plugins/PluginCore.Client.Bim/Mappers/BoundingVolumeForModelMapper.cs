/*
 * Turns a CadPluginsClient BoundingVolumeForModel into the internal model. It returns null for
 * null input and otherwise assigns BuildingModelId and BoundingVolume directly, with no further
 * mapping call.
 */
using GeneratedHttpClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using InternalModel = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class BoundingVolumeForModelMapper
    {
        public static InternalModel.BoundingVolumeForModel? MapToInternal(
            this GeneratedHttpClient.BoundingVolumeForModel? boundingVolume)
            => boundingVolume != null
                ? new InternalModel.BoundingVolumeForModel
                {
                    BuildingModelId = boundingVolume.BuildingModelId,
                    BoundingVolume = boundingVolume?.BoundingVolume,
                }
                : null;
    }
}

/*
 * Model id paired with its main upload's bounding volume string.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class BoundingVolumeForModel
    {
        public long BuildingModelId { get; set; }
        public string BoundingVolume { get; set; }
    }
}

/*
 * A clipping plane given by a location and a direction, each a ModelInfo.
 */
namespace PluginCore.RPC.Models
{
    public class ClippingPlane
    {
        public ModelInfo Location;
        public ModelInfo Direction;
    }
}

/*
 * A mutable four-component vector of doubles; each component starts at 0, and being a class, an
 * instance assigned elsewhere is shared rather than copied.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleFour
    {
        private double _x;
        private double _y;
        private double _z;
        private double _w;

        public double X
        {
            get => _x;
            set => _x = value;
        }

        public double Y
        {
            get => _y;
            set => _y = value;
        }

        public double Z
        {
            get => _z;
            set => _z = value;
        }

        public double W
        {
            get => _w;
            set => _w = value;
        }
    }
}

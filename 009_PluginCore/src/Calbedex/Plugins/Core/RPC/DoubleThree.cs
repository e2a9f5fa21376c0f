/*
 * A mutable three-component vector of doubles, each starting at 0; as a reference type, assigning
 * it shares the one instance.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleThree
    {
        private double _x;
        private double _y;
        private double _z;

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
    }
}

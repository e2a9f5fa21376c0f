/*
 * A mutable pair of double coordinates, both 0 until set, passed by reference as a class.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleTwo
    {
        private double _x;
        private double _y;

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
    }
}

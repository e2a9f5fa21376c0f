/*
 * Holds three settable double values, X, Y and Z, each defaulting to zero.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleThree
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

}

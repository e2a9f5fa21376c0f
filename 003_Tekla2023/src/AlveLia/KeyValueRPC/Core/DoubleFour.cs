/*
 * Holds four settable double values, X, Y, Z and W, each defaulting to zero.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleFour
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double W { get; set; }
    }

}

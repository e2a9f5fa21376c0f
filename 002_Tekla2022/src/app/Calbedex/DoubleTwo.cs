/*
 * Holds two double values, X and Y, with no logic or validation.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleTwo
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

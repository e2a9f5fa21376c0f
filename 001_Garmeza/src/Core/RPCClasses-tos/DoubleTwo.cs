/*
 * Holds two double components X and Y in a mutable class whose properties read and write private
 * fields; both start at 0.0.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleTwo
    {
        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        private double x;

        private double y;
    }
}

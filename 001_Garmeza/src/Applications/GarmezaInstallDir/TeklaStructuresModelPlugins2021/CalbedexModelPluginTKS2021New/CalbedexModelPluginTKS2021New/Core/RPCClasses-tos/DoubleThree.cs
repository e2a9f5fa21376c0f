/*
 * Holds three double components X, Y and Z in a mutable class, where each property reads and
 * writes its own private field with no checks.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DoubleThree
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

        public double Z
        {
            get
            {
                return this.z;
            }
            set
            {
                this.z = value;
            }
        }

        /// <summary>
        /// Components that are never set stay at 0.0.
        /// </summary>
        private double x;

        private double y;

        private double z;
    }
}

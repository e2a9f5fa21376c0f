/*
 * Holds six mutable doubles, a minimum and a maximum for each of the X, Y and Z axes, each exposed
 * through a plain pass-through property; all start at 0, and nothing enforces that a minimum stays
 * at or below its maximum.
 */
namespace PluginCore.RPC
{
    public
        class AppAABB
    {
        #region Getters & Setters

        private double mXMin;
        private double mXMax;
        private double mYMin;
        private double mYMax;
        private double mZMin;
        private double mZMax;

        public double XMin { get => mXMin; set => mXMin = value; }

        public double XMax { get => mXMax; set => mXMax = value; }

        public double YMin { get => mYMin; set => mYMin = value; }
        public double YMax { get => mYMax; set => mYMax = value; }

        public double ZMin { get => mZMin; set => mZMin = value; }

        public double ZMax { get => mZMax; set => mZMax = value; }

        #endregion Getters & Setters
    }
}

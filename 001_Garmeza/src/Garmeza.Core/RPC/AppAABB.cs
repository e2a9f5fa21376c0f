/*
 * Holds a minimum and a maximum for each of the X, Y and Z axes as six plain doubles.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class AppAABB
    {
        /// <summary>
        /// Setters store whatever they are given, so nothing keeps a minimum at or below its
        /// maximum, and all six values start at zero.
        /// </summary>
        public double XMin { get { return _xMin; } set { _xMin = value; } }
        public double XMax { get { return _xMax; } set { _xMax = value; } }
        public double YMin { get { return _yMin; } set { _yMin = value; } }
        public double YMax { get { return _yMax; } set { _yMax = value; } }
        public double ZMin { get { return _zMin; } set { _zMin = value; } }
        public double ZMax { get { return _zMax; } set { _zMax = value; } }

        private double _xMin;
        private double _xMax;
        private double _yMin;
        private double _yMax;
        private double _zMin;
        private double _zMax;
    }
}

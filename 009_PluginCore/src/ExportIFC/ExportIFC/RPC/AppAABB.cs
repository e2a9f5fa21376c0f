/*
 * Holds minimum and maximum X, Y and Z coordinates as six doubles, each exposed through a plain
 * get/set property.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;

    /// <summary>
    /// Setters store values exactly as given and nothing keeps a minimum at or below its maximum.
    /// Every bound starts at 0.0, so a new instance has zero extent on all axes until its bounds
    /// are set.
    /// </summary>
    public class AppAABB
    {
        private Double _xMin;

        private Double _xMax;

        private Double _yMin;

        private Double _yMax;

        private Double _zMin;

        private Double _zMax;

        /// <summary>
        /// Each min/max pair is independent: for example, setting XMin to 5 and XMax to 2 is
        /// accepted, and both read back unchanged.
        /// </summary>
        public Double XMin
        {
            get
            {
                return this._xMin;
            }
            set
            {
                this._xMin = value;
            }
        }

        public Double XMax
        {
            get
            {
                return this._xMax;
            }
            set
            {
                this._xMax = value;
            }
        }

        public Double YMin
        {
            get
            {
                return this._yMin;
            }
            set
            {
                this._yMin = value;
            }
        }

        public Double YMax
        {
            get
            {
                return this._yMax;
            }
            set
            {
                this._yMax = value;
            }
        }

        public Double ZMin
        {
            get
            {
                return this._zMin;
            }
            set
            {
                this._zMin = value;
            }
        }

        public Double ZMax
        {
            get
            {
                return this._zMax;
            }
            set
            {
                this._zMax = value;
            }
        }
    }
}
#pragma warning restore CS1591

/*
 * Plain data holder for an axis-aligned bounding box, storing the minimum and maximum on each of
 * the X, Y and Z axes as six doubles. Each property reads or writes its field directly, with no
 * check that a minimum is not above its maximum, so callers must keep that order themselves.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;

    public class AppAABB
    {
        /// <summary>
        /// llq and llr back XMin and XMax, lls and llt back YMin and YMax, llu and llv back ZMin
        /// and ZMax. A new instance has all six at 0, a zero-size box at the origin.
        /// </summary>
        private Double llq;

        private Double llr;

        private Double lls;

        private Double llt;

        private Double llu;

        private Double llv;

        public Double XMin
        {
            get
            {
                return this.llq;
            }
            set
            {
                this.llq = value;
            }
        }

        public Double XMax
        {
            get
            {
                return this.llr;
            }
            set
            {
                this.llr = value;
            }
        }

        public Double YMin
        {
            get
            {
                return this.lls;
            }
            set
            {
                this.lls = value;
            }
        }

        public Double YMax
        {
            get
            {
                return this.llt;
            }
            set
            {
                this.llt = value;
            }
        }

        public Double ZMin
        {
            get
            {
                return this.llu;
            }
            set
            {
                this.llu = value;
            }
        }

        public Double ZMax
        {
            get
            {
                return this.llv;
            }
            set
            {
                this.llv = value;
            }
        }
    }
}
#pragma warning restore CS1591

/*
 * Holds the bounds of a box as six independent values, a minimum and a maximum for each of the
 * three axes, each behind a plain get/set property. Nothing checks that a minimum stays at or
 * below its maximum, so callers must keep that order.
 */
namespace PluginCore.RPC
{
    public class AppAABB
    {
        private double xmin;
        private double xmax;
        private double ymin;
        private double ymax;
        private double zmin;
        private double zmax;

        public double XMin
        {
            get => xmin;
            set => xmin = value;
        }
        public double XMax
        {
            get => xmax;
            set => xmax = value;
        }
        public double YMin
        {
            get => ymin;
            set => ymin = value;
        }
        public double YMax
        {
            get => ymax;
            set => ymax = value;
        }
        public double ZMin
        {
            get => zmin;
            set => zmin = value;
        }
        public double ZMax
        {
            get => zmax;
            set => zmax = value;
        }
    }
}

/*
 * Axis-aligned box with a minimum and maximum per axis; nothing here enforces that each minimum is
 * below its maximum.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class AppAabb
    {
        public double XMin { get; set; }
        public double XMax { get; set; }

        public double YMin { get; set; }
        public double YMax { get; set; }

        public double ZMin { get; set; }
        public double ZMax { get; set; }
    }
}

/*
 * Defines the capture element kinds that AddCapture sends; Invalid is zero.
 */
namespace PririLorExport
{
    partial class SiteDataClient
    {

        public enum CaptureElementTypeEnum
        {
            Invalid,
            Pointcloud,
            Image360,
            Image2D,
        }

    }
}

/*
 * UploadInfo plus polygon and room counts, the input of Upload3d.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class BuildingModel3dUpload
    {
        public UploadInfo UploadInfo { get; set; }
        public int PolygonCount { get; set; }
        public int RoomCount { get; set; }
        public int GrossPolygonCount { get; set; }
    }
}

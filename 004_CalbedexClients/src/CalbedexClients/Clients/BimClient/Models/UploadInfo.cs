/*
 * File details shared by 2d and 3d uploads: slot guid, names, geometry selection, bounding volume
 * and raw bytes.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class UploadInfo
    {
        public string UploadSlotGuid { get; set; }
        public string FileName { get; set; }
        public string FileExternalId { get; set; }
        public string GeometrySelection { get; set; }
        public string BoundingVolume { get; set; }
        public byte[] DbeData { get; set; }
    }
}

/*
 * One fragment handed to BimEntryService.Upload, which converts each one with
 * FragmentInfoMapper.MapToBimEntry. It holds raw file bytes, counts, a main-file flag and optional
 * drawing details.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class FragmentInfo
    {
        public string FileId { get; set; }
        public byte[] FileData { get; set; }
        public string GeometrySelection { get; set; }
        public string BoundingVolume { get; set; }
        public int RoomCount { get; set; }
        public int PolygonCount { get; set; }
        public bool IsMainFile { get; set; }
        public int GrossPolygonCount { get; set; }
        public string PayloadGuid { get; set; }
        public DrawingInfoBimEntry Drawing { get; set; }
    }
}

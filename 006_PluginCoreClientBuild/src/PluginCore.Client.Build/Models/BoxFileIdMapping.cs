/*
 * Identifies one file for GetUploadData, which copies each of these four fields into an
 * UploadDataRequestFile.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxFileIdMapping
    {
        public string Name { get; set; }
        public bool IsDrawing { get; set; }
        public int? BuildingModelId { get; set; }
        public string ExternalId { get; set; }
    }
}

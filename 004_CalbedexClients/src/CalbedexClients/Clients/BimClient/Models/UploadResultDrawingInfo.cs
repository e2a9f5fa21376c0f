/*
 * Pairs a drawing's external id with its numeric id.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class UploadResultDrawingInfo
    {
        public string ExternalId { get; set; }
        public int Id { get; set; }
    }
}

/*
 * Capture group id and name, returned by AddCaptureGroup and GetCaptureGroupForSite.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewCaptureGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

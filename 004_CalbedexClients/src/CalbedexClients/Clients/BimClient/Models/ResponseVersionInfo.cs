/*
 * Two version flags and an ExtraInformation text.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ResponseVersionInfo
    {
        public bool VersionValid { get; set; }
        public bool NewVersionAvailable { get; set; }
        public string ExtraInformation { get; set; }
    }
}

/*
 * Carries the result of a version check: whether the version is valid, whether a newer one exists,
 * and extra free text.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ResponseVersionInfo
    {
        public bool VersionValid { get; set; }

        public bool NewVersionAvailable { get; set; }

        public string ExtraInformation { get; set; }
    }
}

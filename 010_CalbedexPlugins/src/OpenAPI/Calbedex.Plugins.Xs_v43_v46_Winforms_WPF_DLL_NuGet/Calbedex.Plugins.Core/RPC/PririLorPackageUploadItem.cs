/*
 * Carries one package entry for upload; PackageID is nullable and may be unset.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorPackageUploadItem
    {
        public long? PackageID { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
    }
}

/*
 * Describes a package that uploads can be assigned to: an optional ID, a name and a description.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxPackageUploadItem
    {
        public long? PackageId { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
    }
}

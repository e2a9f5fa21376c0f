/*
 * Carries a package's ID, name and description. PackageID is nullable, so it can stay null while
 * the name and description are set.
 */
namespace PluginCore.RPC
{
    public class PririLorPackageUploadItem
    {
        private int? _packageId;

        private string _packageName;

        private string _description;

        public int? PackageID { get => _packageId; set => _packageId = value; }
        public string PackageName { get => _packageName; set => _packageName = value; }
        public string Description { get => _description; set => _description = value; }
    }
}

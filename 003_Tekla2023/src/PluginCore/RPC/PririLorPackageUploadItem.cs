/*
 * Holds one package entry with an optional package ID, a name and a description; the ID starts
 * null and both strings start empty.
 */
namespace PluginCore.RPC
{
    public class PririLorPackageUploadItem
    {
        private int? packageID = null;
        private string packageName = "";
        private string description = "";
        public int? PackageID { get => this.packageID; set => this.packageID = value; }
        public string PackageName { get => this.packageName; set => this.packageName = value; }
        public string Description { get => this.description; set => this.description = value; }
    }
}

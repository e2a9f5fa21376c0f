/*
 * Carries one package upload entry: an optional package ID, a name and a description, as plain
 * field-backed properties with no validation.
 */
namespace PluginCore.RPC
{
    public class PririLorPackageUploadItem
    {
        /// <summary>
        /// Null when no package ID is given.
        /// </summary>
        private int? packageID;
        private string packageName;
        private string description;

        public int? PackageID
        {
            get => packageID;
            set => packageID = value;
        }
        public string PackageName
        {
            get => packageName;
            set => packageName = value;
        }
        public string Description
        {
            get => description;
            set => description = value;
        }
    }
}

/*
 * Mutable record for one package upload: an optional numeric package ID, a package name and a
 * description.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorPackageUploadItem
    {
        /// <summary>
        /// Nullable, so an item can exist with no ID set.
        /// </summary>
        private long? _packageID;
        private string _packageName;
        private string _description;

        public long? PackageID
        {
            get { return _packageID; }
            set { _packageID = value; }
        }

        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}

/*
 * Holds one package entry as three pass-through properties, and PririLorUploadData keeps a list of
 * them in PackageUploadItems.
 */
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorPackageUploadItem
    {
        /// <summary>
        /// A nullable long that stays null until assigned, so callers must handle null before
        /// reading the number.
        /// </summary>
        public long? PackageID
        {
            get
            {
                return packageID;
            }
            set
            {
                packageID = value;
            }
        }
        public string PackageName
        {
            get
            {
                return packageName;
            }
            set
            {
                packageName = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        private long? packageID;
        private string packageName;
        private string description;
    }
}

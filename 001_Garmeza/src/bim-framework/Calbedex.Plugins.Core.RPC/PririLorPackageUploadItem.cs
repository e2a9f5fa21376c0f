namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Object storing package ID, Name and Description
    /// </summary>
    public class PririLorPackageUploadItem
    {
        public long? PackageID { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
    }
}

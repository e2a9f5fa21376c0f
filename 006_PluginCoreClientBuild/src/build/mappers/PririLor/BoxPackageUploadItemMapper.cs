/*
 * Copies a generated-client package upload item into the internal BoxPackageUploadItem field by
 * field, renaming PackageID to PackageId.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxPackageUploadItemMapper
    {
        internal static BoxPackageUploadItem MapToInternal(this PririLorPackageUploadItem uploadItem)
        {
            // A null item maps to null, so converting a list that holds nulls keeps them as null
            // entries.
            if (uploadItem == null)
                return null;

            return new BoxPackageUploadItem
            {
                PackageId = uploadItem.PackageID,
                PackageName = uploadItem.PackageName,
                Description = uploadItem.Description
            };
        }
    }
}

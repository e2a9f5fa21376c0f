/*
 * Converts the older PririLorUploadData into BoxUploadDataOld. Columns, folders, files and package
 * upload items are mapped with their element mappers, and the status-column and package-required
 * flags are copied.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxUploadDataOldMapper
    {
        internal static BoxUploadDataOld MapToInternal(this PririLorUploadData uploadData)
        {
            if (uploadData == null)
                return null;

            // A null list in the source stays null in the result rather than becoming empty, so
            // consumers must check each of the four lists separately.
            return new BoxUploadDataOld
            {
                Columns = uploadData.Columns?.ConvertAll(BoxPropertyColumnMapper.MapToInternal),
                Folders = uploadData.Folders?.ConvertAll(BoxFolderMapper.MapToInternal),
                Files = uploadData.Files?.ConvertAll(BoxFileMapper.MapToInternal),
                ShowStatusColumn = uploadData.ShowStatusColumn,
                PackageUploadItems = uploadData.PackageUploadItems?.ConvertAll(BoxPackageUploadItemMapper.MapToInternal),
                PackageRequired = uploadData.PackageRequired
            };
        }
    }
}

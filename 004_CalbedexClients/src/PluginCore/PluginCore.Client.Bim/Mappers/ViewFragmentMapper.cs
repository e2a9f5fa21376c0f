/*
 * Converts view fragments both ways between the internal ViewFragment model and the CADClient
 * generated type, as extension methods that copy the same nine fields one to one. A null input
 * yields null rather than an empty object, so callers mapping optional fragments must expect null
 * back. The two methods mirror each other. A field added to one direction has to be added to the
 * other as well, or a round trip drops it.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewFragmentMapper
    {
        public static ViewFragment MapToInternal(this GeneratedClients.CADClient.ViewFragment viewFragment)
        {
            // Calling an extension method on a null reference does not throw in C#. This guard
            // turns that case into a null result, so something like fragment.MapToInternal() on
            // missing data is harmless.
            if (viewFragment == null)
            {
                return null;
            }

            return new ViewFragment
            {
                FileName = viewFragment.FileName,
                ExternalId = viewFragment.ExternalID,
                GeometrySelection = viewFragment.GeometrySelection,
                BoundingVolume = viewFragment.BoundingVolume,
                UploadedDate = viewFragment.UploadedDate,
                IsMainFile = viewFragment.IsMainFile,
                PackagePath = viewFragment.PackagePath,
                SheetName = viewFragment.SheetName,
                DrawingExternalId = viewFragment.DrawingExternalID
            };
        }

        public static GeneratedClients.CADClient.ViewFragment MapToBimEntry(this ViewFragment viewFragment)
        {
            if (viewFragment == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.ViewFragment
            {
                FileName = viewFragment.FileName,
                ExternalID = viewFragment.ExternalId,
                GeometrySelection = viewFragment.GeometrySelection,
                BoundingVolume = viewFragment.BoundingVolume,
                UploadedDate = viewFragment.UploadedDate,
                IsMainFile = viewFragment.IsMainFile,
                PackagePath = viewFragment.PackagePath,
                SheetName = viewFragment.SheetName,
                DrawingExternalID = viewFragment.DrawingExternalId
            };
        }
    }
}

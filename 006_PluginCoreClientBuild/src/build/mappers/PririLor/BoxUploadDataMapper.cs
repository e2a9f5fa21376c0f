/*
 * Converts the generated CAD_BoxUploadData into the internal PririLorData by converting its three
 * lists element by element.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxUploadDataMapper
    {
        internal static PririLorData MapToInternal(this CAD_BoxUploadData uploadData)
        {
            if(uploadData == null)
                return null;

            // A null list gives a null result list on its own, independent of the others.
            // Properties go through the MapToInternalDefinition overload that matches the list's
            // element type.
            return new PririLorData
            {
                Columns = uploadData.Columns?.ConvertAll(BoxPropertyColumnMapper.MapToInternal),
                ExistingFiles = uploadData.ExistingFiles?.ConvertAll(BoxFileMapper.MapToInternal),
                Properties = uploadData.Properties?.ConvertAll(BoxPropertyMapper.MapToInternalDefinition)
            };
        }
    }
}

/*
 * Converts file metadata values between the box API entity and the internal model in both
 * directions. Each direction copies the ID, date and string values unchanged and converts the list
 * value through the matching PririLor mapper extension, so the two methods mirror each other.
 */
using Calbedex.Plugins.Core.Client.Build.Mappers.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class BoxFileMetadataValueMapper
    {
        internal static Interfaces.IBoxPropertyValue MapToInternal(this PluginsBoxApi.Entities.BoxFileMetadataValue metadataValue)
        {
            // A null value maps to null, so ConvertAll over a list keeps null entries in place
            // instead of failing here.
            if (metadataValue == null)
            {
                return null;
            }

            return new Models.BoxFileMetadataValue
                   {
                       DateValue = metadataValue.DateValue,
                       ListValue = metadataValue.ListValue.MapToInternal(),
                       MetadataId = metadataValue.MetadataId,
                       StringValue = metadataValue.StringValue
                   };
        }

        internal static PluginsBoxApi.Entities.BoxFileMetadataValue MapToBoxDto(this Models.BoxFileMetadataValue metadataValue)
        {
            if (metadataValue == null)
            {
                return null;
            }

            return new PluginsBoxApi.Entities.BoxFileMetadataValue
                   {
                       DateValue = metadataValue.DateValue,
                       ListValue = metadataValue.ListValue.MapToBoxDto(),
                       MetadataId = metadataValue.MetadataId,
                       StringValue = metadataValue.StringValue
                   };
        }
    }
}

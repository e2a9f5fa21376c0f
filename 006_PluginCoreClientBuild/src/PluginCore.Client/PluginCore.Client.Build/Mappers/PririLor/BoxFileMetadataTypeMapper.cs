/*
 * Maps the box API metadata type enum to the internal PropertyType, one to one for text, date and
 * list.
 */
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class BoxFileMetadataTypeMapper
    {
        internal static Models.PropertyType MapToInternal(this PluginsBoxApi.Entities.BoxFileMetadataType metadataType)
        {
            switch (metadataType)
            {
                case PluginsBoxApi.Entities.BoxFileMetadataType.BOX_FILE_METADATA_TYPE_TEXT: return Models.PropertyType.Text;
                case PluginsBoxApi.Entities.BoxFileMetadataType.BOX_FILE_METADATA_TYPE_DATE: return Models.PropertyType.Date;
                case PluginsBoxApi.Entities.BoxFileMetadataType.BOX_FILE_METADATA_TYPE_LIST: return Models.PropertyType.List;
                // Any other value throws instead of falling back to a default type, which aborts
                // mapping of the whole definition.
                default: throw new UnknownEnumMappingException(metadataType);
            }
        }
    }
}

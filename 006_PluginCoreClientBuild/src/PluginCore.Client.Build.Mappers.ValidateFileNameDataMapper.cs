/*
 * Converts the client ValidateFileNameData model into two wire types: the generated PririLor
 * service client's ValidateFileNameData and the box API entity of the same name. Both overloads
 * copy the same three fields and return null for null input.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class ValidateFileNameDataMapper
    {
        /// <summary>
        /// The unqualified ValidateFileNameData here is the generated client's nested type, brought
        /// into scope by the using static directive.
        /// </summary>
        internal static ValidateFileNameData MapToPririLor(this Models.ValidateFileNameData fileNameData)
        {
            if (fileNameData == null)
            {
                return null;
            }

            return new ValidateFileNameData
            {
                FileName = fileNameData.FileName,
                FolderID = fileNameData.FolderId,
                GUID = fileNameData.Guid
            };
        }

        /// <summary>
        /// Copies the same fields as MapToPririLor, so a field added to the model must be added to
        /// both methods.
        /// </summary>
        internal static PluginsBoxApi.Entities.ValidateFileNameData MapToBoxDto(this Models.ValidateFileNameData fileNameData)
        {
            if (fileNameData == null)
            {
                return null;
            }

            return new PluginsBoxApi.Entities.ValidateFileNameData
            {
                FileName = fileNameData.FileName,
                FolderID = fileNameData.FolderId,
                GUID = fileNameData.Guid
            };
        }
    }
}

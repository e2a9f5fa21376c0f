/*
 * Converts the box API's ValidateFilesResponse into the client ValidateFilesResult, converting
 * each per-file result through FileValidationResultMapper.
 */
using Calbedex.Plugins.Core.Client.Build.Models;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class ValidateFilesResultMapper
    {
        internal static ValidateFilesResult MapToInternal(this PluginsBoxApi.Entities.ValidateFilesResponse validateFilesResponse)
        {
            if (validateFilesResponse == null)
            {
                return null;
            }

            // A null FileValidationResults list stays null. Any null element inside the list
            // becomes a null entry, because FileValidationResultMapper returns null for it.
            return new ValidateFilesResult
            {
                OverallError = validateFilesResponse.OverallError,
                FileValidationResults = validateFilesResponse.FileValidationResults
                                                             ?.ConvertAll(FileValidationResultMapper.MapToInternal)
            };
        }
    }
}

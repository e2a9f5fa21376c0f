/*
 * Converts a box API file validation result into the client model, or returns null for a null
 * input; the building model id is narrowed through SafeLongToInt.
 */
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Shared;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class FileValidationResultMapper
    {
        internal static FileValidationResult MapToInternal(this PluginsBoxApi.Entities.FileValidationResult fileValidationResult)
        {
            if (fileValidationResult == null)
            {
                return null;
            }

            // Errors and Warnings are assigned directly with no element conversion, so their types
            // must match between the entity and the model.
            return new FileValidationResult
            {
                BuildingModelId = fileValidationResult.BuildingModelId.SafeLongToInt(),
                Errors = fileValidationResult.Errors,
                Warnings = fileValidationResult.Warnings
            };
        }
    }
}

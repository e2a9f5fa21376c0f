/*
 * Converts the service client's ValidationResult into the internal model of the same name, with
 * the alias selecting the internal type. Errors and Warnings are assigned as they arrive. The
 * three per-file-GUID lists are converted entry by entry through the KeyValuePairMappers overload
 * that matches their element type. Each of those lists stays null when the service sends null.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using ValidationResult = Calbedex.Plugins.Core.Client.Build.Models.PririLor.ValidationResult;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class ValidationResultMapper
    {
        internal static ValidationResult MapToInternal(this GeneratedClients.PririLorServiceClient.ValidationResult validationResult)
        {
            if (validationResult == null)
            {
                return null;
            }

            return new ValidationResult
            {
                Errors = validationResult.errors,
                Warnings = validationResult.warnings,
                FileGuidServerError = validationResult.fileGUIDServerError?.ConvertAll(KeyValuePairMappers.MapToInternal),
                FileGuidToError = validationResult.fileGUIDToError?.ConvertAll(KeyValuePairMappers.MapToInternal),
                FileGuidToWarnings = validationResult.fileGUIDToWarnings?.ConvertAll(KeyValuePairMappers.MapToInternal),
            };
        }
    }
}

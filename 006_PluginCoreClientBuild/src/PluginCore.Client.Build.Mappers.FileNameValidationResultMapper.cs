/*
 * Converts box API file-name validation results into client models. A single result becomes a
 * FileNameValidationResult. A whole list becomes the older ValidationResult shape, which spreads
 * errors, warnings and server errors into per-file key/value lists keyed by file GUID.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class FileNameValidationResultMapper
    {
        internal static FileNameValidationResult MapToInternal(this PluginsBoxApi.Entities.FileNameValidationResult result)
        {
            if (result == null)
            {
                return null;
            }

            return new FileNameValidationResult
            {
                FileGuid = result.FileGuid,
                ServerError = result.ServerError,
                Warning = result.Warning,
                Error = result.Error
            };
        }

        /// <summary>
        /// Builds one key/value pair per result in each of the three lists, so every file GUID
        /// appears once per list even when its value is null. A null list makes LINQ's Select throw
        /// ArgumentNullException. An empty list gives three empty lists and a null OverAllError.
        /// </summary>
        internal static ValidationResult MapToOldServiceModel(this List<PluginsBoxApi.Entities.FileNameValidationResult> results)
        {
            // OverAllError takes the first result's ServerError, whatever the later results hold.
            // With results A (ServerError null) and B (ServerError "x"), OverAllError is null.
            return new ValidationResult
            {
                Errors = null,
                Warnings = null,
                FileGuidToError = results.Select(result => new KeyValueStringString(result.FileGuid, result.Error)).ToList(),
                FileGuidToWarnings = results.Select(result => new KeyValueStringString(result.FileGuid, result.Warning)).ToList(),
                FileGuidServerError = results.Select(result => new KeyValueStringString(result.FileGuid, result.ServerError)).ToList(),
                OverAllError = results.Select(result => result.ServerError).FirstOrDefault()
            };
        }
    }
}

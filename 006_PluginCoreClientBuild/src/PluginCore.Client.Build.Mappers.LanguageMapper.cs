/*
 * Converts the box API's GetLanguageResponse into the client Language model, renaming
 * LanguageValue to LanguageValues; a null response maps to null.
 */
using Calbedex.Plugins.Core.Client.Build.Models;
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class LanguageMapper
    {
        internal static Language MapToInternal(this GetLanguageResponse language)
        {
            if (language == null)
            {
                return null;
            }

            return new Language
            {
                LanguageId = language.LanguageID,
                LanguageValues = language.LanguageValue,
                Translations = language.Translations
            };
        }
    }
}

/*
 * Language data with an id, a values string and a map of translation strings, returned by
 * GetLanguage.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class Language
    {
        public string LanguageId { get; set; }
        public string LanguageValues { get; set; }
        public Dictionary<string, string> Translations { get; set; }
    }
}

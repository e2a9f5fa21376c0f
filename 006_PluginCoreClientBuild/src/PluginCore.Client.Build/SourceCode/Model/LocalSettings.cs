/*
 * Two small API models in separate namespaces. One is the current language, with its name, hash
 * and an English field. The other is user data holding the latest selected floor.
 */
#nullable disable
using Calbedex.Plugins.Core.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    [ApiClassType(Name = "PririLorLanguage")]
    public class Language
    {
        public string CurrentLanguageName { get; set; }

        public string CurrentLanguageHash { get; set; }

        public string English { get; set; }
    }
}

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [ApiClassType(Name = "PririLorPluginUserData")]
    public class PluginUserData
    {
        public string LatestSelectedFloor { get; set; }
    }
}

/*
 * Sends a language change to the client through the base class, passing the reflection info of
 * UpdateLanguage itself together with the language value.
 */
using TalbeZa.SharedCommands;
using PluginCore.Shared.Services;

namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedLanguageClientService : BaseClientService
    {
        public override string ClientServiceNamespace => nameof(WebViewSharedLanguageClientService);

        public void UpdateLanguage(Language language)
        {
            CallHandlerFunction(System.Reflection.MethodBase.GetCurrentMethod(), language);
        }
    }
}

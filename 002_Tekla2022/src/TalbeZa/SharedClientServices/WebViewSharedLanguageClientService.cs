/*
 * Client service that sends a language change to the client side under its own namespace.
 */
namespace TalbeZa.SharedClientServices
{
  public class WebViewSharedLanguageClientService : ClientServiceBase
  {
    public override string ClientServiceNamespace { get => "WebViewSharedLanguageClientService"; }
    public void UpdateLanguage(Language language) {
      // GetCurrentMethod yields UpdateLanguage's own MethodBase, which is passed along with the
      // language.
      CallClientService(System.Reflection.MethodBase.GetCurrentMethod(), language);
    }
  }
}

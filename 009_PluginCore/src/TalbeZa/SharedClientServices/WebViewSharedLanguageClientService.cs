/*
 * Notifies the remote side of language changes.
 */
#pragma warning disable CS1591

namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedLanguageClientService : ServiceClientBase
    {
        public override string ClientServiceNamespace
        {
            get
            {
                return StringTable.GetString(659992974);
            }
        }

        public void UpdateLanguage(Language language)
        {
            // The method's own reflected identity is sent along with the language as the sole
            // argument, so renaming UpdateLanguage changes what NotifyRemote receives.
            NotifyRemote(System.Reflection.MethodBase.GetCurrentMethod(), new object[] { language });
        }
    }
}
#pragma warning restore CS1591

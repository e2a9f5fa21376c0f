/*
 * A client service under the "language" namespace; UpdateLanguage passes its own MethodBase and
 * the language argument to byi.
 */
using System.Reflection;

namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedLanguageClientService : ClientServiceBase
    {
        public override string ClientServiceNamespace
            => @"language";

        public void UpdateLanguage(Language language)
        {
            byi(MethodBase.GetCurrentMethod(), new object[] { language });
        }
    }
}

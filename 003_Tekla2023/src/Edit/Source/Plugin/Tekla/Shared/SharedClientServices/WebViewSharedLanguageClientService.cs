namespace TalbeZa.SharedClientServices
{
    /// <summary>
    /// The WebViewSharedLanguageClientService class is used within host applications and JavaScript for updating language
    /// </summary>
    public class WebViewSharedLanguageClientService : uq
    {
        /// <summary>
        /// The ClientServiceNamespace
        /// </summary>
        public override string ClientServiceNamespace { get { return "WebViewSharedLanguageClientService"; } }

        /// <summary>
        /// Method for updating the language
        /// </summary>
        /// <param name="language">The Language to update to</param>
        public void UpdateLanguage(Language language)
        {
            fca(System.Reflection.MethodBase.GetCurrentMethod(), new object[] { language });
        }
    }
}

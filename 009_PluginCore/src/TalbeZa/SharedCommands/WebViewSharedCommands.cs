/*
 * Gives the web view its auth token and project ID, and lets it close the program or report a new
 * dialog height, all by delegating to the assigned behaviour object. That object must be set
 * through WebViewSharedCommandsBehaviour before any command runs, because it is used without a
 * null check.
 */
namespace TalbeZa.SharedCommands
{
    internal class WebViewSharedCommands : ServiceCommands
    {
        private IWebViewBehaviour _webViewSharedCommandsBehaviour;

        public override string CommandsNamespace
        {
            get
            {
                return StringTable.GetString(659994300);
            }
        }

        public IWebViewBehaviour WebViewSharedCommandsBehaviour
        {
            get
            {
                return this._webViewSharedCommandsBehaviour;
            }
            set
            {
                this._webViewSharedCommandsBehaviour = value;
            }
        }

        public string GetAuth()
        {
            return this.WebViewSharedCommandsBehaviour.GetAuthToken();
        }

        public int? GetProjectID()
        {
            return (int?)this.WebViewSharedCommandsBehaviour.GetProjectId();
        }

        public void CloseProgram()
        {
            this.WebViewSharedCommandsBehaviour.CloseProgram();
        }

        public void WebViewWindowDialogHeightUpdated(double heightInPixels)
        {
            this.WebViewSharedCommandsBehaviour.UpdateDialogHeight(heightInPixels);
        }
    }
}
#pragma warning restore CS1591

/*
 * Forwards four commands to a behaviour object set through a property: reading auth, reading the
 * project ID, closing the program and reporting the dialog height. Each call reads that property
 * without a check, so it must be assigned first or the call throws NullReferenceException.
 */
using PluginCore.Shared.Services;

namespace TalbeZa.SharedCommands
{
    public class WebViewSharedCommands : BaseServiceCommand
    {
        public override string CommandsNamespace => nameof(WebViewSharedCommands);

        private WebViewSharedCommandsBehaviour _webViewSharedCommandsBehaviour;
        public WebViewSharedCommandsBehaviour WebViewSharedCommandsBehaviour
        {
            get
            {
                return _webViewSharedCommandsBehaviour;
            }
            set
            {
                _webViewSharedCommandsBehaviour = value;
            }
        }

        public string GetAuth()
        {
            return WebViewSharedCommandsBehaviour.GetAuth();
        }

        public int? GetProjectID()
        {
            return WebViewSharedCommandsBehaviour.GetProjectID();
        }

        public void CloseProgram()
        {
            WebViewSharedCommandsBehaviour.CloseProgram();
        }

        public void WebViewWindowDialogHeightUpdated(double heightInPixels)
        {
            // The height goes on unchanged, as a double in pixels.
            WebViewSharedCommandsBehaviour.WebViewWindowDialogHeightUpdated(heightInPixels);
        }
    }
}

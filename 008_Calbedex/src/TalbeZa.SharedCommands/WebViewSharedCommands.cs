/*
 * Exposes four web-view commands under a fixed namespace. Each forwards directly to the behaviour
 * object in WebViewSharedCommandsBehaviour and returns its result unchanged. The behaviour must be
 * assigned before any command runs, because while it is null every call throws a
 * NullReferenceException.
 */
namespace TalbeZa.SharedCommands
{
    public class WebViewSharedCommands : CommandBase
    {
        private IWebViewBehaviour behaviour;

        public override string CommandsNamespace => "WebViewSharedCommands";

        public IWebViewBehaviour WebViewSharedCommandsBehaviour 
        { 
            get => behaviour;  
            set => behaviour = value; 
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
            WebViewSharedCommandsBehaviour.WebViewWindowDialogHeightUpdated(heightInPixels);
        }
    }
}

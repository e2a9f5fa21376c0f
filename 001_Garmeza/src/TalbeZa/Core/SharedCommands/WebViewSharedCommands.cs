/*
 * Forwards calls under the "webviewshared" namespace to the IViewState held in
 * WebViewSharedCommandsBehaviour, which must be set before any method runs. Each method maps to
 * one IViewState member: GetAuth returns the view name, GetProjectID the selected item,
 * CloseProgram calls Refresh, the height update goes to SetZoom, and IsLoggedIn returns IsDirty.
 */
namespace TalbeZa.Core.SharedCommands
{
    class WebViewSharedCommands : ServiceCommands
    {
        public override string CommandsNamespace => "webviewshared";

        private IViewState _webViewSharedCommandsBehaviour;
        public IViewState WebViewSharedCommandsBehaviour
        {
            get { return _webViewSharedCommandsBehaviour; }
            set { _webViewSharedCommandsBehaviour = value; }
        }

        #region WebMessage received from JS

        public string GetAuth()
        {
            return WebViewSharedCommandsBehaviour.GetViewName();
        }

        public LongId? GetProjectID()
        {
            return WebViewSharedCommandsBehaviour.GetSelectedItem();
        }

        public void CloseProgram()
        {
            WebViewSharedCommandsBehaviour.Refresh();
        }
        
        public void WebViewWindowDialogHeightUpdated(double heightInPixels)
        {
            WebViewSharedCommandsBehaviour.SetZoom(heightInPixels);
        }

        #endregion

        public virtual bool IsLoggedIn()
        {
            return WebViewSharedCommandsBehaviour.IsDirty();
        }
    }
}

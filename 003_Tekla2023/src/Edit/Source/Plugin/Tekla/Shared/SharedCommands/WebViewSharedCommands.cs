namespace TalbeZa.SharedCommands
{
    /// <summary>
    /// Commands the javascript has available for calling
    /// </summary>
    public class WebViewSharedCommands : apu
    {
        /// <summary>
        /// The namespace used to register the command in JavaScript
        /// </summary>
        public override string CommandsNamespace { get { return "WebViewSharedCommands"; } }

        /// <summary>
        /// The behaviour of the WebViewSharedCommands
        /// </summary>
        private wd webviewSharedCommandsBehaviour;
        public wd WebViewSharedCommandsBehaviour
        {
            get
            {
                return webviewSharedCommandsBehaviour;
            }

            set
            {
                webviewSharedCommandsBehaviour = value;
            }
        }

        /// <summary>
        /// Command method for JavaScript to get Auth
        /// </summary>
        /// <returns>Auth token</returns>
        public string GetAuth()
        {
            return WebViewSharedCommandsBehaviour.__n5212f217fa66d9e196486461();
        }

        /// <summary>
        /// Command method for JavaScript to get ProjectID
        /// </summary>
        /// <returns>ProjectID</returns>
        public int? GetProjectID()
        {
            return WebViewSharedCommandsBehaviour.__ned6f17f05bdbf3e07ccee661();
        }

        /// <summary>
        /// Close method for JavaScript to close the program
        /// </summary>
        public void CloseProgram()
        {
            WebViewSharedCommandsBehaviour.__ne10dab209a5bfe5e29ac3e16();
        }

        /// <summary>
        /// Method for JavaScript to notify the host about how heigh the dialog was update to
        /// </summary>
        /// <param name="heightInPixels">The value of the new height</param>
        public void WebViewWindowDialogHeightUpdated(double heightInPixels)
        {
            WebViewSharedCommandsBehaviour.__n2ff59025334ee69ac266f8b6(heightInPixels);
        }
    }
}

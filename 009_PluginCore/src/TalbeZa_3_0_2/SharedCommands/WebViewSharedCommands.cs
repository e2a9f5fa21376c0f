namespace TalbeZa.SharedCommands
{
    public class WebViewSharedCommands : t
    {
        private fy llp;

        public override string CommandsNamespace
        {
            get
            {
                return aga.hso(659994300);
            }
        }

        public fy WebViewSharedCommandsBehaviour
        {
            get
            {
                return this.llp;
            }
            set
            {
                this.llp = value;
            }
        }

        public string GetAuth()
        {
            return this.WebViewSharedCommandsBehaviour.__n51853e95fc527826a301606b();
        }

        public int? GetProjectID()
        {
            return this.WebViewSharedCommandsBehaviour.__n07d0bc7393dc5da912d55237();
        }

        public void CloseProgram()
        {
            this.WebViewSharedCommandsBehaviour.__n286f52093461fc2b1c372660();
        }

        public void WebViewWindowDialogHeightUpdated(double heightInPixels)
        {
            this.WebViewSharedCommandsBehaviour.__na7a66bfbf24ffbb5969e39c8(heightInPixels);
        }
    }
}
#pragma warning restore CS1591

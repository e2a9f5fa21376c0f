/*
 * Hosts one PreviewImage element inside the control's RootGrid and drives it by setting its
 * Source. UpdateSourceImage joins the header, ID and body with "|" and assigns the result as a Uri
 * on the control's dispatcher; for example, header "Title", ID 5 and no body give "Title|5|null".
 * Nothing is updated until SetContentElement has supplied the element.
 */
using System;

namespace App.Wizard
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public sealed partial class MessageBoxControl : System.Windows.Controls.UserControl, IDisposable
    {
        PreviewImage? MessageBoxWebView;

        public MessageBoxControl()
        {
            WindowHelper.LoadViewComponent(this, ResourceStrings.GetString(1300047209));
        }

        public void SetContentElement(PreviewImage webView)
        {
            MessageBoxWebView = webView;

            // Checked first so that repeated calls do not add the same element to the grid twice.
            if (!this.RootGrid.Children.Contains(MessageBoxWebView))
            {
                this.RootGrid.Children.Add(MessageBoxWebView);
            }
        }

        public void RemoveContentOnUnload(object sender, EventArgs e)
        {
            RootGrid.Children.Remove(MessageBoxWebView);
        }


        public void UpdateSourceImage(int messageBoxID, string messageBoxHeaderText, string? messageBoxBodyText)
        {
            string sourceUrl = CreateMsgBoxSourceUrl(new string[] { messageBoxHeaderText, messageBoxID.ToString(), messageBoxBodyText ?? "null" });

            if (MessageBoxWebView != null)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBoxWebView.Source = new Uri(sourceUrl);
                });
            }
        }

        private string CreateMsgBoxSourceUrl(string[] messageBoxHeaderArguments)
        {
            string urlEncodingPipe = "|";
            string messageBoxArgs = string.Join(urlEncodingPipe, messageBoxHeaderArguments);

            return messageBoxArgs;
        }

        public void Dispose()
        {
            // Like RemoveContentOnUnload, this only detaches the element from the grid and does
            // not dispose the element itself.
            RootGrid.Children.Remove(MessageBoxWebView);
        }
    }
}

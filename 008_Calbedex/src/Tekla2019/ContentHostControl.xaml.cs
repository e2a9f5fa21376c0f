/*
 * Hosts a WebView2 handed in from outside inside RootGrid and points it at addresses built from a
 * prefix, a number and a suffix. QueueImageSource does nothing until SetContent has stored a view,
 * and RemoveContent and Dispose detach that stored view from the grid.
 */
namespace App.ExportWizard
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for qfHC4E60J68JK8S03CNZNAYARQTSFK8KXCE7ETZBPF1RRS1NSAYF8TBHGHMDK07MLQYHLZ3JN50YARQQQVN8633X0VNBQQXYS9VA5X77A0.xaml
    /// </summary>
    public sealed partial class ContentHostControl : System.Windows.Controls.UserControl, IDisposable
    {

        private Microsoft.Web.WebView2.Wpf.WebView2 content;

        public ContentHostControl()
        {
            this.InitializeComponent();
        }

        public void SetContent(Microsoft.Web.WebView2.Wpf.WebView2 hostedContent) {
            this.content = hostedContent;
            // The check means repeated SetContent calls with the same view do not add it twice.
            if(!this.RootGrid.Children.Contains(this.content))
                this.RootGrid.Children.Add(this.content);
        }

        public void RemoveContent(object sender, EventArgs e)
        {
            this.RootGrid.Children.Remove(this.content);
        }

        public void QueueImageSource(int number, string prefix, string suffix)
        {
            string numberText = number.ToString();
            // A null suffix becomes empty, so prefix p and number 7 join to p/7/, which new Uri
            // rejects because it is not absolute.
            string[] parts = new string[]{prefix, numberText, suffix ?? ""};
            string url = this.JoinParts(parts);
            // Invoke runs the assignment on the control's thread and waits, so callers may be on
            // another thread.
            if(this.content != null)
                this.Dispatcher.Invoke(() => {
                    this.content.Source = new System.Uri(url);
                });
        }

        private string JoinParts(string[] parts) {
            string separator = "/";
            return string.Join(separator, parts);
        }

        public void Dispose()
        {
            this.RootGrid.Children.Remove(this.content);
        }
    }
}

/*
 * Feedback dialog whose DataContext is a FeedbackModel that XAML bindings read. The Text property
 * stores its value as a dependency property and also pushes it into the model. The model raises
 * change notifications only for real changes. One button copies an HTML anchor holding a mailto
 * link with the text and the log contents to the clipboard. Another builds a URL-encoded mailto
 * link from the same parts and opens it with the system's default handler.
 */
using System.Diagnostics;
using System.Web;
using System.Windows;

namespace ExportWizard
{
    public sealed partial class FeedbackWindow : Window
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FeedbackWindow), new UIPropertyMetadata(string.Empty));

        public FeedbackWindow()
        {
            // The model is created before InitializeComponent, so GetViewModel can cast
            // DataContext and the XAML bindings start against a real model.
            base.DataContext = new FeedbackWindow.FeedbackModel();
            this.InitializeComponent();
        }

        public string Text
        {
            get
            {
                return (string)base.GetValue(FeedbackWindow.TextProperty);
            }
            set
            {
                base.SetValue(FeedbackWindow.TextProperty, value);
                // Only this CLR setter copies the value into the model; a value set on
                // TextProperty directly, for example by a binding, does not reach the model.
                this.GetViewModel().Text = value;
            }
        }

        public void ApplyMailVisibility(bool isVisible)
        {
            FeedbackWindow.FeedbackModel model = this.GetViewModel();
            Visibility visibility;
            if (isVisible)
            {
                visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed, so the element keeps its layout space.
                visibility = Visibility.Hidden;
            }
            model.MailToVisibility = visibility;
        }

        public FeedbackWindow.FeedbackModel GetViewModel()
        {
            return (FeedbackWindow.FeedbackModel)base.DataContext;
        }

        public void SetViewModel(FeedbackWindow.FeedbackModel model)
        {
            base.DataContext = model;
        }

        private void OnCopyClick(object sender, RoutedEventArgs e)
        {
            // Unlike the send path, the subject and body are inserted here without URL encoding.
            string text = "<a href=\"mailto:feedback@vendor.example?subject=" + this.Text + "&cc=sales@vendor.example&body=" + Logger.ReadLogText();
            Clipboard.SetText(text);
        }

        private void OnSendMailClick(object sender, RoutedEventArgs e)
        {
            string message = "feedback@vendor.example?subject=" + HttpUtility.UrlEncode(this.Text) + "&cc=sales@vendor.example&body=" + HttpUtility.UrlEncode(Logger.ReadLogText());
            // UrlEncode writes spaces as '+', which would stay literal in a mailto link. For
            // example, "Export failed" becomes "Export+failed" and then "Export%20failed". A real
            // '+' is already encoded as %2b, so only spaces change.
            string encoded = message.Replace("+", "%20");
            string url = "mailto:" + encoded;
            // Process.Start with a mailto URL hands it to the default mail handler.
            Process.Start(url);
        }

        public sealed class FeedbackModel : ViewModelBase
        {
            private string text;

            private Visibility mailToVisibility;

            public string Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    // Returning early on an equal value means unchanged assignments raise no
                    // PropertyChanged event.
                    if (this.text == value)
                    {
                        return;
                    }
                    this.text = value;
                    this.OnPropertyChanged("Text");
                }
            }

            public Visibility MailToVisibility
            {
                get
                {
                    return this.mailToVisibility;
                }
                set
                {
                    if (this.mailToVisibility == value)
                    {
                        return;
                    }
                    this.mailToVisibility = value;
                    this.OnPropertyChanged("MailToVisibility");
                }
            }

            internal void Initialize(object parameter)
            {
            }
        }
    }
}

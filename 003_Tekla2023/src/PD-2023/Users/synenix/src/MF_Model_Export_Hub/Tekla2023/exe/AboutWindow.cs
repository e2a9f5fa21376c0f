/*
 * Shows an about window whose text and the visibility of a mail-related control live in a small
 * view model set as the window's DataContext. Text is kept both in a dependency property and in
 * that view model. Two buttons join the text with the version from the message service into a
 * report: one copies it to the clipboard, the other hands an encoded link to the shell.
 */
namespace App.Wizard
{
    public sealed partial class AboutWindow : global::System.Windows.Window
    {
        public sealed class AboutViewModel : ViewModelBase
        {
            private string text;
            private global::System.Windows.Visibility mailToVisibility;

            public string Text
            {
                get
                {
                    return this.text;
                }

                set
                {
                    // Skips the notification when the value is unchanged; string equality compares
                    // content, so assigning equal text raises nothing.
                    if (this.text == value)
                    {
                        return;
                    }

                    this.text = value;
                    // Uses the same resource key as the TextProperty registration, so the notified
                    // name matches the dependency property's name.
                    this.OnPropertyChanged(ResourceStrings.GetString(1300079296));
                }
            }

            public global::System.Windows.Visibility MailToVisibility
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
                    this.OnPropertyChanged(ResourceStrings.GetString(1300078911));
                }
            }

            internal void OnInitialize(object x)
            {
            }
        }

        public static readonly global::System.Windows.DependencyProperty TextProperty = global::System.Windows.DependencyProperty.Register(ResourceStrings.GetString(1300079296), typeof(string), typeof(AboutWindow), new global::System.Windows.UIPropertyMetadata(string.Empty));

        public AboutWindow()
        {
            // The view model is set before InitializeComponent so bindings created while the
            // markup loads already find it as DataContext.
            this.SetViewModel(new AboutWindow.AboutViewModel());
            this.InitializeComponent();
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(AboutWindow.TextProperty);
            }

            // Only assignments through this wrapper reach the view model; a binding or SetValue on
            // TextProperty bypasses it and leaves the view model's Text unchanged.
            set
            {
                this.SetValue(AboutWindow.TextProperty, value);
                this.GetViewModel().Text = value;
            }
        }

        public void SetMailToVisible(bool visible)
        {
            // False maps to Hidden rather than Collapsed, so the element keeps its layout space
            // while invisible.
            this.GetViewModel().MailToVisibility = visible
                ? global::System.Windows.Visibility.Visible
                : global::System.Windows.Visibility.Hidden;
        }

        public AboutWindow.AboutViewModel GetViewModel()
        {
            // A hard cast: a DataContext of another type throws, and a null DataContext returns
            // null.
            return (AboutWindow.AboutViewModel)this.DataContext;
        }

        public void SetViewModel(AboutWindow.AboutViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        private void CopyReportButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            string report = ResourceStrings.GetString(1300078886)
                + this.Text
                + ResourceStrings.GetString(1300078871)
                + AppInfo.GetMessageService().GetVersion();
            global::System.Windows.Clipboard.SetText(report);
        }

        private void MailReportButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            string link = ResourceStrings.GetString(1300078854)
                + this.Text
                + ResourceStrings.GetString(1300078933)
                + AppInfo.GetMessageService().GetVersion();
            // Only the assembled body is encoded; the prefix added next is kept as is, and the
            // whole string goes to Process.Start, which opens it through the shell's registered
            // handler.
            string encodedLink = global::System.Web.HttpUtility.UrlPathEncode(link);
            string mailTo = ResourceStrings.GetString(1300079034) + encodedLink;
            global::System.Diagnostics.Process.Start(mailTo);
        }
    }
}

/*
 * Support window whose DataContext is the nested SupportViewModel, which holds the error text and
 * the visibility of the mail-to option. Setting Text through its property writes both the
 * dependency property and the view model. The copy and create-ticket handlers add the most recent
 * log entry to Text; one puts the result on the clipboard and the other opens a mailto link
 * through the shell.
 */
namespace PririLorExport
{
    using System.Web;
    using System.Windows;

    /// <summary>
    ///     Interaction logic for ErrorTextBlockControl.xaml
    /// </summary>
    public sealed partial class SupportWindow : Window
    {
        public SupportWindow()
        {
            // Set before InitializeComponent so that the XAML bindings find the view model when
            // they are created.
            DataContext = new SupportViewModel();

            InitializeComponent();
        }

        // Using a DependencyProperty as the backing store for Text.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SupportWindow),
                new UIPropertyMetadata(string.Empty));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                SetValue(TextProperty, value);
                // Only this CLR setter updates the view model; a binding or a direct SetValue on
                // TextProperty skips this line.
                GetViewModel().Text = value;
            }
        }

        /// <summary>
        ///     Sets the visibility of the mail-to option.
        /// </summary>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        public void SetMailToVisible(bool visible)
        {
            var m = GetViewModel();
            // False gives Hidden rather than Collapsed, so the option keeps its layout space.
            m.MailToVisibility = visible ? Visibility.Visible : Visibility.Hidden;
        }

        public SupportViewModel GetViewModel() => (SupportViewModel)DataContext;

        public void SetViewModel(SupportViewModel m)
        {
            DataContext = m;
        }

        /// <summary>On click event for the copy to clipboard button.</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyToClipBoard(object sender, RoutedEventArgs e)
        {
            var body = string.Format("{0}\nDetails: {1}", Text, Logger.GetMostRecentLog());
            Clipboard.SetText(body);
        }

        /// <summary>On click event for the create ticket button.</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateTicket(object sender, RoutedEventArgs e)
        {
            var supportText =
                string.Format("{0}\n\nPlease add a screenshot of the problem\nDetails: {1}", Text, Logger.GetMostRecentLog());

            // UrlEncode writes spaces as "+", which a mailto body would show literally, so they
            // are changed to "%20".
            var curatedSupportText = HttpUtility.UrlEncode(supportText).Replace("+", "%20");

            // The last argument begins with "&body=", which leaves cc empty and makes the encoded
            // text the body; the subject is the product version followed directly by the
            // manufacturer.
            var createTicketURL = string.Format("mailto:{0}?subject={1}{2}&cc={3}", DLXPluginStatic.PLUGIN_SUPPORT,
                DLXPluginStatic.PRODUCT_VERSION, DLXPluginStatic.MANUFACTURER, "&body=" + curatedSupportText);

            System.Diagnostics.Process.Start(createTicketURL);
        }

        public sealed class SupportViewModel : ViewModelBase
        {
            private string _text;
            private Visibility _visibility;

            public string Text
            {
                get => _text;
                set
                {
                    if (_text == value) return;
                    _text = value;
                    // Change notification is raised only when the value actually changes.
                    OnPropertyChanged(nameof(Text));
                }
            }

            public Visibility MailToVisibility
            {
                get => _visibility;
                set
                {
                    if (_visibility == value)
                        return;
                    _visibility = value;
                    OnPropertyChanged(nameof(MailToVisibility));
                }
            }

            internal override void OnLoaded(object parameter)
            {
            }
        }
    }
}

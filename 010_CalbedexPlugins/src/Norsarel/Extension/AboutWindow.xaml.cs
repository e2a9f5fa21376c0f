/*
 * Shows a block of text that the user can copy, or send by mail, together with the logger's text.
 * The window's DataContext holds an AboutViewModel. The Text property writes to both the
 * dependency property and that view model, and SetMailToVisible drives MailToVisibility. Both
 * button handlers read Text and Logger.ReadLogText() at click time.
 */
using System.Windows;
using System.Web;

namespace Norsarel.Extension
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public sealed partial class AboutWindow : Window
    {
        /// <summary>
        /// Bindable state for the window. Each setter returns early on an equal value, so
        /// OnPropertyChanged fires only on a real change.
        /// </summary>
        public sealed class AboutViewModel : ViewModelBase
        {
            private string _text;
            private Visibility _mailToVisibility;

            public string Text
            {
                get { return _text; }
                set
                {
                    if (_text == value) return;
                    _text = value;
                    OnPropertyChanged(ResourceText.Get(2006446793));
                }
            }

            public Visibility MailToVisibility
            {
                get { return _mailToVisibility; }
                set
                {
                    if (_mailToVisibility == value) return;
                    _mailToVisibility = value;
                    OnPropertyChanged(ResourceText.Get(2006446770));
                }
            }

            internal void Update(object value)
            {
            }
        }

        public AboutWindow()
        {
            // The view model is assigned before InitializeComponent so that DataContext exists
            // when the XAML bindings are built. Text and SetMailToVisible cast DataContext, and
            // they would throw if it were null.
            SetViewModel(new AboutWindow.AboutViewModel());

            InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty =
          System.Windows.DependencyProperty.Register(ResourceText.Get(2006446793), typeof(string), typeof(AboutWindow),
              new System.Windows.UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Only assignments through this CLR property reach the view model; WPF bindings and direct
        /// SetValue calls on TextProperty bypass this setter.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
                GetViewModel().Text = value;
            }
        }
        public void SetMailToVisible(bool visible)
        {
            // Hidden, not Collapsed, so the element keeps its layout space when not shown.
            GetViewModel().MailToVisibility = visible == true ? Visibility.Visible : Visibility.Hidden;
        }

        public AboutWindow.AboutViewModel GetViewModel() => (AboutWindow.AboutViewModel)DataContext;
        public void SetViewModel(AboutWindow.AboutViewModel viewModel) => DataContext = viewModel;

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            var message = ResourceText.Get(2006446763) +
                Text +
                ResourceText.Get(2006446746) +
                Logger.ReadLogText();

            Clipboard.SetText(message);
        }

        /// <summary>
        /// UrlEncode turns a space into + and a literal + into %2b, so the Replace below only
        /// rewrites encoded spaces: "a b+c" becomes "a+b%2bc" and then "a%20b%2bc".
        /// </summary>
        private void MailToButton_Click(object sender, RoutedEventArgs e)
        {
            // allow the plugin message to be auto-filled into the email
            var replaced = ResourceText.Get(2006446731) +
                HttpUtility.UrlEncode(Text) + 
                ResourceText.Get(2006446684) +
                HttpUtility.UrlEncode(Logger.ReadLogText());

            // encode for use in a URL
            var encoded = replaced.Replace("+", "%20");

            // now encode to mailto link
            var url = ResourceText.Get(2006446671) + encoded;

            // launch default mail app
            System.Diagnostics.Process.Start(url);
        }
    }
}

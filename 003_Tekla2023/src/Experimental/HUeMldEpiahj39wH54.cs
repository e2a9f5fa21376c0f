/*
 * A WPF window shows a feedback message and lets the user copy it, with extra detail, to the
 * clipboard or open a prefilled email about it. The nested FeedbackModel is the DataContext that
 * the XAML binds to. Setting Text writes both the dependency property and the model. The two
 * handlers build the same message from Text plus the result of axc.med(). GetVM assumes the
 * DataContext holds a FeedbackModel.
 */
#pragma warning disable CS0105
using System.Windows;
using System.Windows.Controls;
using System.Web;
using System.Diagnostics;

namespace a
{
    /// <summary>
    /// Interaction logic for dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd.xaml
    /// </summary>
    public sealed partial class dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd : Window
    {
        public dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd()
        {
            // The model is assigned before InitializeComponent, so the XAML bindings resolve
            // against it when the markup loads.
            DataContext = new dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd.FeedbackModel();
            InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                nameof(Text), typeof(string),
                typeof(dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd),
                new UIPropertyMetadata(string.Empty));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
                // Mirrors the value into the model so bindings to the model's Text update. The
                // model ignores a value equal to its current one.
                GetVM().Text = value;
            }
        }

        public void SetPopoverTryLinkVisibility(bool visible)
        {
            var vm = GetVM();
            // Hidden rather than Collapsed keeps the element's layout space when it is turned off.
            vm.MailToVisibility = visible ? Visibility.Visible : Visibility.Hidden;
        }

        public dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd.FeedbackModel GetVM()
        {
            // A direct cast, so it throws InvalidCastException if DataContext holds another type.
            // If DataContext is null it returns null, and callers then fail when dereferencing it.
            return (dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd.FeedbackModel)DataContext;
        }

        public void SetVM(dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRDX5MKXXAVCE723CF24J8GMVDF826C3C35SWAKTLE9W7PCM8SNDHA_ejd.FeedbackModel newVM)
        {
            // After this, later Text and visibility changes go to newVM. Its Text is not synced
            // from the dependency property here.
            DataContext = newVM;
        }

        private void CopyTextToClipboard(object sender, RoutedEventArgs e)
        {
            var message = "There is a problem with the values in the Calbedex National Impact Score/Calbedex ICE Plugin inside Revit:\r\n" + Text + "\r\n\r\n";
            message += "Full error message:\r\n" + axc.med();
            Clipboard.SetText(message);
        }

        private void CreateMailTo(object sender, RoutedEventArgs e)
        {
            // Construct an email with standard subject-line
            var message = "There is a problem with the values in the Calbedex National Impact Score/Calbedex ICE Plugin inside Revit:\r\n" + Text + "\r\n\r\n";
            message += "Full error message:\r\n" + axc.med();
            // UrlEncode writes spaces as "+", which a mailto body shows literally, so each one
            // becomes %20. For example, "a b" becomes "a+b" and then "a%20b". A real "+" is
            // already encoded as %2B, so the replacement does not touch it.
            string encodedMessage = HttpUtility.UrlEncode(message).Replace("+", "%20");

            // Call email client
            string email = "mailto:support@bimvendor.example?subject=What%3F!%20Problem%20with%20parameter%20values%20in%20Revit&body=" + encodedMessage;
            // Relies on shell execution to hand the mailto URI to the registered mail handler.
            Process.Start(email);
        }

        /// <summary>
        /// Each setter raises NotifyPropertyChanged only when the stored value actually changes.
        /// </summary>
        public sealed class FeedbackModel : uf
        {
            private string text;
            public string Text { get => text; set
                {
                    if(text == value)
                    {
                        return;
                    }

                    text = value;
                    NotifyPropertyChanged(nameof(Text));
                }
            }

            /// <summary>
            /// Starts as Visibility.Visible, the enum's zero value, until a value is set.
            /// </summary>
            private Visibility mailToVisibility;
            public Visibility MailToVisibility
            {
                get => mailToVisibility;
                set
                {
                    if (mailToVisibility == value)
                    {
                        return;
                    }

                    mailToVisibility = value;
                    NotifyPropertyChanged(nameof(MailToVisibility));
                }
            }
        }
    }
}

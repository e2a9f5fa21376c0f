/*
 * Shows an error text in a WPF window and lets the user copy it, with the build number, to the
 * clipboard or open a mail draft containing it. A FeedbackModel serves as the DataContext, and the
 * window's Text property is mirrored into it. The model raises change notifications whenever Text
 * or MailToVisibility actually changes, so bound elements update.
 */
using System.Windows;

namespace ChangeSummary
{
    public sealed partial class FeedbackWindow : Window
    {
        public FeedbackWindow()
        {
            // The model is installed before InitializeComponent, so it is already in place when
            // the markup loads and GetViewModel can cast it from then on.
            SetViewModel(new FeedbackModel());
            InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FeedbackWindow), new UIPropertyMetadata((string)string.Empty));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
                // Only writes through this CLR setter reach the model; a binding or SetValue on
                // TextProperty bypasses it.
                GetViewModel().Text = value;
            }
        }

        public void SetMailToVisible(bool condition)
        {
            var VEDataContext = GetViewModel();
            // False gives Hidden rather than Collapsed, so the element keeps its layout space.
            VEDataContext.MailToVisibility =
                condition ? Visibility.Visible : Visibility.Hidden;
        }
        public FeedbackModel GetViewModel()
        {
            // Throws InvalidCastException if DataContext has been replaced by another type, and
            // returns null if it was cleared.
            return (FeedbackModel)DataContext;
        }
        public void SetViewModel(FeedbackModel textData) => DataContext = textData;

        private void CopyExceptionClick(object sender, RoutedEventArgs e)
        {
            var text = $"Exception for Calbedex Plugins:\n{Text}\n\nversion {Logger.GetBuildNumber()}";
            Clipboard.SetText(text);
        }

        private void MailExceptionClick(object sender, RoutedEventArgs e)
        {
            var text = $"Exception for Calbedex Plugins:\n\n{Text}\n\n\n--------------\nPlease add your own comments in the line before this. Thank you!\n\nversion {Logger.GetBuildNumber()}";
            // UrlEncode turns spaces into '+', which a mail client would show literally in the
            // body, so they become %20; the subject is passed unencoded.
            var sub = System.Web.HttpUtility.UrlEncode(text).Replace("+", "%20");
            System.Diagnostics.Process.Start($"mailto:support@vendor.example?subject=Exception message report&body={sub}");
        }

        public sealed class FeedbackModel : NotifyBase
        {
            private string text;
            public string Text
            {
                get => text;
                set
                {
                    // Assigning an equal value raises no notification.
                    if (text != value)
                    {
                        text = value;
                        NotifyChange(nameof(Text));
                    }
                }
            }

            private Visibility mailToVisibility;
            public Visibility MailToVisibility
            {
                get => mailToVisibility;
                set
                {
                    if (mailToVisibility != value)
                    {
                        mailToVisibility = value;
                        NotifyChange(nameof(MailToVisibility));
                    }
                }
            }

            internal override void RefreshBindings(object state)
            {
            }
        }
    }
}

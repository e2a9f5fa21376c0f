using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Wizard
{
    /// <summary>
    /// The view model of the build progress window (BuildProgressWindow) and its copies: the logo, the list of the
    /// upload's stages, whether the upload succeeded, whether the building's preview is processed (the Open button),
    /// the text of the processing step and whether the window may be closed.
    /// </summary>
    public sealed class ProgressViewModel : ViewModelBase
    {
        private ImageSource calbedexLogo;

        private ObservableCollection<StatusItem> statuses;

        private bool success;

        private bool previewReady;

        private bool processing;

        private bool enableExit;

        private string processingText;

        public ImageSource CalbedexLogo
        {
            get => calbedexLogo;
            set => SetProperty(ref calbedexLogo, value);
        }

        public ObservableCollection<StatusItem> Statuses
        {
            get => statuses;
            set => SetProperty(ref statuses, value);
        }

        public bool Success
        {
            get => success;
            set => SetProperty(ref success, value);
        }

        public bool PreviewReady
        {
            get => previewReady;
            set => SetProperty(ref previewReady, value);
        }

        public bool Processing
        {
            get => processing;
            set => SetProperty(ref processing, value);
        }

        public bool EnableExit
        {
            get => enableExit;
            set => SetProperty(ref enableExit, value);
        }

        public string ProcessingText
        {
            get => processingText;
            set => SetProperty(ref processingText, value);
        }
    }
}

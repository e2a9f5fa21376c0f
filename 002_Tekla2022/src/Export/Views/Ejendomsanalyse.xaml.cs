/*
 * A wizard window that shows a step menu and Back, Next, Export and Cancel buttons, and keeps them
 * in step with a shared wizard object. The window stores its state in a nested view model set as
 * the DataContext; wizard events copy the button flags and title into it, and selection changes
 * repaint the menu labels. Setter methods fill the shared export job that the wizard returns.
 * Export marks that job enabled and hides the window, while Cancel or closing the window marks it
 * disabled. A completion event is kept with lock-free add and remove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using Tekla.Structures.Model;
using System.Windows.Interop;

namespace Wizard
{
    /// <summary>
    /// Interaction logic for Ejendomsanalyse.xaml
    /// </summary>
    public sealed partial class ModelState : Window
    {
        /// <summary>
        /// Static, so each new instance overwrites it and GetWindowHandle returns the handle of the
        /// most recently constructed window.
        /// </summary>
        private static IntPtr windowHandle;
        private EventHandler<EventArgs> completed;

        /// <summary>
        /// </summary>
        public ModelState()
        {
            // The view model is created before the wizard subscriptions below, since their
            // handlers write into it through GetViewModel.
            InitializeComponent();
            this.Title += Messages.Get(136233821) + BuildInfo.GetVersion();
            SetViewModel(new ViewModel());
            GetViewModel().CalbedexLogo = ImageLoader.Load(Messages.Get(136305143));
            // EnsureHandle creates the native window handle now, so it is available before the
            // window is ever shown.
            SetWindowHandle(new WindowInteropHelper(this).EnsureHandle());

            // In the designer the wizard subscriptions and the first sync are skipped, but the
            // menu is still painted.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                wizard.AddInitialized(OnWizardUpdated);
                wizard.AddSelectionChanged(OnSelectionChanged);
                // Called directly once so the button flags and title start out matching the wizard
                // before any event fires.
                OnWizardUpdated(null, null);
            }
            UpdateMenu();
        }

        public static IntPtr GetWindowHandle()
        {
            return windowHandle;
        }

        private static void SetWindowHandle(IntPtr handle)
        {
            windowHandle = handle;
        }

        public DrawingExportJob GetExportJob()
        {
            return wizard.GetSharedOptions();
        }

        public ViewModel GetViewModel()
        {
            return (ViewModel)DataContext;
        }

        public void SetViewModel(ViewModel viewModel)
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// Adds the handler without a lock: it combines onto the delegate it last read, and if
        /// another thread replaced the field in the meantime, CompareExchange returns that newer
        /// value and the loop retries on it.
        /// </summary>
        public void AddCompleted(EventHandler<EventArgs> handler)
        {
            var oldHandler = completed;
            EventHandler<EventArgs> assumed;
            do
            {
                assumed = oldHandler;
                var newHandler = (EventHandler<EventArgs>)Delegate.Combine(assumed, handler);
                oldHandler = Interlocked.CompareExchange(ref completed, newHandler, assumed);
            } while (oldHandler != assumed);
        }

        /// <summary>
        /// Same retry loop as AddCompleted, but with Delegate.Remove; removing a handler that was
        /// never added leaves the list unchanged.
        /// </summary>
        public void RemoveCompleted(EventHandler<EventArgs> handler)
        {
            var oldHandler = this.completed;
            EventHandler<EventArgs> comparand;
            do
            {
                comparand = oldHandler;
                var newHandler = (EventHandler<EventArgs>)Delegate.Remove(comparand, handler);
                oldHandler = Interlocked.CompareExchange(ref this.completed, newHandler, comparand);
            } while ((object)oldHandler != comparand);
        }

        public void CancelAgendaStep(object sender, EventArgs e)
        {
            wizard.AgendaStep?.Cancel();
        }

        /// <summary>
        /// Takes the title from the last occurrence of the looked-up text to the end and replaces
        /// that part with the step message only when it still equals one particular message; if it
        /// already equals the new message, or is any other text, the title stays as it is.
        /// </summary>
        public void OnStepMessage(object sender, ImportPage.StatusEventArgs e)
        {
            var i = Title.LastIndexOf(Messages.Get(136233821), StringComparison.Ordinal);
            var previousStepTitle = Title.Substring(i).Trim();
            if (previousStepTitle == e.Message || previousStepTitle != Messages.Get(136305039))
            {
                return;
            }
            Title = Title.Replace(previousStepTitle, e.Message);
        }

        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            wizard.ApplySelectedStep();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            GetViewModel().MenuSelectedIndex = wizard.SelectedIndex;
            UpdateMenu();
        }

        /// <summary>
        /// Disables the job before cancelling the running step; closing then runs OnClosing, which
        /// cancels and disables once more.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            GetExportJob().IsEnabled = false;
            CancelAgendaStep(null, null);
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            CancelAgendaStep(null, null);
            GetExportJob().IsEnabled = false;
            base.OnClosing(e);
        }

        /// <summary>
        /// Dispatcher.Invoke runs the sync on this window's dispatcher thread and blocks the caller
        /// until it has finished.
        /// </summary>
        private void OnWizardUpdated(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new MethodInvoker(SyncButtonStates));
        }

        internal void SetOutput(ProjectSelection selection)
        {
            GetExportJob().Output = selection;
        }

        internal void SetTagAndComment(string tag, string comment)
        {
            GetExportJob().Tag = tag;
            GetExportJob().Comment = comment;
        }

        /// <summary>
        /// The model must not be null, as its project info is read right away; the drawing list is
        /// reloaded from PathHelper each time.
        /// </summary>
        internal void SetModel(Model model)
        {
            GetExportJob().ActiveModel = model;
            GetExportJob().ProjectName = model.GetProjectInfo().GUID;
            GetExportJob().SetDrawings(PathHelper.GetDrawingFiles());
        }

        internal void SetExportAll(bool exportAll)
        {
            GetExportJob().ExportAll = exportAll;
        }

        /// <summary>
        /// Expects every menu item to be a Label and wizard.Steps to have at least as many entries
        /// as the menu. With MenuSelectedIndex 2, item 2 gets white text on dark blue, and every
        /// other item gets a transparent background with dark gray text if its step is disabled,
        /// else black.
        /// </summary>
        private void UpdateMenu()
        {
            for (var i = 0; i < menuList.Items.Count; i++)
            {
                ((System.Windows.Controls.Label)menuList.Items[i]).Foreground =
                    new SolidColorBrush(GetViewModel().MenuSelectedIndex == i
                        ? Colors.White
                        : wizard.Steps[i].IsDisabled() ? Colors.DarkGray : Colors.Black);
                ((System.Windows.Controls.Label)menuList.Items[i]).Background =
                    new SolidColorBrush(GetViewModel().MenuSelectedIndex == i
                        ? Color.FromRgb(0x08, 0x24, 0x6B)
                        : Colors.Transparent);
            }
        }

        /// <summary>
        /// Runs the current step before moving back, then copies the new selected index into the
        /// view model and repaints the menu.
        /// </summary>
        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            wizard.RunSelectedStep();
            wizard.GoToPreviousStep();
            GetViewModel().MenuSelectedIndex = wizard.SelectedIndex;
            UpdateMenu();
        }

        /// <summary>
        /// Hide does not raise Closing, so OnClosing does not run here and the job stays enabled
        /// after the window disappears.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            GetExportJob().IsEnabled = true;
            CancelAgendaStep(null, null);
            Hide();
        }

        /// <summary>
        /// Each assignment raises a change notification only when the value differs, so a repeated
        /// sync with no changes updates nothing.
        /// </summary>
        private void SyncButtonStates()
        {
            GetViewModel().NextEnabled = wizard.NextEnabled;
            GetViewModel().PrevEnabled = wizard.PrevEnabled;
            GetViewModel().ExportEnabled = wizard.ExportEnabled;
            GetViewModel().CancelEnabled = wizard.CancelEnabled;
            GetViewModel().Title = wizard.Title;
        }

        /// <summary>
        /// Holds the bindable state of the window; every setter returns early when the value is
        /// unchanged, and otherwise stores it and raises PropertyChanged with the name looked up
        /// for that property.
        /// </summary>
        public sealed class ViewModel : NotifyingBase
        {
            private ImageSource logo;
            private bool prevEnabled;
            private bool nextEnabled;
            private bool cancelEnabled;
            private bool exportEnabled;
            private int menuSelectedIndex;
            private string title;
            public ImageSource CalbedexLogo
            {
                get
                {
                    return logo;
                }
                set
                {
                    // The logo is compared with ==, so assigning the same image instance again
                    // raises no notification.
                    if (logo == value) return;
                    logo = value;
                    RaisePropertyChanged(Messages.Get(136304649));
                }
            }

            public bool PrevEnabled
            {
                get
                {
                    return prevEnabled;
                }
                set
                {
                    if (prevEnabled == value) return;
                    prevEnabled = value;
                    RaisePropertyChanged(Messages.Get(136304665));
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return nextEnabled;
                }
                set
                {
                    if (nextEnabled == value) return;
                    nextEnabled = value;
                    RaisePropertyChanged(Messages.Get(136301617));
                }
            }

            public bool CancelEnabled
            {
                get
                {
                    return cancelEnabled;
                }
                set
                {
                    if (cancelEnabled == value) return;
                    cancelEnabled = value;
                    RaisePropertyChanged(Messages.Get(136304695));
                }
            }

            public bool ExportEnabled
            {
                get
                {
                    return exportEnabled;
                }
                set
                {
                    if (exportEnabled == value) return;
                    exportEnabled = value;
                    RaisePropertyChanged(Messages.Get(136305091));
                }
            }

            public int MenuSelectedIndex
            {
                get
                {
                    return menuSelectedIndex;
                }
                set
                {
                    if (menuSelectedIndex == value) return;
                    menuSelectedIndex = value;
                    RaisePropertyChanged(Messages.Get(136305119));
                }
            }

            public string Title
            {
                get
                {
                    return title;
                }
                set
                {
                    if (title == value) return;
                    title = value;
                    RaisePropertyChanged(Messages.Get(136303099));
                }
            }

            /// <summary>
            /// Errors reported through this override are ignored.
            /// </summary>
            internal override void OnError(object value)
            {
            }
        }
    }

}

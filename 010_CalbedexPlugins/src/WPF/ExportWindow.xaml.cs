/*
 * Hosts an export wizard and keeps its window in step with the wizard control's state. The
 * constructor builds a view model as the DataContext, subscribes to the wizard's state and
 * selection events outside design mode, and syncs once at start. Wizard state changes are
 * marshalled through the Dispatcher into the view model, while page changes recolour the side
 * menu. Callers fill the wizard's shared ExportContext through the Set methods, and the buttons
 * and window closing drive the wizard and its active task through that same context.
 */
namespace Norsarel
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;

    /// <summary>
    /// Wizard window that guides the user through the model export.
    /// </summary>
    public partial class ExportWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportWindow"/> class.
        /// </summary>
        public ExportWindow()
        {
            InitializeComponent();
            // The separator string appended here is the one OnStatusMessage later searches for
            // with LastIndexOf, so the status part of the title is whatever follows its last
            // occurrence.
            Title = Title + Strings.Get(2006379627) + AppVersion.Get();
            State = new ViewModel();
            State.CalbedexLogo = ImageResources.Load(Strings.Get(2006447809));
            // EnsureHandle creates the native handle before the window is shown; because the
            // property is static, each new window overwrites the handle left by the previous one.
            WindowHandle = new WindowInteropHelper(this).EnsureHandle();
            // In the designer the wizard events are not wired, but RefreshMenu below still runs.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Wizard.StateChanged += OnWizardStateChanged;
                Wizard.SelectionChanged += (sender, e) =>
                {
                    State.MenuSelectedIndex = Wizard.SelectedIndex;
                    RefreshMenu();
                };
                // Initial sync, so the buttons and title reflect the wizard before any state
                // change is raised.
                OnWizardStateChanged(null, null);
            }

            RefreshMenu();
        }

        /// <summary>
        /// Raised when the export has finished.
        /// </summary>
        public event EventHandler<EventArgs> Finished;

        /// <summary>
        /// Gets the native handle of the window.
        /// </summary>
        public static IntPtr WindowHandle { get; private set; }

        /// <summary>
        /// Gets the export context of the wizard.
        /// </summary>
        public ExportContext Context => Wizard.Context;

        /// <summary>
        /// Gets or sets the view model of the window.
        /// </summary>
        public ViewModel State
        {
            get => (ViewModel)DataContext;
            set => DataContext = value;
        }

        /// <summary>
        /// Stops the task that is currently running.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        public void StopActiveTask(object sender, EventArgs e)
        {
            Wizard.ActiveTask?.Stop();
        }

        /// <summary>
        /// Replaces the status shown in the title with the reported message.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The status message.</param>
        public void OnStatusMessage(object sender, ExportStatus.MessageEventArgs e)
        {
            // The status is taken from the last occurrence of the separator to the end of the
            // title, including the separator itself, then trimmed.
            int index = Title.LastIndexOf(Strings.Get(2006379627), StringComparison.Ordinal);
            string status = Title.Substring(index).Trim();
            // The title is changed only when the current status equals one specific string and
            // differs from the new message; any other status is left untouched.
            if (status == e.Message || status != Strings.Get(2006447801))
            {
                return;
            }

            Title = Title.Replace(status, e.Message);
        }

        /// <inheritdoc/>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Stopping first, then clearing the background flag, means a closing window never
            // leaves the export marked to keep running in the background.
            StopActiveTask(null, null);
            Context.RunInBackground = false;
            base.OnClosing(e);
        }

        internal void SetConnection(CalbedexConnection connection)
        {
            Context.Connection = connection;
        }

        internal void SetProjectInfo(string projectId, string projectName)
        {
            Context.ProjectId = projectId;
            Context.ProjectName = projectName;
        }

        /// <summary>
        /// The model and its project GUID are stored before Initialize runs with the loaded
        /// settings, so initialization can read them from the context.
        /// </summary>
        internal void SetModel(Tekla.Structures.Model.Model model)
        {
            Context.Model = model;
            Context.ProjectGuid = model.GetProjectInfo().GUID;
            Context.Initialize(ModelSettings.Load());
        }

        internal void SetIncremental(bool incremental)
        {
            Context.Incremental = incremental;
        }

        private void Export_Click(object sender, RoutedEventArgs e)
        {
            Wizard.Export();
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            // The current page's input is applied before moving, so a page's changes are committed
            // before the wizard leaves it.
            Wizard.ApplyPage();
            Wizard.MoveNext();
            State.MenuSelectedIndex = Wizard.SelectedIndex;
            RefreshMenu();
        }

        private void Hide_Click(object sender, RoutedEventArgs e)
        {
            // The background flag is set before the task is stopped, so it is already in place
            // when Stop runs; the window is only hidden, not closed, so OnClosing does not clear
            // the flag.
            Context.RunInBackground = true;
            StopActiveTask(null, null);
            Hide();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the flag before stopping distinguishes cancelling from hiding.
            Context.RunInBackground = false;
            StopActiveTask(null, null);
            Close();
        }

        private void OnWizardStateChanged(object sender, EventArgs e)
        {
            // Invoke runs SyncState synchronously on the window's thread, blocking the caller
            // until the view model is updated.
            Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(SyncState), Array.Empty<object>());
        }

        /// <summary>
        /// Menu item i is paired with wizard page i, so every menu item must be a Label and the
        /// menu must not have more items than the wizard has pages. The selected item is white on
        /// dark blue, skipped pages are dark gray, and the rest are black on a transparent
        /// background.
        /// </summary>
        private void RefreshMenu()
        {
            for (int i = 0; i < Menu.Items.Count; i++)
            {
                ((Label)Menu.Items[i]).Foreground = new SolidColorBrush(State.MenuSelectedIndex == i ? Colors.White : Wizard.Pages[i].IsSkipped() ? Colors.DarkGray : Colors.Black);
                ((Label)Menu.Items[i]).Background = new SolidColorBrush(State.MenuSelectedIndex == i ? Color.FromRgb(8, 36, 107) : Colors.Transparent);
            }
        }

        /// <summary>
        /// Copies the wizard's button states and title into the view model; the setters raise
        /// change notifications only for values that differ.
        /// </summary>
        private void SyncState()
        {
            State.NextEnabled = Wizard.NextEnabled;
            State.PrevEnabled = Wizard.PrevEnabled;
            State.ExportEnabled = Wizard.ExportEnabled;
            State.CancelEnabled = Wizard.CancelEnabled;
            State.Title = Wizard.Title;
        }

        /// <summary>
        /// View model of the export window.
        /// </summary>
        public sealed class ViewModel : ObservableObject
        {
            private ImageSource calbedexLogo;
            private bool prevEnabled;
            private bool nextEnabled;
            private bool cancelEnabled;
            private bool exportEnabled;
            private int menuSelectedIndex;
            private string title;

            /// <summary>
            /// Each setter below returns early when the value is unchanged, so bindings are
            /// notified only on real changes; for the logo that is a reference comparison, for
            /// Title an ordinal string comparison.
            /// </summary>
            public ImageSource CalbedexLogo
            {
                get => calbedexLogo;
                set
                {
                    if (calbedexLogo == value)
                    {
                        return;
                    }

                    calbedexLogo = value;
                    OnPropertyChanged(Strings.Get(2006447935));
                }
            }

            public bool PrevEnabled
            {
                get => prevEnabled;
                set
                {
                    if (prevEnabled == value)
                    {
                        return;
                    }

                    prevEnabled = value;
                    OnPropertyChanged(Strings.Get(2006447919));
                }
            }

            public bool NextEnabled
            {
                get => nextEnabled;
                set
                {
                    if (nextEnabled == value)
                    {
                        return;
                    }

                    nextEnabled = value;
                    OnPropertyChanged(Strings.Get(2006442759));
                }
            }

            public bool CancelEnabled
            {
                get => cancelEnabled;
                set
                {
                    if (cancelEnabled == value)
                    {
                        return;
                    }

                    cancelEnabled = value;
                    OnPropertyChanged(Strings.Get(2006447873));
                }
            }

            public bool ExportEnabled
            {
                get => exportEnabled;
                set
                {
                    if (exportEnabled == value)
                    {
                        return;
                    }

                    exportEnabled = value;
                    OnPropertyChanged(Strings.Get(2006447861));
                }
            }

            public int MenuSelectedIndex
            {
                get => menuSelectedIndex;
                set
                {
                    if (menuSelectedIndex == value)
                    {
                        return;
                    }

                    menuSelectedIndex = value;
                    OnPropertyChanged(Strings.Get(2006447849));
                }
            }

            public string Title
            {
                get => title;
                set
                {
                    if (title == value)
                    {
                        return;
                    }

                    title = value;
                    OnPropertyChanged(Strings.Get(2006449869));
                }
            }

            /// <summary>
            /// Left empty, so applying a value to this view model has no effect.
            /// </summary>
            internal override void Apply(object value)
            {
            }
        }
    }
}

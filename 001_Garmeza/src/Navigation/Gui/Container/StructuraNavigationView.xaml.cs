/*
 * Code-behind for the wizard's WPF control: outside the designer it installs a WizardViewModel as
 * the DataContext, lists the step pages in the same order as the view model's indexes, and hands
 * every page one shared BuildingInfo. The view model holds the current index, while Title,
 * NextEnabled and ExportEnabled read the page at that index. Changed events from the view model
 * are relayed as this control's StateChanged, and callers move between pages through the leave,
 * commit and go-back methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace BuildPreview
{
    /// <summary>
    /// Interaction logic for WizardControl.
    /// </summary>
    public sealed partial class WizardControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Array positions must match the index cases in WizardViewModel.UpdateVisibility, because
        /// one index drives both page lookup and step visibility.
        /// </summary>
        internal IWizardPage[] Pages;

        /// <summary>
        /// One instance is given to every page and returned by GetOptions, so each page reads and
        /// writes the same options object.
        /// </summary>
        private readonly BuildingInfo options = new BuildingInfo();

        #endregion

        #region Constructors

        public WizardControl()
        {
            this.InitializeComponent();

            // Runtime setup is skipped in the designer, leaving Pages null and the DataContext
            // unset there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.SetViewModel(new WizardViewModel());

                this.Pages = new IWizardPage[]
                {
                    this.BuildingStep,
                    this.AgendaStep,
                    this.GeometryStep,
                    this.DrawingStep,
                    this.LevelMappingStep,
                    this.DocumentPropertiesStep,
                    this.ConfirmStartStep
                };

                this.StateChanged?.Invoke(null, null);

                // Subscribing after SetViewModel means the view model's constructor-time Changed
                // event reached no listener.
                this.GetViewModel().AddChanged(this.OnViewModelChanged);

                foreach (IWizardPage page in this.Pages)
                {
                    page.Options = this.options;
                }
            }
        }

        #endregion

        #region Events

        private event EventHandler PageChanged;

        private event EventHandler StateChanged;

        public void AddPageChanged(EventHandler handler)
        {
            this.PageChanged += handler;
        }

        public void RemovePageChanged(EventHandler handler)
        {
            this.PageChanged -= handler;
        }

        public void AddStateChanged(EventHandler handler)
        {
            this.StateChanged += handler;
        }

        public void RemoveStateChanged(EventHandler handler)
        {
            this.StateChanged -= handler;
        }

        #endregion

        #region Properties

        public int SelectedIndex
        {
            get { return this.GetViewModel().SelectedIndex; }
            set { this.GetViewModel().SelectedIndex = value; }
        }

        public bool PrevEnabled
        {
            // False on the first page, since there is no earlier step to return to.
            get { return this.SelectedIndex > 0; }
        }

        public bool NextEnabled
        {
            get
            {
                // A negative index has no page, so Next is disabled instead of indexing the array.
                if (this.SelectedIndex < 0)
                {
                    return false;
                }

                return this.Pages[this.SelectedIndex].NextEnabled;
            }
        }

        public string Title
        {
            get
            {
                if (this.SelectedIndex < 0)
                {
                    // Fallback title used while no page is selected.
                    return ResourceStrings.Get(1587989682);
                }

                return this.Pages[this.SelectedIndex].Title;
            }
        }

        public bool ExportEnabled
        {
            // True only while the current page is a ConfirmStartPage, which in the array is the
            // last step at index 6.
            get { return this.Pages[this.SelectedIndex] is ConfirmStartPage; }
        }

        public bool CancelEnabled
        {
            get { return true; }
        }

        #endregion

        #region Methods

        public WizardViewModel GetViewModel()
        {
            // The direct cast throws if the DataContext holds another type, and yields null if it
            // is unset.
            return (WizardViewModel)this.DataContext;
        }

        public void SetViewModel(WizardViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        public BuildingInfo GetOptions()
        {
            return this.options;
        }

        public void LeaveCurrentPage()
        {
            if (this.SelectedIndex >= 0)
            {
                this.Pages[this.SelectedIndex].Leave();
            }
        }

        public void GoPrevious()
        {
            // Steps back one place but never below 0. From index 3 the search starts at 2; if page
            // 2 skips, it moves to 1, and so on.
            int index = Math.Max(0, this.SelectedIndex - 1);

            // The loop stops at index 0 without asking page 0 whether to skip, so the first page
            // can always be reached.
            while (index > 0 && this.Pages[index].ShouldSkip())
            {
                index--;
            }

            this.SelectedIndex = index;
            // Runs after the index is set, so it calls ReturnToPage on the page actually landed
            // on.
            this.Pages[this.SelectedIndex].ReturnToPage();
        }

        public void CommitCurrentPage()
        {
            if (this.SelectedIndex >= 0)
            {
                this.Pages[this.SelectedIndex].Commit();
            }
        }

        private void OnViewModelChanged(object sender, EventArgs e)
        {
            // Relays the view model's Changed to StateChanged subscribers, passing null for both
            // arguments.
            this.OnStateChanged(null, null);
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            this.StateChanged?.Invoke(null, null);
        }

        #endregion
    }
}

/*
 * Wizard page that lets the user pick what to import from a DWG conversion and which model base
 * point to use, backed by a nested DwgImportModel set as its typed DataContext. The constructor
 * creates the model and forwards changes of its two checkbox properties through PropertyChanged.
 * LoadData fills the model on a thread-pool thread. UpdateValues and Proceed copy the user's
 * choices into the shared Options, and Proceed raises MyEvent only after any base point change has
 * been confirmed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Tekla.Structures.Model;

namespace Tekla2020.ui
{
    /// <summary>
    /// Interaction logic for DwgImportPage.xaml
    /// </summary>
    public sealed partial class DwgImportPage : UserControl, IWizardPage, IImportOptionsHolder
    {
        public string Title { get { return MyResources.Page_DwgImport_Title; } }
        /// <summary>
        /// True when either the basics or the drawings checkbox is effectively checked.
        /// </summary>
        public bool NextEnabled { get { return DataContext.NextEnabled; } }

        public bool CanSkip { get { return false; } }

        public event MyEventPasser MyEvent;

        public event EventHandler PropertyChanged;

        public DwgImportPage()
        {
            DataContext = new DwgImportModel();
            // Subscribed before InitializeComponent, so changes raised while the XAML bindings
            // initialise are also forwarded.
            DataContext.PropertyChanged += Conditions_PropertyChanged;
            InitializeComponent();
        }
        /// <summary>
        /// Hides the inherited DataContext with a typed view; the getter's cast throws if a
        /// non-null object of another type is assigned through the base property.
        /// </summary>
        public new DwgImportModel DataContext
        {
            get { return (DwgImportModel)base.DataContext; }
            set 
              { base.DataContext = value; }
        }

        public Options Options
        {
            get { return DataContext.Options; }
            set { DataContext.Options = value; }
        }

        void Conditions_PropertyChanged(object aa, PropertyChangedEventArgs e)
        {
            // Only these two properties affect NextEnabled, so every other model change is not
            // passed on.
            if (e.PropertyName == nameof(DwgImportModel.BasicsChecked) || e.PropertyName == nameof(DwgImportModel.DrawingsChecked))
            {
                if (PropertyChanged != null) PropertyChanged(aa, e);
            }
        }

        public void Reset()
        {
        }

        public void UpdateValues()
        {
            // Null-conditional access plus ElementAtOrDefault make BaseString null when the list
            // is missing or the index is out of range.
            string baseString = DataContext.BasePointObjects?.ElementAtOrDefault(DataContext.SelectedBasePointIndex)?.Guid;
            Options.BaseString = baseString;
            Options.ChangedBase = true;
        }

        public void Proceed()
        {
            // Without a subscriber nothing is written back to Options.
            if (MyEvent == null) return;
            Options.ImportBasics = DataContext.BasicsChecked;
            Options.ImportDrawings = DataContext.DrawingsChecked;
            Options.ChangedBase = true;
            // When drawings are not imported, any previously chosen drawings are discarded.
            if (!Options.ImportDrawings)
            {
                Options.ChosenList.Clear();
            }

            // A negative index is mapped to null explicitly, and ElementAtOrDefault covers an
            // index past the end.
            var bp = DataContext.SelectedBasePointIndex >= 0 ? DataContext.BasePointObjects?.ElementAtOrDefault(DataContext.SelectedBasePointIndex) : null;
            DataContext.Options.SavedBasePoint = bp?.BasePoint;
            // Asks only when a base point is selected, a saved guid exists, and the two differ.
            if (bp != null && !string.IsNullOrEmpty(Options.BaseString) && bp.Guid != Options.BaseString)
            {
                // IF the basepoint has been changed since the basepoint guid was saved to the configuration
                var oldBasePoint = Utils.GetModelObjects().OfType<BasePoint>().
                                    FirstOrDefault(b => b.Guid.ToString() == Options.BaseString);

                var res = MessageBox.Show("The base point for import ahas changed to"
                                         + (oldBasePoint != null ? "......." + oldBasePoint.Name + "?" : " the Model Origin."),
                                                                                "Confirm change in base point",
                                                                                 MessageBoxButton.YesNo);
                // Declining leaves the Options fields already written above in place but does not
                // raise MyEvent.
                if (res == MessageBoxResult.No)
                {
                    return;
                }
            }
            MyEvent();
        }

        public void LoadData()
        {
            // The Dispatcher is passed as the work item's state, and the model's LoadData runs on
            // a worker thread.
            ThreadPool.QueueUserWorkItem(DataContext.LoadData, Dispatcher);
        }
    }
}

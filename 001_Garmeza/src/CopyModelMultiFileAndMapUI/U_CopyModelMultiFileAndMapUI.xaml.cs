/*
 * Hosts a sequence of seven paged controls and keeps the current page index in the data context.
 * Per-page logic is delegated to the PairedTabControl at that index. The constructor builds the
 * page array in order, gives every page the same options object, and subscribes to the data's
 * NextReadyChanged so that changes reach ItemChanged listeners. Callers read PrevEnabled,
 * NextEnabled, Title and ExportEnabled to drive buttons, and call PrevPressed, NextPressed or
 * CurrentControl_CancelPressed to move or cancel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SelectGeometryUI;

namespace CopyModelMultiFileAndMapUI
{
    public partial class U_CopyModelMultiFileAndMapUI : UserControl
    {
        public event EventHandler ItemChanged;
        public event EventHandler CancelPressed;

        /// <summary>
        /// The order of this array is the page order, and SelectedIndex indexes into it directly.
        /// </summary>
        internal PairedTabControl[] PairedTabControls;
        private CopyModelMultiFileAndMapUIDataOptions PageOptions = new CopyModelMultiFileAndMapUIDataOptions();

        public U_CopyModelMultiFileAndMapUI()
        {
            InitializeComponent();

            // In the designer no data object or page wiring is created, so this array stays null
            // there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                DataContext = new CopyModelMultiFileAndMapUIData();

                PairedTabControls = new PairedTabControl[]
                {
                    BuildingSelection,
                    Agenda,
                    GeometrySelection,
                    DrawingSelection,
                    LevelMapping,
                    DocumentProperties,
                    ConfirmStart
                };

                ItemChanged?.Invoke(null, null);

                Data.NextReadyChanged += Data_NextReadyChanged;

                // Every page shares this one options instance, which GetSourceOptions hands back
                // to callers.
                foreach (var pair in PairedTabControls)
                {
                    pair.Options = PageOptions;
                }
            }
        }

        public void RegisterCancelPressedListener(EventHandler eventHandler) { CancelPressed += eventHandler; }
        public void RemoveCancelPressedListener(EventHandler eventHandler) { CancelPressed -= eventHandler; }
        public void RegisterItemChangedListener(EventHandler eventHandler) { ItemChanged += eventHandler; }
        public void RemoveItemChangedListener(EventHandler eventHandler) { ItemChanged -= eventHandler; }
        public int SelectedIndex { get { return Data.SelectedIndex; } set { Data.SelectedIndex = value; } }
        public CopyModelMultiFileAndMapUIData Data => (CopyModelMultiFileAndMapUIData)DataContext;

        public void AttachDataContext(CopyModelMultiFileAndMapUIData dataContext) { DataContext = dataContext; }
        public CopyModelMultiFileAndMapUIDataOptions GetSourceOptions() => PageOptions;
        public bool PrevEnabled => SelectedIndex > 0;

        public bool NextEnabled
        {
            get
            {
                // An index of -1 means no page is selected, so Next is reported as disabled
                // instead of indexing the array.
                if (SelectedIndex < 0) return false;
                return PairedTabControls[SelectedIndex].NextEnabled;
            }
        }

        public string Title
        {
            get
            {
                if (SelectedIndex < 0) return "";
                return PairedTabControls[SelectedIndex].Title;
            }
        }

        public bool ExportEnabled => PairedTabControls[SelectedIndex] is U_ConfirmStart;
        public bool CancelEnabled => true;

        public void CurrentControl_CancelPressed()
        {
            if (SelectedIndex >= 0) PairedTabControls[SelectedIndex].TheViewModel_CancelPressed();
        }

        public void PrevPressed()
        {
            // Steps back from the previous page while that page's TheViewModel_Prev returns true,
            // but never below page 0. For example, from page 3, if page 2 returns true and page 1
            // returns false, page 1 is shown and then told it is active.
            int index = Math.Max(0, SelectedIndex - 1);
            for (; index > 0 && PairedTabControls[index].TheViewModel_Prev(); index--) { }
            SelectedIndex = index;
            PairedTabControls[SelectedIndex].TheViewModel_IsActive();
        }

        public void NextPressed()
        {
            // Advancing is left to the current page, and this method does not change SelectedIndex
            // itself.
            if (SelectedIndex >= 0) PairedTabControls[SelectedIndex].TheViewModel_Next();
        }

        /// <summary>
        /// Forward a change of the page data to the ItemChanged listeners
        /// </summary>
        private void Data_NextReadyChanged(object input, object args)
        {
            NotifyItemChanged(null, null);
        }

        private void NextCurrentControl()
        {
            int index = SelectedIndex + 1;
            for (; PairedTabControls[index].TheViewModel_Prev(); index++) { continue; }
            SelectedIndex = index;

            ItemChanged?.Invoke(null, null);
            if (SelectedIndex >= 0) PairedTabControls[SelectedIndex].TheViewModel_Activated();
        }

        //Raise the ItemChanged event
        private void NotifyItemChanged(object sender, EventArgs e)
        {
            ItemChanged?.Invoke(null, null);
        }
    }
}

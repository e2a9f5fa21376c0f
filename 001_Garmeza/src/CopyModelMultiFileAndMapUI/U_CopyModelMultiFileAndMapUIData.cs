/*
 * Keeps the panel visibility state for a seven-step wizard. The integer SelectedIndex chooses
 * which one of seven visibility flags is true. Changing it, or constructing the object, clears
 * every flag, sets the one that matches, and then raises NextReadyChanged. Every bool property
 * calls OnPropertyChanged only when its value actually changes.
 */
using System;

namespace CopyModelMultiFileAndMapUI
{
    public partial class U_CopyModelMultiFileAndMapUI
    {
        public sealed class CopyModelMultiFileAndMapUIData : ViewModelBase
        {
            private bool _NextReady;
            private bool _BuildingSelectionVisible;
            private bool _AgendaVisible;
            private bool _GeometrySelectionVisible;
            private bool _DrawingSelectionVisible;
            private bool _ConfirmStartVisible;
            private bool _LevelMappingVisible;
            private bool _DocumentPropertiesVisible;
            private int _SelectedIndex;
            /// <summary>
            /// Raised at the end of HideAll with null event args, not when NextReady changes, so
            /// handlers must not use the args.
            /// </summary>
            public event EventHandler NextReadyChanged;

            public CopyModelMultiFileAndMapUIData()
            {
                // _SelectedIndex starts at 0, so a new instance shows BuildingSelectionVisible and
                // raises NextReadyChanged before any subscriber can attach.
                HideAll();
            }
            public bool NextReady
            {
                get { return _NextReady; }
                // Nothing in this class sets NextReady. The equality guard stops repeated
                // assignments from raising change notifications.
                set { if (_NextReady == value) return; _NextReady = value; OnPropertyChanged(nameof(NextReady)); }
            }
            public bool BuildingSelectionVisible
            {
                get { return _BuildingSelectionVisible; }
                set { if (_BuildingSelectionVisible == value) return; _BuildingSelectionVisible = value; OnPropertyChanged(nameof(BuildingSelectionVisible)); }
            }
            public bool AgendaVisible
            {
                get { return _AgendaVisible; }
                set { if (_AgendaVisible == value) return; _AgendaVisible = value; OnPropertyChanged(nameof(AgendaVisible)); }
            }
            public bool GeometrySelectionVisible
            {
                get { return _GeometrySelectionVisible; }
                set { if (_GeometrySelectionVisible == value) return; _GeometrySelectionVisible = value; OnPropertyChanged(nameof(GeometrySelectionVisible)); }
            }
            public bool DrawingSelectionVisible
            {
                get { return _DrawingSelectionVisible; }
                set { if (_DrawingSelectionVisible == value) return; _DrawingSelectionVisible = value; OnPropertyChanged(nameof(DrawingSelectionVisible)); }
            }
            public bool LevelMappingVisible
            {
                get { return _LevelMappingVisible; }
                set { if (_LevelMappingVisible == value) return; _LevelMappingVisible = value; OnPropertyChanged(nameof(LevelMappingVisible)); }
            }
            public bool DocumentPropertiesVisible
            {
                get { return _DocumentPropertiesVisible; }
                set { if (_DocumentPropertiesVisible == value) return; _DocumentPropertiesVisible = value; OnPropertyChanged(nameof(DocumentPropertiesVisible)); }
            }
            public bool ConfirmStartVisible
            {
                get { return _ConfirmStartVisible; }
                set { if (_ConfirmStartVisible == value) return; _ConfirmStartVisible = value; OnPropertyChanged(nameof(ConfirmStartVisible)); }
            }
            public int SelectedIndex
            {
                get { return _SelectedIndex; }
                set
                {
                    // Assigning the same index returns early, so the panels are not reset and
                    // NextReadyChanged is not raised.
                    if (_SelectedIndex == value) return;
                    _SelectedIndex = value;
                    // The SelectedIndex notification fires before HideAll runs, so a listener
                    // reacting to it still sees the previous step's visibility flags.
                    OnPropertyChanged(nameof(SelectedIndex));
                    HideAll();
                }
            }
            /// <summary>
            /// Despite its name, this also shows the panel for the current step.
            /// </summary>
            private void HideAll()
            {
                // Clearing first leaves at most one flag true. Because of the setter guards, only
                // a flag that was true raises a notification here.
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;

                // The case order is not the field order: index 4 shows LevelMappingVisible and
                // index 6 shows ConfirmStartVisible. Any other index, such as -1 or 7, leaves
                // every panel hidden.
                switch (SelectedIndex)
                {
                    case 0: BuildingSelectionVisible = true; break;
                    case 1: AgendaVisible = true; break;
                    case 2: GeometrySelectionVisible = true; break;
                    case 3: DrawingSelectionVisible = true; break;
                    case 4: LevelMappingVisible = true; break;
                    case 5: DocumentPropertiesVisible = true; break;
                    case 6: ConfirmStartVisible = true; break;
                    default:
                        break;
                }
                // This is raised on every reset, even when the visible panel is unchanged.
                NextReadyChanged?.Invoke(this, null);
            }
            /// <summary>
            /// Activation does nothing, so the current step and flags stay as they were.
            /// </summary>
            internal override void TheViewModel_Activated(object parameter)
            {
            }
        }
    }
}

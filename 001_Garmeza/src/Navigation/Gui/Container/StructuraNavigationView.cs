/*
 * Keeps the wizard's current step as one zero-based index and exposes one boolean visibility flag
 * per step for the view to bind to. Every setter returns early on an unchanged value, so
 * property-change notifications fire only on real changes. Setting SelectedIndex stores and
 * announces the new index, then UpdateVisibility clears all flags, raises the flag that matches
 * the index and fires the Changed event. The hosting control subscribes to Changed through
 * AddChanged and relays it as its own state change.
 */
using System;

namespace BuildPreview
{
    public sealed partial class WizardControl
    {
        /// <summary>
        /// View model that tracks which step of the wizard is visible.
        /// </summary>
        public sealed class WizardViewModel : SelectionModelBase
        {
            #region Fields

            /// <summary>
            /// Backing field for NextReady; nothing in this class reads it, so it only holds what
            /// callers assign and announces the change.
            /// </summary>
            private bool nextReady;

            /// <summary>
            /// Each of the following flags backs the visibility property of one wizard step;
            /// UpdateVisibility keeps at most one of them true.
            /// </summary>
            private bool buildingSelectionVisible;

            private bool agendaVisible;

            private bool geometrySelectionVisible;

            private bool drawingSelectionVisible;

            private bool levelMappingVisible;

            private bool documentPropertiesVisible;

            private bool confirmStartVisible;

            /// <summary>
            /// Starts at 0, so a new view model is on the first step; indexes 0 to 6 each map to a
            /// step, and any other value leaves every flag false.
            /// </summary>
            private int selectedIndex;

            #endregion

            #region Constructors

            public WizardViewModel()
            {
                // This call is needed because the SelectedIndex setter ignores an assignment of
                // the already-stored 0, so nothing else would turn on the first step's flag.
                this.UpdateVisibility();
            }

            #endregion

            #region Events

            /// <summary>
            /// Raised with a null argument at the end of each UpdateVisibility run; callers reach
            /// it only through AddChanged and RemoveChanged.
            /// </summary>
            private event EventHandler Changed;

            public void AddChanged(EventHandler handler)
            {
                this.Changed += handler;
            }

            public void RemoveChanged(EventHandler handler)
            {
                this.Changed -= handler;
            }

            #endregion

            #region Properties

            public bool NextReady
            {
                get { return this.nextReady; }
                set
                {
                    // Skipping equal values means clearing an already-false flag in
                    // UpdateVisibility raises no notification.
                    if (this.nextReady == value)
                    {
                        return;
                    }

                    this.nextReady = value;
                    // The property name for the notification comes from the resource lookup rather
                    // than a literal.
                    this.RaisePropertyChanged(ResourceStrings.Get(1587997153));
                }
            }

            public bool BuildingSelectionVisible
            {
                get { return this.buildingSelectionVisible; }
                set
                {
                    if (this.buildingSelectionVisible == value)
                    {
                        return;
                    }

                    this.buildingSelectionVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587997169));
                }
            }

            public bool AgendaVisible
            {
                get { return this.agendaVisible; }
                set
                {
                    if (this.agendaVisible == value)
                    {
                        return;
                    }

                    this.agendaVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587997138));
                }
            }

            public bool GeometrySelectionVisible
            {
                get { return this.geometrySelectionVisible; }
                set
                {
                    if (this.geometrySelectionVisible == value)
                    {
                        return;
                    }

                    this.geometrySelectionVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587997094));
                }
            }

            public bool DrawingSelectionVisible
            {
                get { return this.drawingSelectionVisible; }
                set
                {
                    if (this.drawingSelectionVisible == value)
                    {
                        return;
                    }

                    this.drawingSelectionVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587997063));
                }
            }

            public bool LevelMappingVisible
            {
                get { return this.levelMappingVisible; }
                set
                {
                    if (this.levelMappingVisible == value)
                    {
                        return;
                    }

                    this.levelMappingVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587996769));
                }
            }

            public bool DocumentPropertiesVisible
            {
                get { return this.documentPropertiesVisible; }
                set
                {
                    if (this.documentPropertiesVisible == value)
                    {
                        return;
                    }

                    this.documentPropertiesVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587996751));
                }
            }

            public bool ConfirmStartVisible
            {
                get { return this.confirmStartVisible; }
                set
                {
                    if (this.confirmStartVisible == value)
                    {
                        return;
                    }

                    this.confirmStartVisible = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587996719));
                }
            }

            public int SelectedIndex
            {
                get { return this.selectedIndex; }
                set
                {
                    if (this.selectedIndex == value)
                    {
                        return;
                    }

                    // The field is stored before UpdateVisibility runs because that method reads
                    // SelectedIndex to choose which flag to set.
                    this.selectedIndex = value;
                    this.RaisePropertyChanged(ResourceStrings.Get(1587998633));
                    this.UpdateVisibility();
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Clearing every flag first keeps exactly one flag true for a valid index. For
            /// example, moving from 1 to 3 sends one notification as AgendaVisible drops to false
            /// and one as DrawingSelectionVisible rises to true; the other flags are already false
            /// and stay silent.
            /// </summary>
            private void UpdateVisibility()
            {
                this.BuildingSelectionVisible = false;
                this.AgendaVisible = false;
                this.GeometrySelectionVisible = false;
                this.DrawingSelectionVisible = false;
                this.ConfirmStartVisible = false;
                this.LevelMappingVisible = false;
                this.DocumentPropertiesVisible = false;

                // An index outside 0 to 6 matches no case, so all flags stay false, yet Changed is
                // still raised below.
                switch (this.SelectedIndex)
                {
                    case 0:
                        this.BuildingSelectionVisible = true;
                        break;
                    case 1:
                        this.AgendaVisible = true;
                        break;
                    case 2:
                        this.GeometrySelectionVisible = true;
                        break;
                    case 3:
                        this.DrawingSelectionVisible = true;
                        break;
                    case 4:
                        this.LevelMappingVisible = true;
                        break;
                    case 5:
                        this.DocumentPropertiesVisible = true;
                        break;
                    case 6:
                        this.ConfirmStartVisible = true;
                        break;
                }

                // When called from the constructor no handler can be attached yet, so nothing is
                // raised then.
                this.Changed?.Invoke(this, null);
            }

            internal override void EnterPage(object parameter)
            {
            }

            #endregion
        }
    }
}

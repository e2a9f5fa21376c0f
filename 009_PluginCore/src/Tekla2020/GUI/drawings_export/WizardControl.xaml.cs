/*
 * Drives a seven-step drawings-export wizard. The control keeps the page objects in an array, and
 * a WizardModel set as DataContext holds the selected index plus one visibility flag per step. The
 * navigation methods choose an index, skipping pages that report themselves empty, write it to the
 * model, and then notify the chosen page. Each index change makes the model rebuild its flags and
 * raise VisibilityChanged, which the control passes on as StateChanged so callers can re-read
 * PrevEnabled, NextEnabled, Title and ExportEnabled. One Options instance is shared by every page.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using model_and_drawings_to_git.gui.drawings_export.pages;
using UserControl = System.Windows.Controls.UserControl;

namespace model_and_drawings_to_git.gui.drawings_export
{
    public partial class WizardControl : UserControl
    {
        /// <summary>
        /// Raised only by Next, after the new index has been written.
        /// </summary>
        public event EventHandler Changed;
        /// <summary>
        /// Raised each time the model raises VisibilityChanged, which happens on every change of
        /// SelectedIndex.
        /// </summary>
        public event EventHandler StateChanged;
        /// <summary>
        /// Indexed by Model.SelectedIndex; position 6 is pageSeven, the page ExportEnabled tests
        /// for.
        /// </summary>
        internal WizardPage[] _pages;
        /// <summary>
        /// Created once and handed to every page in the constructor, so all pages read and write
        /// the same instance.
        /// </summary>
        private Options _options = new Options();
 
        public WizardControl()
        {
            InitializeComponent();

            // In the designer the constructor returns before any model is set or _pages is filled.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // The model's constructor has already run ClearSelections and raised
            // VisibilityChanged, before the handler below is attached, so that first event reaches
            // no one.
            SetModel(new WizardModel());
            _pages = new WizardPage[]
            {
                pageOne,
                pageTwo,
                pageThree,
                pageFour,
                pageFive,
                pageSix,
                pageSeven
            };

            StateChanged?.Invoke(null, null);
            // The handler is attached to the model current at this point; a model passed later to
            // SetModel is not subscribed here.
            Model.VisibilityChanged += OnModelChanged;

            foreach (var page in _pages)
            {
                page.Options = _options;
            }
        }

        public int SelectedIndex
        {
            get => Model.SelectedIndex;
            set => Model.SelectedIndex = value;
        }

        /// <summary>
        /// The cast throws InvalidCastException if DataContext holds any other type.
        /// </summary>
        public WizardModel Model => (WizardModel)DataContext;
        
        public void SetModel(WizardModel model)
        {
            DataContext = model; 
        }

        public Options Options => _options;

        public bool PrevEnabled => SelectedIndex > 0;
        
        /// <summary>
        /// The short-circuit check keeps a negative index out of the array.
        /// </summary>
        public bool NextEnabled => SelectedIndex >= 0 
                                   && _pages[SelectedIndex].NextEnabled;

        public string Title
        {
            get => SelectedIndex < 0 ? "No Data" : _pages[SelectedIndex].Title;
        }

        /// <summary>
        /// Unlike Title, this has no negative-index check, so it needs SelectedIndex to point
        /// inside _pages.
        /// </summary>
        public bool ExportEnabled => _pages[SelectedIndex] is PageSeven;

        public bool CancelEnabled => true;

        public void Cancel()
        {
            if (SelectedIndex < 0)
            {
                return;
            }
            
            _pages[SelectedIndex].Cancelled();
        }

        public void Previous()
        {
            // Steps back over empty pages but never past page 0. For example, from index 3 with
            // pages 2 and 1 empty, index goes 2, then 1, then stops at 0.
            int index = Math.Max(0, SelectedIndex - 1);
            for (; index > 0 && _pages[index].EmptyPage(); --index);

            SelectedIndex = index;
            // Started is called even when the index stays at 0; the model ignores an equal value,
            // so no StateChanged follows in that case.
            _pages[SelectedIndex].Started();
        }

        public void Export()
        {
            if (SelectedIndex < 0)
            {
                return;
            }
            
            _pages[SelectedIndex].Exported();
        }

        private void OnModelChanged(object s, EventArgs a)
        {
            OnStateChanged(null, null);
        }

        private void Next()
        {
            int index;
            // Moves forward over empty pages with no upper bound, so a non-empty page must exist
            // after the current one, otherwise the array throws IndexOutOfRangeException. For
            // example, from 2 with page 3 empty, index ends at 4.
            for (index = SelectedIndex + 1; _pages[index].EmptyPage(); ++index);
            
            SelectedIndex = index;
            // By this point the model has already raised StateChanged for the new index, so
            // Changed handlers see a settled state.
            Changed?.Invoke(null, null);
            // The loop above starts at SelectedIndex + 1, so even from -1 it lands on 0 or higher.
            if (SelectedIndex >= 0)
            {
                _pages[SelectedIndex].KeepActive();
            }
        }

        private void OnStateChanged(object s, EventArgs a)
        {
            StateChanged?.Invoke(null, null);
        }

        /// <inheritdoc />
        public sealed class WizardModel : ObservableObject
        {
            /// <summary>
            /// Each flag below pairs with one SelectedIndex value in ClearSelections.
            /// </summary>
            private bool _nextReady;
            private bool _buildingSelectionVisible;
            private bool _agendaVisible;
            private bool _geometrySelectionVisible;
            private bool _drawingSelectionVisible;
            private bool _levelMappingVisible;
            private bool _documentPropertiesVisible;
            private bool _confirmStartVisible;
            private int _selectedIndex;

            public event EventHandler VisibilityChanged;

            public WizardModel()
            {
                ClearSelections();
            }

            public bool NextReady
            {
                get => _nextReady;
                set
                {
                    // Every setter in this model returns early on an equal value, so
                    // PropertyChanged fires only on a real change.
                    if (_nextReady == value)
                    {
                        return;
                    }
                    
                    _nextReady = value;
                    OnPropertyChanged("NextReady");
                }
            }

            public bool BuildingSelectionVisible
            {
                get => _buildingSelectionVisible;
                set
                {
                    if (_buildingSelectionVisible == value)
                    {
                        return;
                    }
                    
                    _buildingSelectionVisible = value;
                    OnPropertyChanged("BuildingSelectionVisible");
                }
            }
            
            public bool AgendaVisible
            {
                get => _agendaVisible;
                set
                {
                    if (_agendaVisible == value)
                    {
                        return;
                    }
                    
                    _agendaVisible = value;
                    OnPropertyChanged("AgendaVisible");
                }
            }
            
            public bool GeometrySelectionVisible
            {
                get => _geometrySelectionVisible;
                set
                {
                    if (_geometrySelectionVisible == value)
                    {
                        return;
                    }
                    
                    _geometrySelectionVisible = value;
                    OnPropertyChanged("GeometrySelectionVisible");
                }
            }
            
            public bool DrawingSelectionVisible
            {
                get => _drawingSelectionVisible;
                set
                {
                    if (_drawingSelectionVisible == value)
                    {
                        return;
                    }
                    
                    _drawingSelectionVisible = value;
                    OnPropertyChanged("DrawingSelectionVisible");
                }
            }
            
            public bool LevelMappingVisible
            {
                get => _levelMappingVisible;
                set
                {
                    if (_levelMappingVisible == value)
                    {
                        return;
                    }
                    
                    _levelMappingVisible = value;
                    OnPropertyChanged("LevelMappingVisible");
                }
            }
            
            public bool DocumentPropertiesVisible
            {
                get => _documentPropertiesVisible;
                set
                {
                    if (_documentPropertiesVisible == value)
                    {
                        return;
                    }
                    
                    _documentPropertiesVisible = value;
                    OnPropertyChanged("DocumentPropertiesVisible");
                }
            }
            
            public bool ConfirmStartVisible
            {
                get => _confirmStartVisible;
                set
                {
                    if (_confirmStartVisible == value)
                    {
                        return;
                    }
                    
                    _confirmStartVisible = value;
                    OnPropertyChanged("ConfirmStartVisible");
                }
            }

            public int SelectedIndex
            {
                get => _selectedIndex;
                set
                {
                    if (_selectedIndex == value)
                    {
                        return;
                    }
                    
                    _selectedIndex = value;
                    OnPropertyChanged("_selectedIndex");
                    // Called after the field is stored so that the switch in ClearSelections reads
                    // the new index.
                    ClearSelections();
                }
            }

            private void ClearSelections()
            {
                // All flags are reset first. For example, going from 2 to 4 turns
                // GeometrySelectionVisible off and LevelMappingVisible on, and the other flags
                // raise no events because they were already false.
                BuildingSelectionVisible = false;
                AgendaVisible = false;
                GeometrySelectionVisible = false;
                DrawingSelectionVisible = false;
                ConfirmStartVisible = false;
                LevelMappingVisible = false;
                DocumentPropertiesVisible = false;
                
                // An index outside 0 to 6, such as -1, leaves every flag false, but
                // VisibilityChanged is still raised.
                switch (SelectedIndex)
                {
                    case 0:
                        BuildingSelectionVisible = true;
                        break;
                    case 1:
                        AgendaVisible = true;
                        break;
                    case 2:
                        GeometrySelectionVisible = true;
                        break;
                    case 3:
                        DrawingSelectionVisible = true;
                        break;
                    case 4:
                        LevelMappingVisible = true;
                        break;
                    case 5:
                        DocumentPropertiesVisible = true;
                        break;
                    case 6:
                        ConfirmStartVisible = true;
                        break;
                }
                
                // Raised on every call, including from the constructor, whether or not any flag
                // changed.
                VisibilityChanged?.Invoke(this, null);
            }

            /// <summary>
            /// This override has an empty body, so the model takes no action here.
            /// </summary>
            internal override void KeepActive(object o)
            {
            }
        }
    }
}

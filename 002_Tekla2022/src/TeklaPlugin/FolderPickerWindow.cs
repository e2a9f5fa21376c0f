/*
 * Shows a WPF window with a folder tree and records which folder the user picks. The constructor
 * wraps the supplied folders in a view model, sets the shared folder icon, then queues the view
 * model's LoadFolders on the thread pool with the window's Dispatcher. Each tree node is a
 * FolderItem exposing name, selection, expansion, opacity and child nodes for binding. When the
 * tree selection changes, the window keeps the chosen folder only if it has write permission.
 * SelectedFolderId then resolves an id for that folder against the full folder set.
 */
#pragma warning disable CS1591

namespace TeklaPlugin
{
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Calbedex.Plugins.Core.RPC;
    using System.Collections.Generic;
    

    public sealed partial class FolderPickerWindow : Window
    {
        public sealed partial class FolderPickerViewModel : ViewModelBase
        {
            /// <summary>
            /// Folders passed to the constructor, kept read-only and exposed through Folders so
            /// SelectedFolderId resolves against the same set.
            /// </summary>
            private readonly IEnumerable<PririLorFolder> _Folders;
            private ObservableList<FolderItem> _List;
            private ImageSource _FolderImage;
            private bool _Loading;
            private bool _Loaded;

            public FolderPickerViewModel(IEnumerable<PririLorFolder> folders)
            {
                this._Folders = folders;
            }
            public ObservableList<FolderItem> List
            {
                get
                {
                    return _List;
                }
                set
                {
                    // Assigning the same list instance again returns early, so bound views are not
                    // told to refresh.
                    if (_List == value)
                    {
                        return;
                    }
                    _List = value;
                    OnPropertyChanged(nameof(List));
                }
            }
            public IEnumerable<PririLorFolder> Folders
            {
                get
                {
                    return _Folders;
                }
            }
            public ImageSource FolderImage
            {
                get
                {
                    return _FolderImage;
                }
                set
                {
                    if (_FolderImage == value)
                    {
                        return;
                    }
                    _FolderImage = value;
                    OnPropertyChanged(nameof(FolderImage));
                }
            }
            public sealed class FolderItem : TreeItemViewModel
            {
                private string _Name;
                public override string Name
                {
                    get
                    {
                        return _Name;
                    }
                    set
                    {
                        if (_Name == value)
                        {
                            return;
                        }
                        _Name = value;
                        OnPropertyChanged(nameof(Name));
                    }
                }

                private bool _Selectable;
                public bool Selectable
                {
                    get
                    {
                        return _Selectable;
                    }
                    set
                    {
                        // Changing Selectable also raises StackPanelOpacity, because that property
                        // is computed from Selectable and has no setter of its own to notify.
                        if(_Selectable != value)
                        {
                            _Selectable = value;
                            OnPropertyChanged("Selectable");
                            OnPropertyChanged("StackPanelOpacity");
                        }
                    }
                }

                public bool _IsSelected { get; set; }
                public bool IsSelected
                {
                    get
                    {
                        return _IsSelected;
                    }
                    set
                    {
                        if (_IsSelected != value)
                        {
                            // The stored value is ANDed with Selectable: setting true on a
                            // non-selectable node stores false, yet the notification still fires,
                            // so a bound view reads back false.
                            _IsSelected = value && this.Selectable;
                            OnPropertyChanged("IsSelected");
                        }
                    }
                }
                /// <summary>
                /// Starts true so nodes show expanded; the setter raises no change notification, so
                /// later assignments in code do not reach the view.
                /// </summary>
                public bool IsExpanded
                {
                    get;
                    set;
                } = true;

                public double StackPanelOpacity
                {
                    get
                    {
                        // A non-selectable node is drawn at half opacity (0.5) and a selectable
                        // one at full opacity (1.0).
                        return Selectable ? 1.0 : 0.5;
                    }
                }
                /// <summary>
                /// The folder this node stands for; the selection handler reads it from the newly
                /// selected node.
                /// </summary>
                public PririLorFolder Folder;

                private ObservableList<FolderItem> _Children;
                public ObservableList<FolderItem> Children
                {
                    get
                    {
                        return _Children;
                    }
                    set
                    {
                        _Children = value;
                        OnPropertyChanged(nameof(Children));
                    }
                }

                public ImageSource FolderImage
                {
                    get;
                    set;
                }
            }
        }


        public PririLorFolder SelectedFolder => selectedFolder;
        /// <summary>
        /// A direct cast, so a DataContext that is not a FolderPickerViewModel throws
        /// InvalidCastException; the constructor sets it through SetViewModel.
        /// </summary>
        public FolderPickerViewModel ViewModel => (FolderPickerViewModel)base.DataContext;
        public void SetViewModel(FolderPickerViewModel viewModel) => base.DataContext = viewModel;
        public string SelectedFolderId
        { 
            get
            {
                // Null when nothing is selected or the last selected node lacked write permission,
                // so the resolver is not called.
                if(selectedFolder == null)
                {
                    return null;
                }                
                return FolderIdResolver.Resolve(selectedFolder, ViewModel.Folders);
            }
        }


        private PririLorFolder selectedFolder;
        public FolderPickerWindow(IEnumerable<PririLorFolder> folders)
        {
            this.InitializeComponent();
            // The view model must be set first, because the next two lines reach it through
            // DataContext.
            this.SetViewModel(new FolderPickerViewModel(folders));
            ViewModel.FolderImage = PririLorImageBank.Folder();
            // LoadFolders runs on a thread pool thread and receives the window's Dispatcher as its
            // state argument.
            ThreadPool.QueueUserWorkItem(ViewModel.LoadFolders, this.Dispatcher);
        }

        private void OnFolderSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null value or one that is not a FolderItem gives a null folder through the as cast
            // and ?. access.
            var item = (e.NewValue as FolderPickerViewModel.FolderItem)?.Folder;
            // Selecting a folder without write permission clears the selection instead of keeping
            // the previous folder.
            if (item != null && item.HasWritePermission)
            {
                selectedFolder = item;
            }
            else
            {
                selectedFolder = null;
            }
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            // Closing leaves selectedFolder unchanged, so SelectedFolder and SelectedFolderId can
            // still be read after the window closes.
            Close();
        }
    }
}

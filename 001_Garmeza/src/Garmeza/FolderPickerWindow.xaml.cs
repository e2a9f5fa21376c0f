/*
 * A dialog that shows a tree of folders and lets the user pick one they may write to. The
 * constructor makes a FolderTreeRoot view model the window's DataContext, gives it a folder image,
 * and queues its LoadFolders method on the thread pool with the window's Dispatcher as the state
 * argument. Selection events keep only folders with write permission. Clicking OK, or clicking the
 * already selected item again, closes the window, after which callers read GetSelectedFolder or
 * GetSelectedFolderPath.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Calbedex.Plugins.Core.RPC;

namespace BuildPreview
{
    /// <summary>
    /// Interaction logic for FolderPickerWindow.xaml
    /// </summary>
    public sealed partial class FolderPickerWindow : Window
    {
        #region Constructors

        public FolderPickerWindow(IEnumerable<PririLorFolder> folders)
        {
            // InitializeComponent and SetViewModel must run before any GetViewModel call, because
            // GetViewModel reads its result back out of DataContext.
            InitializeComponent();
            SetViewModel(new FolderTreeRoot(folders));

            GetViewModel().FolderImage = ImageLoader.GetFolderImage();
            // The constructor returns without waiting for LoadFolders, which runs on a pool
            // thread.
            ThreadPool.QueueUserWorkItem(GetViewModel().LoadFolders, Dispatcher);
        }

        #endregion

        #region Properties

        public PririLorFolder GetSelectedFolder()
        {
            return _selectedFolder;
        }

        public FolderTreeRoot GetViewModel()
        {
            // A direct cast, so a DataContext of another type throws rather than returning null.
            return (FolderTreeRoot)DataContext;
        }

        #endregion

        #region Methods
        public void SetViewModel(FolderTreeRoot viewModel)
        {
            this.DataContext = viewModel;
        }

        /// <summary>
        /// OK does not change the selection, so the result is whatever the last selection change
        /// left in _selectedFolder.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null NewValue, or one that is not a FolderTreeItem, gives a null folder and so
            // clears the selection.
            var selectedfolder =
                (e.NewValue as FolderTreeRoot.FolderTreeItem)?.Folder;
            if (selectedfolder != null
                && selectedfolder.HasWritePermission)
            {
                _selectedFolder = selectedfolder;
            }
            else
            {
                _selectedFolder = null;
            }
        }

        /// <summary>
        /// The path comes from FolderPathBuilder.GetParentFolderID, which gets the chosen folder
        /// together with the view model's full folder list.
        /// </summary>
        public string GetSelectedFolderPath()
        {
            if (_selectedFolder ==null)
            {
                return null;
            }
            else
            {
                return FolderPathBuilder.GetParentFolderID(_selectedFolder, GetViewModel().Folders);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// A preview handler runs before the item handles the press, so IsSelected here reflects
        /// the state from before this click.
        /// </summary>
        private void TreeViewItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var tvi = e.Source as TreeViewItem;
            if (tvi == null || !tvi.IsSelected)
            {
                return;
            }

            PririLorFolder newSelectedFolder = (tvi.DataContext as FolderTreeRoot.FolderTreeItem)?.Folder;
            // If the highlighted item's folder lacks write permission, _selectedFolder is null
            // while newSelectedFolder is not, so the click does not close the window.
            if (newSelectedFolder == _selectedFolder)
            {
                Close();
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Only the selection handler writes this field, and null means nothing writable is chosen.
        /// </summary>
        private PririLorFolder _selectedFolder;

        #endregion

        #region Nested types

        public sealed partial class FolderTreeRoot : SelectionModelBase
        {
            #region Constructors

            public FolderTreeRoot(IEnumerable<PririLorFolder> folders)
            {
                // The sequence is kept as given and is not enumerated here, and List stays null
                // until it is assigned.
                _folders = folders;
            }

            #endregion

            #region Properties

            public NodeCollection<FolderTreeItem> List
            {
                get { return _list; }
                // An assignment of the same reference returns early, so it raises no change
                // notification.
                set
                {
                    if (_list == value)
                    {
                        return;
                    }
                    _list = value;
                    OnPropertyChanged(ResourceStrings.GetString(1587994032));
                }
            }

            public IEnumerable<PririLorFolder> Folders
            {
                get { return _folders; }
            }

            public ImageSource FolderImage
            {
                get { return _folderImage; }
                set
                {
                    if (_folderImage == value)
                    {
                        return;
                    }
                    _folderImage = value;
                    OnPropertyChanged(ResourceStrings.GetString(1587993997));
                }
            }

            #endregion

            #region Fields

            private readonly IEnumerable<PririLorFolder> _folders;
            private NodeCollection<FolderTreeItem> _list;
            private ImageSource _folderImage;
            private bool _isLoading;
            private bool _hasLoaded;

            #endregion

            /// <summary>
            /// One node of the folder tree; Folder links the node back to the folder it shows.
            /// </summary>
            public sealed class FolderTreeItem : TreeItemBase
            {
                #region Constructors

                public FolderTreeItem()
                {
                }

                #endregion

                #region Properties

                /// <summary>
                /// This setter raises no change notification, so the value is best set before the
                /// item is bound.
                /// </summary>
                public ImageSource FolderImage
                {
                    get { return _folderImage; }
                    set { _folderImage = value; }
                }

                public override string Name
                {
                    get { return _name; }
                    set
                    {
                        if (_name == value)
                        {
                            return;
                        }
                        _name = value;
                        OnPropertyChanged(ResourceStrings.GetString(1587973371));
                    }
                }

                public bool Selectable
                {
                    get { return _selectable; }
                    // Two notifications are raised because StackPanelOpacity is computed from
                    // Selectable and has no setter of its own.
                    set
                    {
                        if (_selectable == value)
                        {
                            return;
                        }
                        _selectable = value;
                        OnPropertyChanged(ResourceStrings.GetString(1587994105));
                        OnPropertyChanged(ResourceStrings.GetString(1587994056));
                    }
                }

                public bool _IsSelected
                {
                    get { return _isSelected; }
                    set { _isSelected = value; }
                }

                public bool IsSelected
                {
                    get { return _IsSelected; }
                    // An unselectable item stores false even when set to true: with Selectable
                    // false, setting true stores true && false = false and still raises the
                    // notification, so a bound control is pushed back to unselected.
                    set
                    {
                        if (_IsSelected != value)
                        {
                            _IsSelected = value && Selectable;
                            OnPropertyChanged(ResourceStrings.GetString(1587994064));
                        }
                    }
                }

                public bool IsExpanded
                {
                    get { return _isExpanded; }
                    // Items start expanded, and this setter raises no notification.
                    set { _isExpanded = value; }
                }

                public double StackPanelOpacity
                {
                    // Fully opaque when selectable, half opacity otherwise.
                    get { return Selectable ? 1d : 0.5; }
                }

                public NodeCollection<FolderTreeItem> Children
                {
                    get { return _children; }
                    // There is no equality check, so every assignment raises a notification, even
                    // one with the same collection.
                    set
                    {
                        _children = value;
                        OnPropertyChanged(ResourceStrings.GetString(1587994023));
                    }
                }

                #endregion

                #region Fields

                private bool _selectable;
                private NodeCollection<FolderTreeItem> _children;
                private string _name;
                private ImageSource _folderImage;
                private bool _isSelected;
                /// <summary>
                /// The window's selection and mouse handlers read this field to map a tree item
                /// back to its folder.
                /// </summary>
                public PririLorFolder Folder;
                private bool _isExpanded = true;

                #endregion
            }
        }

        #endregion
    }
}

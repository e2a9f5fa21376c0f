/*
 * Shows a tree of folders in a window and tracks which one the user picks, keeping a folder only
 * when it has write permission. The constructor makes a FolderViewModel, sets it as the
 * DataContext and starts its LoadFolders on a thread-pool thread. Selection-change and
 * double-click handlers update or act on the chosen folder. The nested FolderViewModel and
 * FolderNode types hold the bound tree state and raise change notifications for the properties the
 * view needs to refresh.
 */
using Calbedex.Plugins.Core;
using Calbedex.Plugins.Core.RPC;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PririLorExport
{
    public sealed partial class FolderSelectionWindow : Window
    {
        /// <summary>
        /// Holds the current writable choice, or null when nothing is chosen or the chosen folder
        /// lacks write permission.
        /// </summary>
        private PririLorFolder _selectedFolder;
        public FolderSelectionWindow(IEnumerable<PririLorFolder> folders)
        {
            this.InitializeComponent();
            // The view model must become the DataContext first, because GetViewModel only casts
            // DataContext and would return null before this call.
            this.SetViewModel(new FolderViewModel(folders));
            this.GetViewModel().FolderImage = ImageLoader.LoadFolderImage();
            // LoadFolders runs off the UI thread and gets the window's Dispatcher as its state
            // argument.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadFolders), this.Dispatcher);
        }
        public PririLorFolder GetSelectedFolder()
        {
            return this._selectedFolder;
        }

        public FolderViewModel GetViewModel()
        {
            // A direct cast, so a DataContext of another type throws instead of yielding null.
            return (FolderViewModel)this.DataContext;
        }

        public void SetViewModel(FolderViewModel viewModel)
        {
            this.DataContext = viewModel;
        }
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A new value that is not a FolderNode, or a node with no Folder, gives null here and
            // clears the choice below.
            PririLorFolder pririLorFolder = (e.NewValue as FolderViewModel.FolderNode)?.Folder;
            // A folder without write permission is not kept, so GetSelectedFolder and
            // GetSelectedFolderPath return null for it even though the tree shows it selected.
            if (pririLorFolder != null && pririLorFolder.HasWritePermission)
                _selectedFolder = pririLorFolder;
            else
                _selectedFolder = null;
        }

        public string GetSelectedFolderPath()
        {
            if (this._selectedFolder == null)
                return null;
            // The path is built from the chosen folder together with the full folder collection
            // the window was given.
            return FolderPathBuilder.GetPath(this._selectedFolder, this.GetViewModel().Folders);
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = e.Source as TreeViewItem;
            // Only a double click on the currently selected item can close the window.
            if (treeViewItem == null || !treeViewItem.IsSelected)
                return;
            // For a read-only folder, _selectedFolder is null while the node's Folder is not, so
            // the double click leaves the window open.
            if ((treeViewItem.DataContext as FolderViewModel.FolderNode)?.Folder == this._selectedFolder)
                this.Close();
        }

        public sealed partial class FolderViewModel : ViewModelBase
        {
            private readonly IEnumerable<PririLorFolder> _folders;
            private ObservableList<FolderNode> _list;
            private ImageSource _folderImage;
            private bool _isLoading;
            private bool _isLoaded;
            public FolderViewModel(IEnumerable<PririLorFolder> folders)
            {
                this._folders = folders;
            }
            public ObservableList<FolderNode> List
            {
                get
                {
                    return this._list;
                }
                set
                {
                    // Reference comparison skips the notification when the same list is assigned
                    // again.
                    if ((object)this._list == (object)value)
                        return;
                    this._list = value;
                    this.OnPropertyChanged(Localizer.GetString(-587961319));
                }
            }

            public IEnumerable<PririLorFolder> Folders
            {
                get
                {
                    return this._folders;
                }
            }
            public ImageSource FolderImage
            {
                get
                {
                    return this._folderImage;
                }
                set
                {
                    if ((object)this._folderImage == (object)value)
                        return;
                    this._folderImage = value;
                    this.OnPropertyChanged(Localizer.GetString(-587961306));
                }
            }

            /// <summary>
            /// Tree node bound to each item, carrying its folder, label, icon, children and
            /// selection state.
            /// </summary>
            public sealed class FolderNode : NamedEntry
            {
                private bool _selectable;
                private ObservableList<FolderNode> _children;
                private string _name;
                private ImageSource _folderImage;
                private bool _isSelected;
                public PririLorFolder Folder;
                /// <summary>
                /// Starts true, so every node begins expanded.
                /// </summary>
                private bool _isExpanded = true;
                public FolderNode()
                {
                }
                public ImageSource FolderImage
                {
                    get
                    {
                        return this._folderImage;
                    }
                    set
                    {
                        // Unlike Name, this setter raises no change notification, so it should be
                        // set before the node is shown.
                        this._folderImage = value;
                    }
                }
                public override string Name
                {
                    get
                    {
                        return this._name;
                    }
                    set
                    {
                        if (this._name == value)
                            return;
                        this._name = value;
                        this.OnPropertyChanged(Localizer.GetString(-587860542));
                    }
                }
                public bool Selectable
                {
                    get
                    {
                        return this._selectable;
                    }
                    set
                    {
                        if (this._selectable == value)
                            return;
                        this._selectable = value;
                        // Two notifications are raised here because one property change can affect
                        // more than one bound value.
                        this.OnPropertyChanged(Localizer.GetString(-587960878));
                        this.OnPropertyChanged(Localizer.GetString(-587960863));
                    }
                }
                /// <summary>
                /// Raw backing accessor that bypasses the Selectable check and raises no
                /// notification.
                /// </summary>
                public bool _IsSelected
                {
                    get
                    {
                        return this._isSelected;
                    }
                    set
                    {
                        this._isSelected = value;
                    }
                }
                public bool IsSelected
                {
                    get
                    {
                        return this._IsSelected;
                    }
                    set
                    {
                        if (_IsSelected != value)
                        {
                            // Asking to select a node that is not selectable stores false. For
                            // example, with Selectable false, setting true compares false to true,
                            // stores false and still raises the notification, so the bound view is
                            // pushed back to unselected.
                            _IsSelected = value && Selectable;
                            OnPropertyChanged(Localizer.GetString(-587960839));
                        }
                    }
                }

                public bool IsExpanded
                {
                    get
                    {
                        return this._isExpanded;
                    }
                    set
                    {
                        // No notification is raised, so later changes made from code are not
                        // pushed to the view.
                        this._isExpanded = value;
                    }
                }
                public double StackPanelOpacity
                {
                    get
                    {
                        // Non-selectable nodes are drawn at half opacity. This value has no
                        // notification of its own and depends on Selectable's setter to be
                        // refreshed.
                        if (!Selectable)
                            return 0.5;
                        return 1.0;
                    }
                }
                public ObservableList<FolderNode> Children
                {
                    get
                    {
                        return this._children;
                    }
                    set
                    {
                        // Assigning always notifies, even when the same list is set again.
                        this._children = value;
                        this.OnPropertyChanged(Localizer.GetString(-587961336));
                    }
                }
            }

        }
    }
}

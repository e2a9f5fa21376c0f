/*
 * Shows a tree of PririLorFolder items in a window and records which one the user picks. The
 * constructor makes a FolderTreeViewModel the DataContext and sets its folder image. It then
 * queues the view model's __n2f9c7b343d6d284e4b6279c2 on a thread-pool thread, with the window's
 * Dispatcher as state. Selection changes in the tree update selectedFolder, which keeps only
 * folders with write permission. Clicking the already-selected item again closes the window, and
 * callers then read the choice through GetSelectedFolder or GetSelectedFolderPath.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Calbedex.Plugins.Core.RPC;

namespace ChangeSummary
{
    public sealed partial class FolderPickerDialog : Window
    {
        /// <summary>
        /// Null until a writable folder is selected, and set back to null when a selection has no
        /// folder or lacks write permission.
        /// </summary>
        private PririLorFolder selectedFolder;

        public FolderPickerDialog(IEnumerable<PririLorFolder> folders)
        {
            InitializeComponent();
            // SetViewModel must run first, because GetViewModel only casts DataContext and would
            // return null before it is set.
            SetViewModel(new FolderTreeViewModel(folders));
            GetViewModel().FolderImage = ImageLoader.oco();
            // The constructor returns without waiting for this work item; the Dispatcher is handed
            // to it as its state argument.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().__n2f9c7b343d6d284e4b6279c2), Dispatcher);
        }

        public sealed class FolderTreeViewModel : NotifyBase
        {
            private ObservableList<FolderNode> list;
            private ImageSource folderImage;

            /// <summary>
            /// Folders is fixed here for the dialog's lifetime; List starts null and is only filled
            /// through its setter.
            /// </summary>
            public FolderTreeViewModel(IEnumerable<PririLorFolder> folders) => Folders = folders;

            public ObservableList<FolderNode> List
            {
                get
                {
                    return list;
                }
                set
                {
                    // Notifies only when the reference actually changes, so assigning the same
                    // list again raises no event.
                    if (list != value)
                    {
                        list = value;
                        __na7d519ae16e7af069145f3bb(StringTable.GetString(2141027311));
                    }
                }
            }

            public IEnumerable<PririLorFolder> Folders
            {
                get;
            }

            public ImageSource FolderImage
            {
                get
                {
                    return folderImage;
                }
                set
                {
                    if (folderImage != value)
                    {
                        folderImage = value;
                        __na7d519ae16e7af069145f3bb(StringTable.GetString(2141027300));
                    }
                }
            }

            public sealed class FolderNode : ItemBase
            {
                private bool selectable;
                private ObservableList<FolderNode> children;
                private string name;

                /// <summary>
                /// A plain field with no change notification; the two tree event handlers read it
                /// to map a node back to its folder.
                /// </summary>
                public PririLorFolder Folder;

                public ImageSource FolderImage
                {
                    get;
                    set;
                }

                public override string Name
                {
                    get
                    {
                        return name;
                    }
                    set
                    {
                        if (name != value)
                        {
                            name = value;
                            __na7d519ae16e7af069145f3bb(StringTable.GetString(2140987546));
                        }
                    }
                }

                public bool Selectable
                {
                    get
                    {
                        return selectable;
                    }
                    set
                    {
                        if (selectable != value)
                        {
                            selectable = value;
                            // StackPanelOpacity is computed from Selectable, so its change is
                            // announced here as well, letting bindings refresh it.
                            __na7d519ae16e7af069145f3bb("Selectable");
                            __na7d519ae16e7af069145f3bb("StackPanelOpacity");
                        }
                    }
                }

                public bool _IsSelected
                {
                    get;
                    set;
                }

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
                            // The stored value is masked by Selectable: setting true on a
                            // non-selectable node stores false, yet the notification still fires,
                            // so a bound control re-reads false and drops the selection.
                            _IsSelected = value && Selectable;
                            __na7d519ae16e7af069145f3bb("IsSelected");
                        }
                    }
                }

                public bool IsExpanded
                {
                    get;
                    // Starts true, so every node is shown expanded; its setter raises no
                    // notification.
                    set;
                } = true;

                public double StackPanelOpacity
                {
                    get
                    {
                        // For example, a node with Selectable false renders at half opacity, 0.5.
                        return Selectable ? 1 : 0.5;
                    }
                }

                public ObservableList<FolderNode> Children
                {
                    get
                    {
                        return children;
                    }
                    set
                    {
                        // Unlike the other setters, this one raises the notification even when the
                        // same list is assigned again.
                        children = value;
                        __na7d519ae16e7af069145f3bb(StringTable.GetString(2141027326));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected folder
        /// </summary>
        /// <returns></returns>
        public PririLorFolder GetSelectedFolder() => selectedFolder;

        /// <summary>
        /// Returns the view model
        /// </summary>
        /// <returns></returns>
        public FolderTreeViewModel GetViewModel() => (FolderTreeViewModel)DataContext;

        /// <summary>
        /// Sets the view model
        /// </summary>
        /// <param name="aggregateViewModel">The view model</param>
        public void SetViewModel(FolderTreeViewModel aggregateViewModel) => DataContext = aggregateViewModel;

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching selectedFolder, so whatever was selected stays readable
            // after the window closes.
            Close();
        }

        /// <summary>
        /// Returns the path of the selected folder
        /// </summary>
        /// <returns></returns>
        public string GetSelectedFolderPath()
        {
            string z = null;

            if (selectedFolder != null)
            {
                // Only reached with a non-null folder; the path comes from apn.kor given the
                // folder and the full Folders collection the dialog was built with.
                z = apn.kor(selectedFolder, GetViewModel().Folders);
            }

            return z;
        }

        private void SelectedChangedHandler(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue may be null or not a FolderNode when the selection clears, which gives a
            // null folder.
            var folder = (e.NewValue as FolderTreeViewModel.FolderNode)?.Folder;
            // Read-only folders count as no selection: picking a folder whose HasWritePermission
            // is false leaves selectedFolder null.
            folder = (folder != null && folder.HasWritePermission) ? folder : null;
            selectedFolder = folder;
        }

        /// <summary>
        /// The preview event runs before the tree updates its selection, so a first click on an
        /// item finds it unselected and returns. A second click on the same, already-selected item
        /// passes both checks and closes the dialog.
        /// </summary>
        private void TreeViewItem_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var treeviewItem = e.Source as TreeViewItem;

            if (treeviewItem == null || treeviewItem.IsSelected == false)
            {
                return;
            }

            var clickedChildFolder = (treeviewItem.DataContext as FolderTreeViewModel.FolderNode)?.Folder;
            // Prevents closing on an item that is selected in the tree but was not accepted into
            // selectedFolder, such as a folder without write permission.
            if (clickedChildFolder != selectedFolder)
            {
                return;
            }

            Close();
        }
    }
}

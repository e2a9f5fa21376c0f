/*
 * Shows a tree of folders and lets the user pick one they can write to. The constructor wraps the
 * given folders in a model that becomes the DataContext, sets the folder icon, and queues the
 * model's file count update on a thread-pool thread with the window's Dispatcher as its state.
 * Selecting a node records its folder only when HasWritePermission is true and clears it
 * otherwise. Clicking the recorded folder's already selected item, or the button, closes the
 * window. Callers then read GetSelectedFolder or GetSelectedPath, both null when nothing writable
 * was chosen.
 */
using PluginCore.RPC;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Wizard
{
    /// <summary>
    /// FolderPickerWindow.xaml 的互動邏輯
    /// </summary>
    public sealed partial class FolderPickerWindow : Window
    {
        /// <summary>
        /// Null until a node with write permission is selected, and reset to null whenever a node
        /// without it is selected.
        /// </summary>
        private PririLorFolder serverFolder;
        public FolderPickerWindow(IEnumerable<PririLorFolder> folders)
        {
            InitializeComponent();
            // SetModel must run before GetModel, because GetModel only casts DataContext and would
            // return null earlier.
            SetModel(new FolderPickerModel(folders));
            GetModel().FolderImage = ImageLoader.GetFolderIcon();
            // The update runs off the UI thread, and the Dispatcher passed as state gives it a way
            // back to the UI thread.
            ThreadPool.QueueUserWorkItem(GetModel().UpdateFileCount, Dispatcher);
        }

        public PririLorFolder GetSelectedFolder()
        {
            return serverFolder;
        }

        public FolderPickerModel GetModel()
        {
            return (FolderPickerModel)DataContext;
        }

        public void SetModel(FolderPickerModel x)
        {
            DataContext = x;
        }

        public string GetSelectedPath()
        {
            // The path is built from the chosen folder together with the whole folder collection.
            return serverFolder?.ToPath(GetModel().Folders);
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null NewValue or a non-FolderNode item yields null, which the check below treats
            // like a folder without write permission.
            var item = (e.NewValue as FolderPickerModel.FolderNode)?.Folder;
            if (item?.HasWritePermission == true)
                serverFolder = item;
            else
                serverFolder = null;
        }

        private void mouse_down(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem? control = e.Source as TreeViewItem;
            // Clicks on items not yet selected are ignored, so the first click only selects and a
            // later click on the selected item confirms.
            if (control is not { IsSelected: true })
                return;
            
            var item = (control.DataContext as FolderPickerModel.FolderNode)?.Folder;

            // This is a reference comparison. A selected read-only folder leaves serverFolder
            // null, so clicking it keeps the window open.
            if (item == serverFolder)
            {
                Close();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public sealed partial class FolderPickerModel : ViewModelBase
        {
            /// <summary>
            /// The model stores this reference and exposes the same sequence through Folders, which
            /// path building uses.
            /// </summary>
            private readonly IEnumerable<PririLorFolder> folders;
            private BindableList<FolderNode> list;
            private ImageSource folderImage;
            private bool isUpdating;
            private bool isUpdated;

            public FolderPickerModel(IEnumerable<PririLorFolder> folders)
            {
                this.folders = folders;
            }

            public BindableList<FolderNode> List
            {
                get { return list; }
                set
                {
                    // Assigning the same instance again raises no notification.
                    if (list == value)
                        return;
                    list = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300094764));
                }
            }

            public IEnumerable<PririLorFolder> Folders
            {
                get { return folders; }
            }

            public ImageSource FolderImage
            {
                get { return folderImage; }
                set
                {
                    if (folderImage == value)
                        return;
                    folderImage = value;
                    OnPropertyChanged(ResourceStrings.GetString(1300094747));
                }
            }

            /// <summary>
            /// A bindable tree node for one folder, with Children holding its nested nodes.
            /// </summary>
            public sealed class FolderNode : NamedItemBase
            {
                private bool selectable;
                private BindableList<FolderNode> children;
                private string name;
                private ImageSource folderImage;
                private bool isSelected;
                public PririLorFolder Folder;
                /// <summary>
                /// Nodes start expanded, so the whole tree is visible at first.
                /// </summary>
                private bool isExpanded = true;

                public FolderNode()
                {
                }

                public ImageSource FolderImage
                {
                    get { return folderImage; }
                    set { folderImage = value; }
                }

                public override string Name
                {
                    get { return name; }
                    set
                    {
                        if (name == value)
                            return;
                        name = value;
                        OnPropertyChanged(ResourceStrings.GetString(1300090756));
                    }
                }

                public bool Selectable
                {
                    get { return selectable; }
                    set
                    {
                        if (selectable == value)
                            return;
                        selectable = value;
                        OnPropertyChanged(ResourceStrings.GetString(1300093175));
                        // A second notification is raised because values derived from Selectable,
                        // such as StackPanelOpacity, must refresh too.
                        OnPropertyChanged(ResourceStrings.GetString(1300093156));
                    }
                }

                /// <summary>
                /// Sets the field directly, without notification and without the Selectable check.
                /// </summary>
                public bool _IsSelected
                {
                    get { return isSelected; }
                    set { isSelected = value; }
                }

                public bool IsSelected
                {
                    get { return _IsSelected; }
                    set
                    {
                        if (_IsSelected != value)
                        {
                            // A node that is not selectable stays unselected. For example, a
                            // request to set true with Selectable false stores false but still
                            // notifies, so the bound view reverts.
                            _IsSelected = value && Selectable;
                            OnPropertyChanged(ResourceStrings.GetString(1300093132));
                        }
                    }
                }

                public bool IsExpanded
                {
                    get { return isExpanded; }
                    set { isExpanded = value; }
                }

                public double StackPanelOpacity
                {
                    // Nodes that are not selectable are drawn at half opacity.
                    get { return Selectable ? 1d : 0.5; }
                }

                public BindableList<FolderNode> Children
                {
                    get { return children; }
                    set
                    {
                        // Unlike the other setters, this one notifies even when the same list is
                        // assigned again.
                        children = value;
                        OnPropertyChanged(ResourceStrings.GetString(1300094781));
                    }
                }
            }
        }
    }
}

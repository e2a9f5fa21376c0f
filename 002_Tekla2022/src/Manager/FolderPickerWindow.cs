/*
 * A WPF dialog shows a folder tree built from a folder collection and hands back the chosen
 * folder, or its path, once it closes. The constructor wraps the folders in a FolderTreeViewModel,
 * sets the shared folder icon, and queues the view model's LoadFolders on a thread-pool thread.
 * Tree selection updates the Selected field, which only ever holds a folder with write permission.
 * GetSelectedFolderPath builds the path from Selected and the view model's full folder list, and
 * double-clicking the selected item closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Calbedex.Plugins.Core.RPC;

namespace Wizard {
    public sealed partial class FolderPickerWindow : Window {
        /// <summary>
        /// Holds the current choice; it is null when nothing is picked or the picked folder is
        /// read-only, and callers read it after the window closes.
        /// </summary>
        PririLorFolder Selected;

        public FolderPickerWindow(IEnumerable<PririLorFolder> folders) {
            InitializeComponent();
            DataContext = new FolderTreeViewModel(folders);
            GetViewModel().FolderImage = ImageLoader.GetFolderIcon();
            // Loading runs off the UI thread so the constructor returns at once; the window's
            // Dispatcher is passed as the work item's state argument.
            System.Threading.ThreadPool.QueueUserWorkItem(GetViewModel().LoadFolders, Dispatcher);
        }

        public PririLorFolder GetSelectedFolder() {
            return Selected;
        }

        public FolderTreeViewModel GetViewModel() {
            return (FolderTreeViewModel)DataContext;
        }

        public void SetViewModel(FolderTreeViewModel model) {
            DataContext = model;
        }

        void CloseButton_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// A node without write permission, or a non-folder item, clears Selected instead of
        /// keeping the earlier choice, so a read-only folder is never returned.
        /// </summary>
        void FolderTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            var obj = (e.NewValue as FolderTreeViewModel.FolderNode)?.Folder;

            if (obj != null && obj.HasWritePermission) {
                Selected = obj;

            } else {
                Selected = null;

            }
        }

        public string GetSelectedFolderPath() {
            if (Selected == null) {
                return null;
            }
            // The path is resolved against the whole folder collection, not against the tree
            // nodes.
            var parentId = FolderPathBuilder.GetPath(Selected, GetViewModel().Folders);
            return parentId;
        }

        public sealed partial class FolderTreeViewModel : NotifyingBase
        {
            readonly IEnumerable<PririLorFolder> folders;

            public FolderTreeViewModel(IEnumerable<PririLorFolder> folders) {
                this.folders = folders;
            }

            /// <summary>
            /// Raises a change notification only when a different list instance is assigned.
            /// </summary>
            public ObservableList<FolderNode> List {
                get => list;
                set {
                    if (list == value) return;
                    list = value;
                    OnPropertyChanged(nameof(List));
                }
            }

            public IEnumerable<PririLorFolder> Folders => folders;

            public ImageSource FolderImage {
                get => folderImage;
                set {
                    if (folderImage == value) return;
                    folderImage = value;
                    OnPropertyChanged(nameof(FolderImage));
                }
            }

            private ObservableList<FolderNode> list;
            
            private ImageSource folderImage;

            public sealed class FolderNode : NamedItem {
                public PririLorFolder Folder;
                
                private bool selectable;

                private ObservableList<FolderNode> children;

                private string name;

                private ImageSource folderImage;

                private bool isSelected;

                /// <summary>
                /// Nodes start expanded, and this setter raises no notification, so later changes
                /// from code do not reach the view.
                /// </summary>
                private bool isExpanded = true;

                public ImageSource FolderImage {
                    get => folderImage;
                    set => folderImage = value;
                }

                public override string Name {
                    get => name;
                    set {
                        if (name == value) return;
                        name = value;
                        OnPropertyChanged(nameof(Name));
                    }
                }

                public bool Selectable {
                    get => selectable;
                    set {
                        if (selectable == value) return;
                        selectable = value;
                        OnPropertyChanged(nameof(Selectable));
                        // StackPanelOpacity is derived from Selectable, so both must be notified
                        // for the binding to refresh.
                        OnPropertyChanged(nameof(StackPanelOpacity));
                    }
                }

                /// <summary>
                /// Writes the field directly, with no Selectable check and no notification.
                /// </summary>
                public bool _IsSelected {
                    get => isSelected;
                    set => isSelected = value;
                }

                public bool IsSelected {
                    get => _IsSelected;
                    set {
                        if (_IsSelected != value) {
                            // Example: with Selectable false, setting true passes the inequality
                            // check but stores false && false = false; the notification still
                            // fires, so the view reverts its selection.
                            _IsSelected = value && Selectable;
                            OnPropertyChanged(nameof(IsSelected));

                        }
                    }
                }

                public bool IsExpanded {
                    get => isExpanded;
                    set => isExpanded = value;
                }

                public double StackPanelOpacity {
                    get {
                        // Unselectable nodes are drawn at half opacity.
                        if (!Selectable) return 0.5;
                        return 1.0;
                    }
                }

                public ObservableList<FolderNode> Children {
                    get => children;
                    set {
                        // Unlike the other setters, this one notifies even when the same list is
                        // assigned again.
                        children = value;
                        OnPropertyChanged(nameof(Children));
                    }
                }
            }
        }

        void FolderTree_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (e.Source is TreeViewItem tvi) {
                if (tvi != null && !tvi.IsSelected) {
                    return;
                }
                var obj = (tvi.DataContext as FolderTreeViewModel.FolderNode)?.Folder;
                // The window closes only when the clicked item's folder is the same object as
                // Selected, so double-clicking a read-only folder (Selected null) leaves it open.
                if (obj == Selected) {
                    Close();
                }
            }
        }
    }
}

/*
 * A WPF dialog that lets the user pick a folder with write permission from a tree. The constructor
 * wraps the given folders in a ViewModel, sets the folder icon and queues the view model's
 * InitFolder on the thread pool, passing this window's Dispatcher as its state argument. Selection
 * changes record a folder only when it is writable. The OK button, or a double-click on the
 * recorded item, closes the window. Callers then read GetPririLorFolder or GetFolderPath, which
 * resolves the path against the view model's Folders.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PluginCore.RPC;

namespace Garmeza
{
    /// <summary>
    /// SelectFolderWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class SelectFolderWindow : Window
    {
        /// <summary>
        /// Current choice. It is null when nothing is selected or when the selected folder lacks
        /// write permission.
        /// </summary>
        PririLorFolder pririLorFolder;

        public SelectFolderWindow(IEnumerable<PririLorFolder> x)
        {
            InitializeComponent();
            DataContext = new ViewModel(x);
            GetViewModel().FolderImage = ImageHelper.GetFolderImage();
            ThreadPool.QueueUserWorkItem(GetViewModel().InitFolder, this.Dispatcher);
        }

        public PririLorFolder GetPririLorFolder()
        {
            return pririLorFolder;
        }

        public ViewModel GetViewModel()
        {
            return (ViewModel)DataContext;
        }

        public void SetViewModel(ViewModel viewModel)
        {
            DataContext = viewModel;
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue may be null or not a FolderModel; the as-cast with ?. turns both cases into
            // null.
            var x = (e.NewValue as ViewModel.FolderModel)?.Folder;
            if (x != null && x.HasWritePermission)
            {
                pririLorFolder = x;
                return;
            }
            // Clearing here stops an earlier writable choice from surviving when a read-only
            // folder is selected.
            pririLorFolder = null;
        }

        /// <summary>
        /// Returns null when no writable folder is selected.
        /// </summary>
        public string GetFolderPath()
        {
            if (pririLorFolder != null)
            {
                return FolderHelper.GetFolderPath(pririLorFolder, GetViewModel().Folders);
            }
            return null;
        }

        private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is TreeViewItem treeViewItem && treeViewItem.IsSelected)
            {
                var x = (treeViewItem.DataContext as ViewModel.FolderModel)?.Folder;
                // Closes only when the clicked item is the recorded choice. A read-only folder
                // leaves pririLorFolder null while x is not null, so double-clicking it keeps the
                // dialog open.
                if (x == pririLorFolder)
                {
                    Close();
                }
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes even with no valid choice, so callers must handle a null result.
            Close();
        }

        public sealed partial class ViewModel : NotifyChanged
        {
            private readonly IEnumerable<PririLorFolder> m_Folders;
            private ObservableList<FolderModel> m_List;
            private ImageSource folderImage;
            private bool m_Loading;
            private bool m_Loaded;
            public ViewModel(IEnumerable<PririLorFolder> x)
            {
                m_Folders = x;
            }
            /// <summary>
            /// The setter raises PropertyChanged only when the reference actually changes.
            /// </summary>
            public ObservableList<FolderModel> List { get => m_List; set { if (m_List == value) return; m_List = value; NotifyPropertyChanged(); } }
            public IEnumerable<PririLorFolder> Folders => m_Folders;
            public ImageSource FolderImage { get=> folderImage; set { if (folderImage == value) return; folderImage = value; NotifyPropertyChanged(); } }

            public sealed class FolderModel : ViewModelBase
            {
                private bool selectable;
                private ObservableList<FolderModel> children;
                private string name;
                private ImageSource folderImage;
                private bool isSelected;
                private bool isExpanded = true;

                public ImageSource FolderImage
                {
                    get { return folderImage; }
                    // Unlike the other properties, this setter raises no change notification.
                    set { folderImage = value; }
                }

                public override string Name { get => name; set { if (name == value) return; name = value; NotifyPropertyChanged(); } }
                /// <summary>
                /// StackPanelOpacity is derived from Selectable, so it is notified too.
                /// </summary>
                public bool Selectable { get => selectable; set { if (selectable == value) return; selectable = value; NotifyPropertyChanged(); NotifyPropertyChanged(nameof(StackPanelOpacity)); } }
                public bool _IsSelected { get => isSelected; set => isSelected = value; }
                /// <summary>
                /// The guard compares the raw value before masking. Setting true on a
                /// non-selectable item stores false but still raises PropertyChanged.
                /// </summary>
                public bool IsSelected { get => _IsSelected; set { if (_IsSelected != value) { _IsSelected = value && Selectable; NotifyPropertyChanged(); } } }
                public bool IsExpanded { get => isExpanded; set => isExpanded = value; }
                /// <summary>
                /// Non-selectable items are drawn at half opacity (0.5), selectable ones at 1.
                /// </summary>
                public double StackPanelOpacity => Selectable ? 1 : .5;
                public ObservableList<FolderModel> Children { get => children; set { children = value; NotifyPropertyChanged(); } }

                public PririLorFolder Folder;
            }
        }
    }
}

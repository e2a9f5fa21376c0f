using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace BuildPreview
{
    public sealed partial class FolderPickerWindow
    {
        public sealed partial class FolderTreeRoot
        {
            /// <summary> The lost part of the folder tree: builds the tree from the flat folder list (each folder under its
            /// ParentID; a folder whose parent is not in the list is a root), once, and shows it on the window's dispatcher
            /// (the state the window passes). Only folders with write permission are selectable. </summary>
            public void LoadFolders(object state)
            {
                if (_isLoading || _hasLoaded)
                {
                    return;
                }
                _isLoading = true;
                var nodes = new Dictionary<long, FolderTreeItem>();
                var roots = new List<FolderTreeItem>();
                foreach (PririLorFolder folder in _folders ?? Enumerable.Empty<PririLorFolder>())
                {
                    nodes[(long)folder.ID] = new FolderTreeItem
                    {
                        Folder = folder,
                        Name = folder.Name,
                        Selectable = folder.HasWritePermission,
                        FolderImage = FolderImage,
                        Children = new ObservableList<FolderTreeItem>()
                    };
                }
                foreach (FolderTreeItem node in nodes.Values)
                {
                    FolderTreeItem parent;
                    if (node.Folder.ParentID.HasValue && nodes.TryGetValue((long)node.Folder.ParentID.Value, out parent))
                    {
                        parent.Children.Add(node);
                    }
                    else
                    {
                        roots.Add(node);
                    }
                }
                RunOnDispatcher(state as Dispatcher, () =>
                {
                    List = new ObservableList<FolderTreeItem>(roots);
                    _hasLoaded = true;
                    _isLoading = false;
                });
            }
        }
    }
}

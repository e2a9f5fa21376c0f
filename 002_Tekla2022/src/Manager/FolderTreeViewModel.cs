using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace Wizard {
    public sealed partial class FolderPickerWindow {
        public sealed partial class FolderTreeViewModel {
            /// <summary>
            /// Builds the folder tree from the flat folder list (each folder under its ParentID; a folder without a parent
            /// in the list is a root) and shows it on the window's dispatcher. Only folders with write permission are selectable.
            /// </summary>
            public void LoadFolders(object state) {
                var nodes = new Dictionary<long, FolderNode>();
                var roots = new List<FolderNode>();
                foreach (PririLorFolder folder in folders ?? Enumerable.Empty<PririLorFolder>()) {
                    nodes[(long)folder.ID] = new FolderNode {
                        Folder = folder,
                        Name = folder.Name,
                        Selectable = folder.HasWritePermission,
                        FolderImage = FolderImage,
                        Children = new ObservableList<FolderNode>()
                    };
                }
                foreach (FolderNode node in nodes.Values) {
                    FolderNode parent;
                    if (node.Folder.ParentID.HasValue && nodes.TryGetValue((long)node.Folder.ParentID.Value, out parent)) {
                        parent.Children.Add(node);
                    } else {
                        roots.Add(node);
                    }
                }
                RunOnDispatcher(state as Dispatcher, () => List = new ObservableList<FolderNode>(roots));
            }
        }
    }
}

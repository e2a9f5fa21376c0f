using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using PluginCore.RPC;

namespace App.Wizard
{
    public sealed partial class FolderPickerWindow
    {
        public sealed partial class FolderPickerModel
        {
            /// <summary>
            /// Builds the folder tree from the flat folder list (each folder under its ParentID; a folder whose parent is
            /// not in the list is a root) and shows it on the window's dispatcher. Only folders with write permission
            /// are selectable.
            /// </summary>
            public void UpdateFileCount(object state)
            {
                Dictionary<int, FolderNode> nodes = new Dictionary<int, FolderNode>();
                List<FolderNode> roots = new List<FolderNode>();
                foreach (PririLorFolder folder in folders ?? Enumerable.Empty<PririLorFolder>())
                {
                    nodes[folder.ID] = new FolderNode
                    {
                        Folder = folder,
                        Name = folder.Name,
                        Selectable = folder.HasWritePermission,
                        FolderImage = FolderImage,
                        Children = new BindableList<FolderNode>()
                    };
                }
                foreach (FolderNode node in nodes.Values)
                {
                    FolderNode parent;
                    if (node.Folder.ParentID.HasValue && nodes.TryGetValue(node.Folder.ParentID.Value, out parent))
                    {
                        parent.Children.Add(node);
                    }
                    else
                    {
                        roots.Add(node);
                    }
                }
                RunOnDispatcher(state as Dispatcher, () => List = new BindableList<FolderNode>(roots));
            }
        }
    }

    internal static class PririLorFolderExtensions
    {
        /// <summary>The path of the folder in the Box: the names from the root folder down to it, joined by "/".</summary>
        public static string ToPath(this PririLorFolder folder, IEnumerable<PririLorFolder> folders)
        {
            List<string> names = new List<string>();
            for (PririLorFolder current = folder; current != null; current = current.ParentID.HasValue ? folders.FirstOrDefault(f => f.ID == current.ParentID.Value) : null)
            {
                names.Add(current.Name);
            }
            names.Reverse();
            return string.Join("/", names);
        }
    }
}

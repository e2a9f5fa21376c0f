using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace ChangeSummary
{
    public sealed partial class FolderPickerDialog
    {
        public sealed partial class FolderTreeViewModel
        {
            /// <summary>
            /// Builds the folder tree from the folders handed to the dialog (queued on a worker thread with the dialog's
            /// dispatcher): each folder under its parent, the top folders first; a folder can be picked only where the user
            /// may write.
            /// </summary>
            internal void LoadFolders(object state)
            {
                List<PririLorFolder> folders = (Folders ?? Enumerable.Empty<PririLorFolder>()).ToList();
                HashSet<long> ids = new HashSet<long>(folders.Select(folder => folder.ID.ToLong()));
                List<FolderNode> roots = folders
                    .Where(folder => !folder.ParentID.HasValue || !ids.Contains(folder.ParentID.Value.ToLong()))
                    .Select(folder => CreateNode(folder, folders))
                    .ToList();
                RunOnDispatcher(state as Dispatcher, () => List = new ObservableList<FolderNode>(roots));
            }

            private FolderNode CreateNode(PririLorFolder folder, List<PririLorFolder> folders)
            {
                FolderNode node = new FolderNode
                {
                    Folder = folder,
                    Name = folder.Name,
                    FolderImage = FolderImage,
                    Selectable = folder.HasWritePermission
                };
                node.Children = new ObservableList<FolderNode>(folders
                    .Where(child => child.ParentID.HasValue && child.ParentID.Value.ToLong() == folder.ID.ToLong())
                    .Select(child => CreateNode(child, folders)));
                return node;
            }
        }
    }
}

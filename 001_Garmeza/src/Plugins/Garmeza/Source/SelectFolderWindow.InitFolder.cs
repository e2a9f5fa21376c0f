using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using PluginCore.RPC;

namespace Garmeza
{
    public sealed partial class SelectFolderWindow
    {
        public sealed partial class ViewModel
        {
            /// <summary> The lost part of the folder tree: builds the tree from the flat folder list (each folder under its
            /// ParentID; a folder whose parent is not in the list is a root), once, and shows it on the window's dispatcher
            /// (the state the window passes). Only folders with write permission are selectable. </summary>
            public void InitFolder(object state)
            {
                if (m_Loading || m_Loaded)
                {
                    return;
                }
                m_Loading = true;
                var nodes = new Dictionary<long, FolderModel>();
                var roots = new List<FolderModel>();
                foreach (PririLorFolder folder in m_Folders ?? Enumerable.Empty<PririLorFolder>())
                {
                    nodes[(long)folder.ID] = new FolderModel
                    {
                        Folder = folder,
                        Name = folder.Name,
                        Selectable = folder.HasWritePermission,
                        FolderImage = FolderImage,
                        Children = new ObservableList<FolderModel>()
                    };
                }
                foreach (FolderModel node in nodes.Values)
                {
                    FolderModel parent;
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
                    List = new ObservableList<FolderModel>(roots);
                    m_Loaded = true;
                    m_Loading = false;
                });
            }
        }
    }
}

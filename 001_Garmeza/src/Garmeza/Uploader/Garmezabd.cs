/*
 * Builds slash-separated folder paths from a folder tree whose only top-level entry is the root. A
 * folder is found by id with a depth-first search from that root. Its path is built by following
 * ParentID links upward, searching from the root again at every step, collecting names child first
 * and then reversing them.
 */
using System;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class FolderPaths
{
    /// <summary>
    /// Pre-order depth-first search: the folder itself is checked before its children, and the
    /// first match ends the search; null means the id is not in this subtree.
    /// </summary>
    public static PluginWeb_Folder FindFolderById(PluginWeb_Folder folder, LongId folderId)
    {
        PluginWeb_Folder itemFound = null;
        if ((long)folder.ID == (long)folderId)
        {
            return folder;
        }

        foreach (var item in folder?.Children)
        {
            itemFound = FindFolderById(item, folderId);
            if (itemFound != null)
            {
                break;
            }
        }

        return itemFound;
    }

    public static string GetFolderPath(LongId? folderId, System.Collections.Generic.List<PluginWeb_Folder> folders)
    {
        if (!folderId.HasValue)
        {
            return string.Empty;
        }

        // Single throws unless the list holds exactly one folder, so callers pass just the root.
        var folder = FindFolderById(folders.Single(), folderId.Value);

        if (folder == null)
        {
            Logger.LogError($"Folder with id {folderId} not found.", null);
            return string.Empty;
        }

        return GetFolderPath(folder, folders);
    }

    public static string GetFolderPath(PluginWeb_Folder folder, System.Collections.Generic.IEnumerable<PluginWeb_Folder> folders)
    {
        var relativePathFolders = CollectFolderNames(folder, folders);
        // For example, folder B under root A collects [B, A], which reverses to A/B.
        relativePathFolders.Reverse(); // Reverse the order to get Root->Parent->Child
        return string.Join("/", relativePathFolders);
    }

    private static System.Collections.Generic.List<string> CollectFolderNames(PluginWeb_Folder folder, System.Collections.Generic.IEnumerable<PluginWeb_Folder> folders)
    {
        var relativePathFolders = new System.Collections.Generic.List<string>();
        relativePathFolders.Add(folder.Name); // Folders names are added in the order Child->Parent->Root
        if (!folder.ParentID.HasValue)
        {
            return relativePathFolders;
        }

        var rootFolder = folders.Single();
        var parentFolder = FindFolderById(rootFolder,
                       folder.ParentID.Value);
        relativePathFolders.AddRange(CollectFolderNames(parentFolder, folders));
        return relativePathFolders;
    }
}

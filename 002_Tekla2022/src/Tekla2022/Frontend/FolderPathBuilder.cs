/*
 * Turns a folder id into a path string. It first finds the folder by a depth-first search of a
 * single-root tree, then follows parent ids up to the root and joins the collected names, root
 * first, with a pooled separator. A null id gives an empty string, and an id not found in the tree
 * is logged and also gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class FolderPathBuilder
{
    public static string BuildPath(LongId? folderId, List<PluginWeb_Folder> folders)
    {
        if (!folderId.HasValue)
        {
            return string.Empty;
        }
        // Single throws unless the list holds exactly one folder, which serves as the tree root
        // that every search starts from.
        PluginWeb_Folder pluginWeb_Folder = FolderPathBuilder.FindFolder(folders.Single<PluginWeb_Folder>(), folderId.Value);
        bool folderMissing = pluginWeb_Folder == null;
        string result;
        if (folderMissing)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744379388), folderId), null);
            result = string.Empty;
        }
        else
        {
            result = FolderPathBuilder.BuildPath(pluginWeb_Folder, folders);
        }
        return result;
    }
    public static string BuildPath(PluginWeb_Folder folder, IEnumerable<PluginWeb_Folder> folders)
    {
        List<string> names = FolderPathBuilder.CollectPathNames(folder, folders);
        // Names are gathered from the folder upward. For root A, child B and folder C, the list
        // C,B,A is reversed to A,B,C.
        names.Reverse();
        return string.Join(StringPool.GetString(744417086), names);
    }
    private static List<string> CollectPathNames(PluginWeb_Folder folder, IEnumerable<PluginWeb_Folder> folders)
    {
        List<string> names = new List<string>();
        names.Add(folder.Name);
        bool isRoot = !folder.ParentID.HasValue;
        List<string> result;
        if (isRoot)
        {
            result = names;
        }
        else
        {
            PluginWeb_Folder root = folders.Single<PluginWeb_Folder>();
            LongId? parentID = folder.ParentID;
            LongId parentFolderId = parentID.Value;
            // Each parent is searched for again from the root, so building a path costs one tree
            // search per level.
            PluginWeb_Folder parent = FolderPathBuilder.FindFolder(root, parentFolderId);
            names.AddRange(FolderPathBuilder.CollectPathNames(parent, folders));
            result = names;
        }
        return result;
    }
    public static PluginWeb_Folder FindFolder(PluginWeb_Folder folder, LongId folderId)
    {
        PluginWeb_Folder notFound = null;
        bool isMatch = (long)folder.ID == (long)folderId;
        PluginWeb_Folder result;
        if (isMatch)
        {
            result = folder;
        }
        else
        {
            // Children are searched depth-first in order and the first match is returned, so a
            // duplicated id resolves to the earliest one visited.
            foreach (PluginWeb_Folder child in folder.Children)
            {
                PluginWeb_Folder match = FolderPathBuilder.FindFolder(child, folderId);
                bool found = match != null;
                if (found)
                {
                    result = match;
                    return result;
                }
            }
            result = notFound;
        }
        return result;
    }
}

/*
 * Exposes folder-selection commands under a fixed namespace string and forwards each call to a
 * delegate field that must be set beforehand. GetFolderSelectionComponentInfo returns the header
 * and button texts and the folder tree to show. The two button methods pass a cancel, or the list
 * of chosen folders, back through their delegates. Folders nest through Children to form a tree of
 * any depth.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands;

internal class FolderSelectionCommands : SharedCommandsBase
{
    public override string CommandsNamespace => "Calbedex.Web.Core.Commands.Plugin.SharedCommands.FolderSelectionCommands";

    /// <summary>
    /// Each delegate must be assigned before its method runs, because invoking an unassigned one
    /// throws NullReferenceException.
    /// </summary>
    public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;
    public Action OnCancelButtonClickedAction;
    public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

    public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
    {
        return GetFolderSelectionComponentInfoFunc();
    }

    public void OnCancelButtonClicked()
    {
        OnCancelButtonClickedAction();
    }

    public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
    {
        OnConfirmButtonClickedAction(selectedFolders);
    }

    public class FolderSelectionComponentInfo
    {
        public string HeaderText;
        public string ConfirmButtonText;
        public string CancelButtonText;

        public List<FolderSelectionFolder> Folders;
    }

    public class FolderSelectionFolder
    {
        /// <summary>
        /// Starts as an empty list, so a leaf folder has no children instead of null.
        /// </summary>
        public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();
        public EntityId? FolderID;
        public string Name;
        public EntityId FileCollectionID;
        public FolderSelectionFileCollectionType FolderFileCollectionType;
        /// <summary>
        /// A nullable bool, so a folder can be selected, unselected or left unset as null.
        /// </summary>
        public bool? Selected;
    }

    public enum FolderSelectionFileCollectionType
    {
        FilesFileArea = 1,
        SharedFileArea = 2,
        PublishedFileArea = 3,
        /// <summary>
        /// Jumps from 3 to 10, so values 4 to 9 have no name.
        /// </summary>
        VersionSet = 10,
    }
}

/*
 * Command set under the "folderSelectionCommands" namespace whose three methods each forward to a
 * delegate field assigned by the owner, plus the folder tree types they exchange. The info
 * delegate supplies the header, the button texts and the folders. The confirm delegate receives
 * the chosen folders. Each delegate must be assigned before its method runs, because invoking an
 * unset one throws NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands;
internal class FolderSelectionCommands : BaseCommands
{
    public override string CommandsNamespace => "folderSelectionCommands";

    public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;
    public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
    {
        return GetFolderSelectionComponentInfoFunc();
    }

    public Action OnCancelButtonClickedAction;
    public void OnCancelButtonClicked()
    {
        OnCancelButtonClickedAction();
    }

    public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;
    public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
    {
        OnConfirmButtonClickedAction(selectedFolders);
    }

    /// <summary>
    /// The numbers are 1 to 3 and then 10, so the default of 0 matches no member.
    /// </summary>
    public enum FolderSelectionFileCollectionType
    {
        FilesFileArea = 1,
        SharedFileArea = 2,
        PublishedFileArea = 3,
        VersionSet = 10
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
        /// Starts as an empty list, so leaf folders have no null Children and callers can add to it
        /// directly.
        /// </summary>
        public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();
        public long? FolderID;
        public string Name;
        public long FileCollectionID;
        public FolderSelectionFileCollectionType FolderFileCollectionType;
        /// <summary>
        /// Nullable, so a folder's selection can be true, false or null.
        /// </summary>
        public bool? Selected;
    }

    
}

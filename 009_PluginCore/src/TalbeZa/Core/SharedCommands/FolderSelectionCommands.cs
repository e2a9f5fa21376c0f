/*
 * Backs a folder selection dialog. The host assigns the three delegate fields, and the public
 * methods only forward to them: one supplies the dialog texts and folder tree, one reports cancel,
 * and one hands back the chosen folders. Folders nest through Children, and each folder is tagged
 * with the kind of file collection it belongs to.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands
{
    internal class FolderSelectionCommands : ServiceCommands
    {
        /// <summary>
        /// Each delegate must be set before its matching method is called, because invoking a null
        /// delegate throws NullReferenceException.
        /// </summary>
        public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;
        public Action OnCancelButtonClickedAction;
        public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

        public override string CommandsNamespace
        {
            get { return "COMMANDS_NAMESPACE"; }
        }

        public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
        {
            return this.GetFolderSelectionComponentInfoFunc();
        }

        public void OnCancelButtonClicked()
        {
            this.OnCancelButtonClickedAction();
        }

        public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
        {
            this.OnConfirmButtonClickedAction(selectedFolders);
        }

        public class FolderSelectionFolder
        {
            public LongId? FolderID;
            public string Name;
            public LongId FileCollectionID;
            public FolderSelectionFileCollectionType FolderFileCollectionType;
            /// <summary>
            /// Nullable, so a folder can be selected, not selected, or left unset.
            /// </summary>
            public bool? Selected;
            /// <summary>
            /// Starts as an empty list, so code walking the tree needs no null check at a leaf.
            /// </summary>
            public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();
        }

        public class FolderSelectionComponentInfo
        {
            public string HeaderText;
            public string ConfirmButtonText;
            public string CancelButtonText;
            public List<FolderSelectionFolder> Folders;
        }

        public enum FolderSelectionFileCollectionType
        {
            FilesFileArea = 1,
            SharedFileArea = 2,
            PublishedFileArea = 3,
            VersionSet = 10,
        }
    }
}

/*
 * Command set behind a folder selection dialog that supplies header and button texts with a folder
 * tree, and forwards cancel and confirm clicks. Each public method only invokes its matching
 * delegate field. The owner must therefore assign GetFolderSelectionComponentInfoFunc,
 * OnCancelButtonClickedAction and OnConfirmButtonClickedAction before the commands are called,
 * because an unset delegate throws NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands
{
    internal class FolderSelectionCommands : CommandBase
    {
        public enum FolderSelectionFileCollectionType
        {
            FilesFileArea = 1,
            SharedFileArea = 2,
            PublishedFileArea = 3,
            VersionSet = 10,
        }

        public class FolderSelectionFolder
        {
            public EntityId? FolderID; 
            public string Name;
            public EntityId FileCollectionID;
            public FolderSelectionFileCollectionType FolderFileCollectionType;
            /// <summary>
            /// Nullable, so a folder can be left unset as well as selected or not.
            /// </summary>
            public bool? Selected;
            /// <summary>
            /// Starts as an empty list, so walking the tree needs no null check on Children.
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

        public override string CommandsNamespace => Resources.GetString(2141057042);

        public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;
        public FolderSelectionComponentInfo GetFolderSelectionComponentInfo() => this.GetFolderSelectionComponentInfoFunc();

        public Action OnCancelButtonClickedAction; 

        public void OnCancelButtonClicked() => this.OnCancelButtonClickedAction();

        public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction; 

        public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders) => this.OnConfirmButtonClickedAction(selectedFolders);
    }
}

/*
 * Connects a folder picker to its owner: each command method calls a delegate field that the owner
 * assigns. One returns the component info, one passes on the back click and one passes on the
 * confirmed folders. The nested types hold the picker's text, its button setup and a tree of
 * folders.
 */
using PluginCore.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    public class FolderSelectionCommands : BaseServiceCommand
    {
        /// <summary>
        /// None of the three delegates is checked, so calling a command before its delegate is
        /// assigned throws NullReferenceException.
        /// </summary>
        public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;
        public Action OnBackButtonClickedAction;
        public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

        public override string CommandsNamespace => nameof(FolderSelectionCommands);

        public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
        {
            return GetFolderSelectionComponentInfoFunc();
        }

        public void OnBackButtonClicked()
        {
            OnBackButtonClickedAction();
        }

        public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
        {
            OnConfirmButtonClickedAction(selectedFolders);
        }

        public class FolderSelectionComponentInfo
        {
            public string HeaderText;
            public string ConfirmButtonText;

            public bool HasBackButton;
            public string BackButtonText;

            public List<FolderSelectionFolder> Folders;
        }

        public class FolderSelectionFolder
        {
            public int ID;
            public string Name;
            public int FileAreaID;
            public FolderFileAreaType FileAreaType;
            public int VersionSetID;
            /// <summary>
            /// Children starts as an empty list, so leaf nodes can be walked without a null check,
            /// unlike Folders above.
            /// </summary>
            public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();
            public bool? Selected;
        }

        public enum FolderFileAreaType
        {
            Files = 1,
            Shared = 2,
            Published = 3,
            VersionSet = 10,
            VersionSetRoot = 11
        }
    }
}

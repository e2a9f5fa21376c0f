/*
 * Serves a folder picker. Each command forwards to a delegate that the owner assigns: one supplies
 * the folder tree and the texts, and the others receive the back click and the confirm click with
 * the chosen folders. The delegates are invoked without null checks, so each must be set before
 * its command is called.
 */
namespace TalbeZa.SharedCommands
{
    using System;
    using System.Collections.Generic;

    public class FolderSelectionCommands : ServiceCommands
    {

        public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;

        public Action OnBackButtonClickedAction;

        public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

        public override string CommandsNamespace
        {
            get
            {
                return StringTable.GetString(659994168);
            }
        }

        public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
        {
            return GetFolderSelectionComponentInfoFunc.Invoke();
        }

        public void OnBackButtonClicked()
        {
            OnBackButtonClickedAction.Invoke();
        }

        public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
        {
            OnConfirmButtonClickedAction.Invoke(selectedFolders);
        }

        public class FolderSelectionFolder
        {
            /// <summary>
            /// Starts as an empty list, so leaf folders have an empty rather than null Children
            /// collection unless the field is reassigned.
            /// </summary>
            public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();

            public int ID;

            public string Name;

            public int FileAreaID;

            public FolderFileAreaType FileAreaType;

            public int VersionSetID;

            /// <summary>
            /// A nullable bool, so a folder can be true, false or null.
            /// </summary>
            public bool? Selected;
        }

        public enum FolderFileAreaType
        {
            /// <summary>
            /// The values are fixed explicitly and skip 4 to 9, so reordering the members does not
            /// change their numbers.
            /// </summary>
            Files = 1,

            Shared = 2,

            Published = 3,

            VersionSet = 10,

            VersionSetRoot = 11
        }

        public class FolderSelectionComponentInfo
        {

            public List<FolderSelectionFolder> Folders;

            public string HeaderText;

            public string ConfirmButtonText;

            public bool HasBackButton;

            public string BackButtonText;
        }
    }
}

using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    /// <summary>
    /// Commands available to the Javascript for choosing a folder
    /// </summary>
    public class FolderSelectionCommands : apu
    {
        public enum FolderFileAreaType
        {
            Files = 1,
            Shared = 2,
            Published = 3,
            VersionSet = 10,
            VersionSetRoot = 11,
        }

        public class FolderSelectionFolder
        {
            public int ID;
            public string Name;

            public int FileAreaID;
            public FolderFileAreaType FileAreaType;
            public int VersionSetID;

            public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();

            public bool? Selected;
        }

        public class FolderSelectionComponentInfo
        {
            public string HeaderText;
            public string ConfirmButtonText;
            public bool HasBackButton;
            public string BackButtonText;

            public List<FolderSelectionFolder> Folders;
        }

        /// <summary>
        /// The namespace used to register the command in JavaScript
        /// </summary>
        public override string CommandsNamespace { get { return "FolderSelectionCommands"; } }

        /// <summary>
        /// Func that retrieves the component info from the host
        /// </summary>
        public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;

        /// <summary>
        /// Command method for JavaScript to get folder selection component info
        /// </summary>
        /// <returns>FolderSelectionComponentInfo</returns>
        public FolderSelectionComponentInfo GetFolderSelectionComponentInfo()
        {
            return GetFolderSelectionComponentInfoFunc();
        }

        /// <summary>
        /// Action that gets called when the back button is clicked
        /// </summary>
        public Action OnBackButtonClickedAction;

        /// <summary>
        /// Command method for JS to call when back button was clicked
        /// </summary>
        public void OnBackButtonClicked()
        {
            OnBackButtonClickedAction();
        }

        /// <summary>
        /// Action that gets called when the confirm button is clicked
        /// </summary>
        public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

        /// <summary>
        /// Command method for JS to call when confirm button was clicked
        /// </summary>
        public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders)
        {
            OnConfirmButtonClickedAction(selectedFolders);
        }
    }
}

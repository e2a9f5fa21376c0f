/*
 * Provides the commands under the "folderSelection" namespace and hands each call to a delegate
 * that the owner assigns. The info getter returns whatever its Func builds. The cancel method and
 * confirm method pass straight through to their actions, and confirm forwards the chosen folders
 * unchanged. A method whose delegate is still null throws NullReferenceException when it is
 * called.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands
{
	internal class FolderSelectionCommands : IServiceCommands
	{
		public enum FolderSelectionFileCollectionType
		{
			FilesFileArea = 1,
			SharedFileArea,
			PublishedFileArea,
			/// <summary>
			/// VersionSet jumps to 10, while the other members run 1 to 3.
			/// </summary>
			VersionSet = 10
		}

		public class FolderSelectionFolder
		{
			public EntityId? FolderID;

			public string Name;

			public EntityId FileCollectionID;

			public FolderSelectionFileCollectionType FolderFileCollectionType;

			/// <summary>
			/// Nullable, so a folder can carry null as well as true or false.
			/// </summary>
			public bool? Selected;

			/// <summary>
			/// Starts as an empty list, so a leaf folder has no null Children.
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

		/// <summary>
		/// The method below returns exactly what this Func builds.
		/// </summary>
		public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;

		public Action OnCancelButtonClickedAction;

		public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

		public override string CommandsNamespace => "folderSelection";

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
	}
}

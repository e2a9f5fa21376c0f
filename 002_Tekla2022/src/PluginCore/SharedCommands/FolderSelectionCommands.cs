/*
 * Serves a folder-picker view under PluginFolderSelectionCommands. Each command method just
 * invokes a delegate that the owner must assign first. A call made while its delegate is still
 * null throws NullReferenceException. The folder data is a tree: each folder lists its children
 * and a nullable selection flag. The confirm delegate receives the selected folders.
 */
using TalbeZa.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
  public class FolderSelectionCommands : CommandBase
  {

    public override string CommandsNamespace => "PluginFolderSelectionCommands";

    /// <summary>
    /// Provides the header, button texts and folder tree on request. This must be set before
    /// GetFolderSelectionComponentInfo is called.
    /// </summary>
    public Func<FolderSelectionComponentInfo> GetFolderSelectionComponentInfoFunc;

    public FolderSelectionComponentInfo GetFolderSelectionComponentInfo() => GetFolderSelectionComponentInfoFunc();

    public Action OnBackButtonClickedAction;

    public void OnBackButtonClicked() => OnBackButtonClickedAction();

    public Action<List<FolderSelectionFolder>> OnConfirmButtonClickedAction;

    public void OnConfirmButtonClicked(List<FolderSelectionFolder> selectedFolders) => OnConfirmButtonClickedAction(selectedFolders);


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
      /// <summary>
      /// Nullable, so a folder can be true, false or null. Consumers must handle all three values.
      /// </summary>
      public bool? Selected;
      /// <summary>
      /// Starts as an empty list rather than null, so leaf folders can be walked without a null
      /// check.
      /// </summary>
      public List<FolderSelectionFolder> Children = new List<FolderSelectionFolder>();
    }

    public class FolderSelectionComponentInfo
    {
      public string HeaderText;
      public string ConfirmButtonText;
      public bool HasBackButton;
      public string BackButtonText;
      public List<FolderSelectionFolder> Folders;
    }
  }
}

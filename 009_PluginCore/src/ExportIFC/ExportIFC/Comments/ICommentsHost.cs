using PluginCore.Shared.Interfaces;

/// <summary>
/// The host of the comment page's commands (PluginCore.Comments.CommentServiceCommands): it shows a comment,
/// opens the page to add one and refreshes the window that opened the page when the page closes.
/// </summary>
internal interface ICommentsHost : IHost
{
    void ShowComment(int commentId);

    void CreateComment();

    void NotifyParentRefreshOnClose();
}

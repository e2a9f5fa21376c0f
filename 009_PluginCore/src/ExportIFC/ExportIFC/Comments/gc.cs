using PluginCore.Shared.Interfaces;

/// <summary>
/// The host of the comment page's commands (PluginCore.Comments.CommentServiceCommands): it shows a comment (ccp),
/// opens the page to add one (ccr) and refreshes the window that opened the page when the page closes (ccq).
/// </summary>
internal interface gc : IHost
{
    void ccp(int commentId);

    void ccr();

    void ccq();
}

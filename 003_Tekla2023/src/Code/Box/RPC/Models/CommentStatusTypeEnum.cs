/*
 * Comment state: open is 0 and the default, closed is 1.
 */
namespace PluginCore.RPC
{
    public enum CommentStatusTypeEnum
    {
        open = 0,
        closed = 1
    }

}

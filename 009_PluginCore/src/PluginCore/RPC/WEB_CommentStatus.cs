using System.Reflection;

namespace PluginCore.RPC
{
    /// <summary>The status of a Box comment as the web page shows it (same values as CommentStatusTypeEnum).</summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum WEB_CommentStatus
    {
        open = 0,
        closed = 1
    }
}

/*
 * Client side of the comment service, identified by a namespace key looked up from the string
 * table.
 */
#pragma warning disable CS1591

namespace PluginCore.Comments
{
    internal class CommentClientService : PluginCore.Shared.Services.BaseClientService
    {
        public override string ClientServiceNamespace
        {
            get
            {
                return StringTable.GetString(659984367);
            }
        }
    }
}
#pragma warning restore CS1591

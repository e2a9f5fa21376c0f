using PluginCore.Shared.Services;

namespace PluginCore.Comments
{
    /// <summary>
    /// The CommentClientService class is used within host applications and JavaScript
    /// </summary>
    internal class CommentClientService : BaseClientService
    {
        /// <summary>
        /// The ClientServiceNamespace
        /// </summary>
        public override string ClientServiceNamespace { get { return "CommentClientService"; } }
    }
}

using Calbedex.Plugins.Core.Shared.Services;

namespace Calbedex.Plugins.Core.Comments
{
    /// <summary>
    /// Exposes the window commands for javascript calls
    /// </summary>
    internal class CommentClientService : BaseClientService
    {
        public override string ClientServiceNamespace => "comment";

    }
}

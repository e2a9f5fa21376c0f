/*
 * A client service that differs from its base class only in its namespace key, the literal class
 * name.
 */
using Calbedex.Plugins.Core.Shared.Services;

namespace Calbedex.Plugins.Core.Comments
{
	class CommentClientService : BaseClientService
	{
		public override string ClientServiceNamespace => nameof(CommentClientService);
	}
}

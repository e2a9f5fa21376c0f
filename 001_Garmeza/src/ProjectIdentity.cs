/*
 * Request base typed with LanguageModel, carrying a long project id.
 */
using System.Web;

internal sealed class ProjectIdentity:RequestBase<LanguageModel>
{
	public long ProjectID;
}

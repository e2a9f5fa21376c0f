/*
 * RequestBase over kf that adds a numeric project ID.
 */
using System.Web;

internal sealed class ProjectIdentityRecord:RequestBase<kf>
{
	public long ProjectID;
}

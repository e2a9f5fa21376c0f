/*
 * Same shape as ProjectIdentity, but typed with ProjectIdentityResponse.
 */
using System.Web;

internal sealed class ProjectIdentityRecord:RequestBase<ProjectIdentityResponse>
{
	public long ProjectID;
}

/*
 * Listing state with the latest project id and the time a project was last opened; both are
 * nullable, so either may be absent.
 */
using System;
using System.Web;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;
using System.Diagnostics.Eventing.Reader;
using Calbedex.Plugins.Core.Config;

internal sealed class RecentProjectsState:ListingBase
{
	public System.Nullable<long> LatestProjectID;
	public System.Nullable<System.DateTime> LastLogProjectOpen;
}

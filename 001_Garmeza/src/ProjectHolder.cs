/*
 * Listing result that holds one UserProfile in a field named Project.
 */
using System.Web;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;

internal sealed class ProjectHolder:ListingBase
{
	public UserProfile Project;
}

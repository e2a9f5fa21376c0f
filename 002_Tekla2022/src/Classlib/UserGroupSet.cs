/*
 * Request type that carries a settable list of identified user groups, with no checks.
 */
using System.Collections.Generic;

internal sealed class UserGroupSet : FileRequestBase
{
	private List<IdentifiedItem> userGroups;

	public List<IdentifiedItem> UserGroups
	{
		get
		{
			return userGroups;
		}
		set
		{
			userGroups = value;
		}
	}
}

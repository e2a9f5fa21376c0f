/*
 * Authentication kinds numbered from 1, so default(AuthType) is 0, which names no member.
 */
using System.Web;

internal enum AuthType
{
	NordeBexAuth=1,
	ServiceToken=2
}

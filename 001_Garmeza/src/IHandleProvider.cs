/*
 * Hands out an IRecyclable handle through a single GetHandle call.
 */
using System.Web;

internal interface IHandleProvider
{
	IRecyclable GetHandle();
}

/*
 * Single Reset operation, which IResettableValue combines with IRecyclable.
 */
using System.Web;

internal interface IResettable
{
	void Reset();
}

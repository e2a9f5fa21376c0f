/*
 * Handle that yields a value, can be recycled and reports whether it has been recycled.
 */
using System.Web;

internal interface IRecyclable
{
	bool IsRecycled();
	object GetValue();
	void Recycle();
}

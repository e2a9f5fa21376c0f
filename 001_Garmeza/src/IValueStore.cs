/*
 * Pool-style store in which Rent takes out an object and Return hands one back.
 */
using System.Web;

internal interface IValueStore
{
	object Rent();
	void Return(object value);
}

/*
 * Converts a T to text, and converts an object back into a T.
 */
using System.Web;

internal interface IStringConverter<T>
{
	string ConvertToText(T value);
	T ConvertNullToEmpty(object value);
}

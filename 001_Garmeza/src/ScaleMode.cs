/*
 * Three scaling modes with implicit values 0, 1 and 2, so Letterbox is the default.
 */
using System.Web;

internal enum ScaleMode
{
	Letterbox,
	Fill,
	Fixed,
}

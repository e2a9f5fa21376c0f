/*
 * Class or enum kind, with Class as the zero default.
 */
using System;
using System.Web;

internal enum TypeKind
{
	Class=0,
	Enum=1,
}

/*
 * Version key, equatable to other IVersionKey values, with a name, aliases, a parent, a source key
 * and a read-only flag.
 */
using System;
using System.Collections.Generic;
using System.Web;

internal interface IVersionKey:System.IEquatable<IVersionKey>
{
	string Name();
	System.Collections.Generic.IReadOnlyList<string> Aliases();
	IVersionKey GetParent();
	IVersionKey Source();
	bool IsReadOnly();
}

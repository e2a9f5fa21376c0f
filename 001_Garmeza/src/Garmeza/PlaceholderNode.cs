/*
 * Fixed NamedItem whose name is a resource string, with no aliases and not read-only. It is its
 * own parent, and Source wraps itself and a fresh ChildNode in a CompositeChoice.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal sealed class PlaceholderNode : NamedItem
{
	public sealed override string Name()
	{
		return ResourceStrings.LookupString(-337291107);
	}

	public sealed override IReadOnlyList<string> Aliases()
	{
		// A new empty list is built on each call.
		return new List<string>();
	}

	public sealed override IVersionKey GetParent()
	{
		return this;
	}

	public sealed override IVersionKey Source()
	{
		IVersionKey[] keys = new IVersionKey[2];
		keys[0] = this;
		keys[1] = new ChildNode();
		CompositeChoice choice = new CompositeChoice(keys);
		return choice;
	}

	public sealed override bool IsReadOnly()
	{
		return false;
	}
}

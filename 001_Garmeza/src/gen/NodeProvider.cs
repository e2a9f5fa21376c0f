/*
 * Named item that reports a resource-table name, an empty alias list and writable status, and acts
 * as its own parent; its source is a composite choice between itself and a child node.
 */
using System.Collections.Generic;

internal sealed class NodeProvider : NamedItem
{
	public sealed override string Name()
	{
		return ResourceStrings.LookupString(-337299650);
	}

	public sealed override IReadOnlyList<string> Aliases()
	{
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
		// Each call builds a new ChildNode and a new CompositeChoice; nothing is cached between
		// calls.
		return new CompositeChoice(keys);
	}

	public sealed override bool IsReadOnly()
	{
		return false;
	}
}

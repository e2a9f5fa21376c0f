/*
 * Defines ItemNode, a NamedItem whose only alias is its pooled name; it is its own parent, is
 * never read-only, and its Source() combines itself with a new ChildNode.
 */
using System.Collections.Generic;

internal sealed class ItemNode : NamedItem
{
	public sealed override string Name() { return StringPool.GetString(744458756); }
	public sealed override IReadOnlyList<string> Aliases()
	{
		var ret = new List<string>();
		ret.Add(Name());
		return ret;
	}
	public sealed override IVersionKey GetParent() { return this; }
	public sealed override IVersionKey Source()
	{
		var l = new IVersionKey[2];
		l[0] = this;
		l[1] = new ChildNode();
		CompositeItem gi = new CompositeItem(l);
		return gi;
	}
	public sealed override bool IsReadOnly()
	{
		return false;
	}
}

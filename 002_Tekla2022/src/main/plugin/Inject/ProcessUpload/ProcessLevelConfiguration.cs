using System.Collections.Generic;

internal sealed class ItemNode : NamedEntity
{
	public sealed override string GetVersion() { return StringPool.GetString(744458756); }
	public sealed override IReadOnlyList<string> GetTags()
	{
		var ret = new List<string>();
		ret.Add(GetVersion());
		return ret;
	}
	public sealed override IVersionToken Next() { return this; }
	public sealed override IVersionToken CreateWithValue()
	{
		var l = new IVersionToken[2];
		l[0] = this;
		l[1] = new LeafNode();
		CompositeItem gi = new CompositeItem(l);
		return gi;
	}
	public sealed override bool IsNewer()
	{
		return false;
	}
}

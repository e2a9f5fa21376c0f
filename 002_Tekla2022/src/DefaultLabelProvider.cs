using System.Runtime.CompilerServices;

internal sealed class DefaultLabelProvider : XmlElementBase
{
	[SpecialName]
	public override string GetLabel()
	{
		return StringPool.GetString(744388599);
	}
}

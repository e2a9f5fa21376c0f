/*
 * Supplies this element type's XML name, looked up from the string pool.
 */
using System.Runtime.CompilerServices;

internal sealed class DefaultLabelProvider : XmlElementBase
{
	[SpecialName]
	public override string GetElementName()
	{
		return StringPool.GetString(744388599);
	}
}

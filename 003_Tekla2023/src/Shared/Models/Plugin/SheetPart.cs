/// <summary>
/// One part placed on a <see cref="Sheet"/> (see Sheet.GetParts).
/// </summary>
public sealed class SheetPart
{
}

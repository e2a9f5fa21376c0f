/// <summary>
/// Base of the formatters that write the label of a list property.
/// </summary>
internal abstract class ListFormatterBase
{
}

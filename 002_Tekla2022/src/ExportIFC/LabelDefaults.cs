/// <summary>
/// Holds one static default text, read from the shared string pool when the type is initialized.
/// </summary>
internal sealed class LabelDefaults : ContextException
{
	private static readonly string defaultText = StringPool.GetString(744450891);
}

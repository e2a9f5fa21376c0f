/// <summary>
/// Holds one static text read from the string pool by its numeric key.
/// </summary>
internal sealed class DefaultProvider : ContextException
{
	private static readonly string defaultText = StringPool.GetString(744451225);
}

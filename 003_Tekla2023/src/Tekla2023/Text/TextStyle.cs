/// <summary>
/// The style that a text of an <see cref="ITextBuffer"/> is formatted in (see ITextBuffer.TryFormat).
/// </summary>
internal sealed class TextStyle
{
}

/// <summary>
/// String validator with a private check that the value contains no control character, as judged by
/// TextHelper.HasControlChar.
/// </summary>
internal sealed class StringProcessor : EntityValidator2<string>
{
    private bool IsFreeOfControlChars(string value)
    {
        return !TextHelper.HasControlChar(value);
    }
}

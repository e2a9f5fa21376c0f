internal sealed class StringProcessor : ValidatorBase2<string>
{
    private bool IsFreeOfControlChars(string value)
    {
        return !TextHelper.HasControlChar(value);
    }
}

/// <summary>
/// Validates BoxItem values with a private check that ignores the item and returns
/// Flags2.IsEnabled().
/// </summary>
internal sealed class BoxItemFilter : BaseValidator<BoxItem>
{
    private bool IsEnabled(BoxItem item)
    {
        return Flags2.IsEnabled();
    }
}

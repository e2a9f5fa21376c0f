/// <summary>
/// Declares nothing of its own; all its behaviour comes from BaseValidator over zk.
/// </summary>
internal sealed class ItemValidator :
    BaseValidator<
        zk>
{
}

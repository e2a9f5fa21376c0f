namespace a
{
    /// <summary>
    /// The one that opens the choice dialog (ChoiceDialog): the dialog keeps it as its owner and calls nothing on it.
    /// </summary>
    public sealed class ChoiceDialogOwner
    {
    }
}

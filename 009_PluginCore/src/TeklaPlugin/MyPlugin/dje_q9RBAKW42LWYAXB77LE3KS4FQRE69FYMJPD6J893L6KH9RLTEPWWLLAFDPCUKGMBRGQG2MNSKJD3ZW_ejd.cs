namespace a
{
    /// <summary>
    /// The one that opens the choice dialog (ChoiceDialog): the dialog keeps it as its owner and calls nothing on it.
    /// </summary>
    public sealed class dje_q9RBAKW42LWYAXB77LE3KS4FQRE69FYMJPD6J893L6KH9RLTEPWWLLAFDPCUKGMBRGQG2MNSKJD3ZW_ejd
    {
    }
}

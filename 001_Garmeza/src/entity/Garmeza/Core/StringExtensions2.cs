/// <summary>
/// Builds a field's display text from the prefix and name, plus a resource suffix when the field is
/// hidden, and wraps the whole text in two resource strings for key fields.
/// </summary>
internal static class StringExtensions2
{
    public static string Decorate(this FieldDescriptor field, string prefix)
    {
        string text = prefix + field.Name + (field.IsHidden ? ResourceStrings.LookupString(-337311516) : string.Empty);
        if (!field.IsKey)
        {
            return text;
        }
        return ResourceStrings.LookupString(-337284701) + text + ResourceStrings.LookupString(-337310613);
    }
}

/// <summary>
/// Four instance methods all forward to the same static ToCamelCase, so they always return
/// identical results. ToCamelCase lowers only the first character, and leaves the text unchanged
/// when its second character is already uppercase.
/// </summary>
internal sealed class CamelCaseHelper
{
    public string
    ToCamelCaseByRule(
        string text)
    {
        return
            ToCamelCase(
                text);
    }

    public string
    ToCamelCaseForward(
        string text)
    {
        return
            ToCamelCase(
                text);
    }

    public string
    ToCamelCaseAlt(
        string text)
    {
        return
            ToCamelCase(
                text);
    }

    public string
    ToCamelCaseDefault(
        string text)
    {
        return
            ToCamelCase(
                text);
    }

    public static string
    ToCamelCase(
        string text)
    {
        if (
            string.IsNullOrEmpty(
                text))
        {
            return text;
        }

        // Single characters and leading acronyms stay as they are: "A" and "ID" come back
        // unchanged, while "Name" becomes "name".
        if (text.Length <= 1 ||
            char.IsUpper(
                text,
                1))
        {
            return text;
        }

        // string.ToLower() uses the current culture's casing rules, so the first letter is lowered
        // by those rules.
        return
            text.Substring(0, 1)
                .ToLower() +
            text.Substring(
                1);
    }
}

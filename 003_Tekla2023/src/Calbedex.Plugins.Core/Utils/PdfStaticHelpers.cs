/*
 * Detects and rewrites marker keywords and split line elements in text. Sanitize applies
 * ReplacePairs in array order and then joins adjacent line elements. IsSafeText returns true
 * exactly when neither of those steps would find anything to change.
 */
using System.Collections.Generic;
using System.Security;
using System.Text.RegularExpressions;

internal sealed class TextSanitizer
{
    private static readonly KeyValuePair<string, string>[] ReplacePairs = new[]
        {
            new KeyValuePair<string, string>("typewriterLowLanguage", "typewriterLow"),
            new KeyValuePair<string, string>("typewriterLowLanguage", "typewriterLow"),
            new KeyValuePair<string, string>("typewriterDefaultLanguage", "typewriterDefault"),
            new KeyValuePair<string, string>("typewriterDefaultLanguage", "typewriterDefault"),
            new KeyValuePair<string, string>("typewriterLowLanguage", "typewriterLowerCase"),
            new KeyValuePair<string, string>("typewriterLowSpaces", string.Empty),
            new KeyValuePair<string, string>("typewriterDefaultSpaces", string.Empty),
            new KeyValuePair<string, string>("typewriterLowSpaceCharacterIndependelly", string.Empty),
            new KeyValuePair<string, string>("typewriterDefaultSpaceCharacterIndependelly", string.Empty),
            new KeyValuePair<string, string>("typewriterLowSpaceCharacterIndependelly", string.Empty)
        };

    public static bool IsSafeText(string partialResult)
    {
        foreach (var pair in ReplacePairs)
        {
            // Contains on a null partialResult throws, whereas Sanitize returns null.
            if (partialResult.Contains(pair.Key))
                return false;
        }

        // Matches a closing line tag, then one or more CR, LF or space characters, then an opening
        // line tag.
        var pattern = @"\<\/line\>[\r\n ]+\<line\>";

        return !Regex.IsMatch(partialResult, pattern);
    }

    public static string Sanitize(string partialResult, string languageCode)
    {
        if (partialResult == null)
            return partialResult;

        foreach (var pair in ReplacePairs)
        {
            var value = pair.Value;
            // With a language code, each pair whose value is "typewriterLow" substitutes that code
            // instead; for example "de" turns "typewriterLowLanguage" into "de".
            if (languageCode != null)
                if (value == "typewriterLow")
                    value = languageCode;
            var key = pair.Key;
            partialResult = partialResult.Replace(key, value);
        }
        var pattern = @"\<\/line\>[\r\n ]+\<line\>";
        // Removing each match merges "</line>\n <line>", so two consecutive line elements become
        // one.
        return Regex.Replace(partialResult, pattern, string.Empty);
    }

    public static string GetPlaceholder()
    {
        return "Lorem Ipsum 1234567890 !@#$%^&*";
    }

    public static string EscapeXml(string text)
    {
        var unescapedString = text;
        // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with XML entities.
        return SecurityElement.Escape(unescapedString);
    }
}

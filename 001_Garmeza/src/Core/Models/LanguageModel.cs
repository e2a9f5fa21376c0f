/*
 * Listing response with a language id, a value and a string translations dictionary.
 */
using System.Collections.Generic;

internal sealed class LanguageModel : ListingBase {
    public string LanguageID;
    public string LanguageValue;
    public Dictionary<string, string> Translations;
}

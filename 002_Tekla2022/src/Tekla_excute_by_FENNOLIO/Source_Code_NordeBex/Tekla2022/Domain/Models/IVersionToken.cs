using System.Collections.Generic;

/// <summary>
/// A token of a composed name or version (a plain name, a composite of tokens, a leaf marker):
/// its text, its tags, and the tokens derived from it.
/// </summary>
internal interface IVersionToken
{
    string GetVersion();

    IReadOnlyList<string> GetTags();

    /// <summary>The token without its leaf markers.</summary>
    IVersionToken Next();

    /// <summary>The token with a leaf marker added.</summary>
    IVersionToken CreateWithValue();

    /// <summary>Whether the token carries a leaf marker.</summary>
    bool IsNewer();
}

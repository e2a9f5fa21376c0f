/*
 * Holds a table of keys and their replacement texts, and uses it to find or rewrite keys inside
 * text. LoadReplacements builds the table from pairs, and ApplyReplacements and the two key tests
 * then read it. prefix and suffix come from StringTable, and separator is empty.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class TextReplacer
{
    private string label;

    private readonly string baseName;

    private readonly string prefix = StringTable.GetString(-260620267);

    private readonly string suffix = StringTable.GetString(-260620283);

    private readonly string separator = string.Empty;

    public Dictionary<string, string> replacements = new Dictionary<string, string>();

    public bool isPrimary = false;

    public bool isSecondary = false;

    public bool isDefault = false;

    public string firstText = null;

    public string secondText = null;

    public TextReplacer()
    {
        baseName = null;
    }

    public string GetPrefix()
    {
        return prefix;
    }

    public string GetSuffix()
    {
        return suffix;
    }

    public string GetSeparator()
    {
        return separator;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetBaseName()
    {
        return baseName;
    }

    public void LoadReplacements(List<global::System.Tuple<string, string>> pairs)
    {
        // When a key repeats, its first value wins. For example, pairs (a,x), (a,y), (b,z) give
        // {a: x, b: z}.
        replacements = pairs.ToLookup((global::System.Tuple<string, string> pair) => pair.Item1, (global::System.Tuple<string, string> pair) => pair.Item2).ToDictionary((global::System.Linq.IGrouping<string, string> group) => group.Key, (global::System.Linq.IGrouping<string, string> group) => group.First());
    }

    public string ApplyReplacements(string input)
    {
        foreach (global::System.Collections.Generic.KeyValuePair<string, string> item in replacements)
        {
            if (!input.Contains(item.Key))
            {
                continue;
            }
            // Only the first matching key in dictionary enumeration order is applied. Text before
            // that key's first occurrence is dropped, and every occurrence is then replaced by its
            // value, the prefix, a table string and the key itself.
            string text = input.Substring(input.IndexOf(item.Key));
            input = text;
            return input.Replace(item.Key, item.Value + GetPrefix() + StringTable.GetString(-260688655) + item.Key);
        }
        return input;
    }

    public bool ContainsKeyIn(string text)
    {
        // With an empty table, both this test and StartsWithKey return false.
        return replacements.Any((KeyValuePair<string, string> entry) => text.Contains(entry.Key));
    }

    public bool StartsWithKey(string text)
    {
        return replacements.Any((KeyValuePair<string, string> entry) => text.StartsWith(entry.Key));
    }
}

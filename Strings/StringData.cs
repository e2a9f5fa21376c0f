// The texts of the obfuscator's string tables. The obfuscator replaced each string literal with a
// call that takes one int id; the ids of all tables don't overlap, so one data file, strings.tsv
// (embedded in the program), holds every text as "id<TAB>text", with \t, \n, \r and \\ escaped.
using System.Collections.Generic;
using System.IO;
using System.Text;

internal static class StringData
{
    private static Dictionary<int, string> texts;

    internal static string Text(int id)
    {
        if (texts == null)
        {
            texts = Load();
        }
        string text;
        return texts.TryGetValue(id, out text) ? text : string.Empty;
    }

    private static Dictionary<int, string> Load()
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        using (Stream stream = typeof(StringData).Assembly.GetManifestResourceStream("strings.tsv"))
        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                int id;
                if (tab > 0 && int.TryParse(line.Substring(0, tab), out id))
                {
                    result[id] = Unescape(line.Substring(tab + 1));
                }
            }
        }
        return result;
    }

    private static string Unescape(string value)
    {
        if (value.IndexOf('\\') < 0)
        {
            return value;
        }
        StringBuilder builder = new StringBuilder(value.Length);
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            if (c == '\\' && i + 1 < value.Length)
            {
                char next = value[++i];
                builder.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
            }
            else
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }
}

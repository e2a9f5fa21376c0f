/*
 * Concatenates each row's mnd(indent) output, each followed by a string-table suffix; an empty
 * list gives an empty string.
 */
using System.Collections.Generic;

internal sealed class ReportRowList : List<Path2>
{
    public string JoinItems(int indent)
    {
        var s = string.Empty;
        foreach (var docNumbering in this)
        {
            s += docNumbering.mnd(indent) + StringTable.GetString(-260688042);
        }

        return s;
    }
}

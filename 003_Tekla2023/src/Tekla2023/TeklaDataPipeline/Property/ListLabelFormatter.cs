/*
 * Formats a label followed by its ids, joined by a separator and enclosed in delimiters taken from
 * StringTable.
 */
using System.Collections.Generic;

internal sealed class ListLabelFormatter : ListFormatterBase
{
    private static string FormatWithIds(string label, List<long> ids)
    {
        string idList = StringTable.Get(-260653751) + string.Join<long>(StringTable.Get(-260696872), ids) + StringTable.Get(-260693922);
        return label + StringTable.Get(-260688065) + idList;
    }
}

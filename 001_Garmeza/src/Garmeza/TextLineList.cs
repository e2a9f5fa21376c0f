/*
 * List of RecordList whose Render joins each record's values at the given level and puts a
 * separator string after every record, the last one included. An empty list renders as an empty
 * string.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

[SchemaVersion(1)]
[Payload(new byte[] { 0, 1 })]
internal sealed class TextLineList : List<RecordList>
{
	public string Render(int level)
	{
		RecordList current = default(RecordList);
		string text = string.Empty;
		foreach (RecordList record in this)
		{
			current = record;
			text = text + current.JoinValues(level) + ResourceStrings.LookupString(-337367624);
		}
		return text;
	}
}

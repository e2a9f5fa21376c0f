/*
 * Keeps two reusable lists, records and segments, which Serialize hands to bp.cgj together with
 * the caller's groups, writer and flag. Reset empties both lists, and the list instances stay the
 * same.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

[SchemaVersion(1)]
[Payload(0)]
internal sealed class DataBuffer
{
	internal readonly List<ok> records;

	internal readonly List<TreeNode> segments;

	public DataBuffer()
	{
		records = new List<ok>();
		segments = new List<TreeNode>();
	}

	public void Reset()
	{
		records.Clear();
		segments.Clear();
	}

	public void Serialize(GroupList groups, apw writer, bool flag)
	{
		bp.cgj(groups, writer, flag, records, segments);
	}
}

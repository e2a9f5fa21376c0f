/*
 * List of 2D vectors that can render all of its coordinates as one string at a chosen precision.
 */
using System.Collections.Generic;

// 坐标列表
internal sealed class EntryList : List<Vector2D>
{
    // 按指定精度拼接所有坐标
    public string JoinEntries(int precision)
    {
        // Every entry, the last one included, is followed by the pooled separator; an empty list
        // gives an empty string.
        string result = string.Empty;
        foreach (Vector2D entry in this)
        {
            result = result + entry.FormatCoordinates(precision) + StringPool.GetString(744417011);
        }
        return result;
    }
}

/*
 * Builds rows of tab-separated text. Write overloads append values to a current line, each
 * followed by a tab, and CommitRow or InsertRow move that line into the row list. Numbers are
 * written as their bit patterns through table format strings, and collections as a count followed
 * by their items, so a reader must take values in the same order. Save and Restore set the current
 * line aside and bring it back. FilterRows drops rows matching table markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class TabWriter
{
    private readonly StringBuilder _line = new StringBuilder();
    private string _saved = string.Empty;
    private readonly List<string> _rows = new List<string>();

    public TabWriter()
    {
    }

    public TabWriter Write(string value)
    {
        _line.Append(value).Append('\t');
        return this;
    }

    public TabWriter Write(float value)
    {
        // The float's IEEE 754 bits are reinterpreted as an int so the exact value survives
        // formatting; for example, 1.0f becomes 0x3F800000.
        int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(StringTable.GetString(-260606775));
        Write(text);
        return this;
    }

    public TabWriter Write(double value)
    {
        // Doubles are narrowed to float first, so precision beyond about seven significant digits
        // is lost.
        Write((float)value);
        return this;
    }

    public TabWriter Write(int value)
    {
        // Passing an int through its bytes leaves the value unchanged; it then shares the float
        // path's format string.
        int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(StringTable.GetString(-260606775));
        Write(text);
        return this;
    }

    public TabWriter Write(uint value)
    {
        uint bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(StringTable.GetString(-260606775));
        Write(text);
        return this;
    }

    public TabWriter Write(ushort value)
    {
        ushort bits = BitConverter.ToUInt16(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(StringTable.GetString(-260606730));
        Write(text);
        return this;
    }

    public TabWriter Write(bool value)
    {
        string text = value ? StringTable.GetString(-260655267) : StringTable.GetString(-260655291);
        Write(text);
        return this;
    }

    public TabWriter Write(Point2D point)
    {
        Write(point.X);
        Write(point.Y);
        return this;
    }

    public TabWriter Write(AffineTransform transform)
    {
        Write(transform.GetM11());
        Write(transform.GetM12());
        Write(transform.GetM21());
        Write(transform.GetM22());
        Write(transform.GetDx());
        Write(transform.GetDy());
        return this;
    }

    public TabWriter Write(byte[] data)
    {
        string text = Convert.ToBase64String(data);
        Write(text);
        return this;
    }

    private TabWriter WriteList<T>(List<T> items, Func<T, TabWriter> write)
    {
        // The count comes before the items so a reader knows how many follow. Nested lists recurse
        // through the matching overload, which writes a count at each level.
        Write(items.Count);
        foreach (T item in items)
        {
            write(item);
        }

        return this;
    }

    public TabWriter Write(List<Point2D> items)
    {
        return WriteList<Point2D>(items, Write);
    }

    public TabWriter Write(List<string> items)
    {
        return WriteList<string>(items, Write);
    }

    public TabWriter Write(List<uint> items)
    {
        return WriteList<uint>(items, Write);
    }

    public TabWriter Write(List<ushort> items)
    {
        return WriteList<ushort>(items, Write);
    }

    public TabWriter Write(List<int> items)
    {
        return WriteList<int>(items, Write);
    }

    private TabWriter WriteDictionary<TKey, TValue>(Dictionary<TKey, TValue> items, Func<TKey, TabWriter> writeKey, Func<TValue, TabWriter> writeValue)
    {
        // The count written is keys plus values, twice the entry count: 3 pairs write 6, then six
        // strings.
        Write(items.Count * 2);
        foreach (KeyValuePair<TKey, TValue> pair in items)
        {
            writeKey(pair.Key);
            writeValue(pair.Value);
        }

        return this;
    }

    public TabWriter Write(Dictionary<string, string> items)
    {
        return WriteDictionary<string, string>(items, Write, Write);
    }

    public TabWriter Write(List<List<int>> items)
    {
        return WriteList<List<int>>(items, Write);
    }

    public TabWriter Write(List<List<Point2D>> items)
    {
        return WriteList<List<Point2D>>(items, Write);
    }

    public TabWriter Write(List<List<List<Point2D>>> items)
    {
        return WriteList<List<List<Point2D>>>(items, Write);
    }

    public TabWriter CommitRow()
    {
        // TrimEnd removes the trailing tab along with any other trailing whitespace in the last
        // value. InsertRow does not trim, so its rows keep the trailing tab.
        _rows.Add(_line.ToString().TrimEnd());
        _line.Clear();
        return this;
    }

    public TabWriter InsertRow(int index)
    {
        // The index must lie between 0 and the row count, or List.Insert throws
        // ArgumentOutOfRangeException.
        _rows.Insert(index, _line.ToString());
        _line.Clear();
        return this;
    }

    public List<string> GetRows()
    {
        return _rows;
    }

    public TabWriter Save()
    {
        // Only one line can be set aside at a time; a second Save overwrites the first.
        _saved = _line.ToString();
        _line.Clear();
        return this;
    }

    public TabWriter Restore()
    {
        // Anything written since Save is discarded, and the saved copy is cleared, so a second
        // Restore yields an empty line.
        _line.Clear();
        _line.Append(_saved);
        _saved = string.Empty;
        return this;
    }

    public TabWriter Reset()
    {
        _line.Clear();
        return this;
    }

    public void FilterRows()
    {
        // Keeps only rows that contain none of the first table string and start with none of the
        // other three.
        List<string> kept = _rows.Where(row =>
            !row.Contains(StringTable.GetString(-260606658))
            && !row.StartsWith(StringTable.GetString(-260606678))
            && !row.StartsWith(StringTable.GetString(-260606762))
            && !row.StartsWith(StringTable.GetString(-260606782))).ToList();
        _rows.Clear();
        _rows.AddRange(kept);
    }
}

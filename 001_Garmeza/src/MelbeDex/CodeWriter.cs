/*
 * Builds a list of tab-separated text lines from typed values. Each Append method turns one value
 * into a token followed by a tab in the current line buffer, and EndLine or InsertLine moves that
 * buffer into the line list. Lists and dictionaries are written as a count token followed by their
 * items, so nested lists carry one count per level. Stash and Restore set one partial line aside
 * while another is built, and FilterLines drops lines by their content once writing is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class CodeWriter {
    private readonly StringBuilder line = new StringBuilder();
    /// <summary>
    /// Holds at most one set-aside partial line, so a second Stash before a Restore overwrites the
    /// first.
    /// </summary>
    private string stashed = string.Empty;
    private readonly List<string> lines = new List<string>();

    public CodeWriter() {
    }

    public CodeWriter Append4(string value) {
        line.Append(value).Append('\t');
        return this;
    }

    public CodeWriter Append6(float value) {
        // Reinterprets the float's bits as an int, so the token carries the exact bit pattern
        // rather than a rounded decimal; 1.0f, for example, becomes the int 1065353216 before it
        // is formatted.
        int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(ResourceStrings.LookupString(-337285166));
        Append4(text);
        return this;
    }

    public CodeWriter Append7(double value) {
        // Narrowing to float first means any precision beyond single precision is lost in the
        // output.
        Append6((float)value);
        return this;
    }

    public CodeWriter Append5(int value) {
        // The byte round trip yields the same int, which is then formatted with the same format
        // string as float bits.
        int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(ResourceStrings.LookupString(-337285166));
        Append4(text);
        return this;
    }

    public CodeWriter Append3(uint value) {
        uint bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(ResourceStrings.LookupString(-337285166));
        Append4(text);
        return this;
    }

    public CodeWriter Append2(ushort value) {
        ushort bits = BitConverter.ToUInt16(BitConverter.GetBytes(value), 0);
        string text = bits.ToString(ResourceStrings.LookupString(-337285173));
        Append4(text);
        return this;
    }

    public CodeWriter Append10(bool value) {
        string text = value
            ? ResourceStrings.LookupString(-337334861)
            : ResourceStrings.LookupString(-337334869);
        Append4(text);
        return this;
    }

    public CodeWriter Append11(Vector2D value) {
        Append7(value.X);
        Append7(value.Y);
        return this;
    }

    public CodeWriter Append9(AffineMatrix value) {
        Append7(value.GetA());
        Append7(value.GetB());
        Append7(value.GetC());
        Append7(value.GetD());
        Append7(value.GetE());
        Append7(value.GetF());
        return this;
    }

    public CodeWriter Append8(byte[] value) {
        string text = Convert.ToBase64String(value);
        Append4(text);
        return this;
    }

    private CodeWriter AppendList<T>(List<T> items, Func<T, CodeWriter> appendItem) {
        // The count comes first so a reader knows how many items follow; for a nested list
        // {{1,2},{3}} the tokens are 2, 2, 1, 2, 1, 3.
        Append5(items.Count);
        foreach (T item in items) {
            appendItem(item);
        }
        return this;
    }

    public CodeWriter Append12(List<Vector2D> values) {
        return AppendList<Vector2D>(values, Append11);
    }

    public CodeWriter Append12(List<string> values) {
        return AppendList<string>(values, Append4);
    }

    public CodeWriter Append12(List<uint> values) {
        return AppendList<uint>(values, Append3);
    }

    public CodeWriter Append12(List<ushort> values) {
        return AppendList<ushort>(values, Append2);
    }

    public CodeWriter Append12(List<int> values) {
        return AppendList<int>(values, Append5);
    }

    private CodeWriter AppendDictionary<TKey, TValue>(Dictionary<TKey, TValue> items, Func<TKey, CodeWriter> appendKey, Func<TValue, CodeWriter> appendValue) {
        // The count is of tokens, not entries, so three pairs write 6 followed by six tokens in
        // the dictionary's enumeration order.
        Append5(items.Count * 2);
        foreach (KeyValuePair<TKey, TValue> pair in items) {
            appendKey(pair.Key);
            appendValue(pair.Value);
        }
        return this;
    }

    public CodeWriter Append13(Dictionary<string, string> values) {
        return AppendDictionary<string, string>(values, Append4, Append4);
    }

    public CodeWriter Append12(List<List<int>> values) {
        return AppendList<List<int>>(values, Append12);
    }

    public CodeWriter Append12(List<List<Vector2D>> values) {
        return AppendList<List<Vector2D>>(values, Append12);
    }

    public CodeWriter Append12(List<List<List<Vector2D>>> values) {
        return AppendList<List<List<Vector2D>>>(values, Append12);
    }

    public CodeWriter EndLine() {
        // TrimEnd removes the trailing tab left by the last Append.
        lines.Add(line.ToString().TrimEnd());
        line.Clear();
        return this;
    }

    public CodeWriter InsertLine(int index) {
        // Unlike EndLine, the text is not trimmed, so its trailing tab stays; index must lie
        // between 0 and the line count or List.Insert throws.
        lines.Insert(index, line.ToString());
        line.Clear();
        return this;
    }

    public List<string> GetLines() {
        // Returns the live list rather than a copy, so later EndLine, InsertLine and FilterLines
        // calls show through it.
        return lines;
    }

    public CodeWriter Stash() {
        stashed = line.ToString();
        line.Clear();
        return this;
    }

    public CodeWriter Restore() {
        line.Clear();
        // Whatever is in the buffer is discarded, and because the stash is then emptied, a second
        // Restore leaves an empty buffer.
        line.Append(stashed);
        stashed = string.Empty;
        return this;
    }

    public CodeWriter Reset() {
        line.Clear();
        return this;
    }

    public void FilterLines() {
        // Filtering into a new list and refilling the old one keeps the same list instance that
        // GetLines handed out.
        List<string> kept = lines.Where(text =>
            !text.Contains(ResourceStrings.LookupString(-337285245))
            && !text.StartsWith(ResourceStrings.LookupString(-337285129))
            && !text.StartsWith(ResourceStrings.LookupString(-337285141))
            && !text.StartsWith(ResourceStrings.LookupString(-337285153))).ToList();
        lines.Clear();
        lines.AddRange(kept);
    }
}

/*
 * Reads delimited records line by line from a TextReader into a list supplied by the caller,
 * reusing the list's slots. For each field, ReadRecord picks ReadQuotedField when the field starts
 * with the Second() character, and otherwise ReadField, which scans to the next First() character.
 * The three methods share line and position as one cursor. A quoted field may pull further lines
 * from the reader and joins them with Environment.NewLine. Blank lines are handled according to
 * BlankLineMode, and Dispose disposes the reader, including one passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class CsvRecordReader : CharBuffer, IDisposable
{
    public CsvRecordReader(TextReader csv, BlankLineMode options = BlankLineMode.Default)
    {
        this.reader = csv;
        this.blankLineMode = options;
    }
    /// <summary>
    /// Opens a StreamReader over the file, which this instance then owns and disposes.
    /// </summary>
    public CsvRecordReader(string filename, BlankLineMode options = BlankLineMode.Default)
    {
        this.reader = new StreamReader(filename);
        this.blankLineMode = options;
    }
    /// <summary>
    /// Returns false at end of input, or on a blank line under SkipOrStop; otherwise it fills
    /// record and returns true, overwriting existing entries and removing any extra ones.
    /// </summary>
    public bool ReadRecord(List<string> record)
    {
        if (record == null)
        {
            throw new ArgumentNullException(StringPool.GetString(744477649));
        }
        for (; ; )
        {
            this.line = this.reader.ReadLine();
            this.position = 0;
            if (this.line == null)
            {
                return false;
            }
            // A blank line under UseEmpty, or under an unlisted mode, falls through and is parsed
            // as one empty field; Default yields an empty record and SkipEmpty reads on.
            if (this.line.Length == 0)
            {
                switch (this.blankLineMode)
                {
                    case BlankLineMode.SkipEmpty:
                        continue;
                    default:
                    case BlankLineMode.UseEmpty:
                        break;
                    case BlankLineMode.Default:
                        record.Clear();
                        return true;
                    case BlankLineMode.SkipOrStop:
                        return false;
                }
            }
            break;
        }
        int fieldIndex = 0;
        for (; ; )
        {
            string text;
            // A field counts as quoted only when Second() is its very first character; a Second()
            // later in a field stays literal.
            if (this.position < this.line.Length && this.line[this.position] == this.Second())
            {
                text = this.ReadQuotedField();
            }
            else
            {
                text = this.ReadField();
            }
            if (fieldIndex < record.Count)
            {
                record[fieldIndex] = text;
            }
            else
            {
                record.Add(text);
            }
            fieldIndex++;
            // ReadQuotedField leaves line null when input ends inside an open quote, which ends
            // the record.
            if (this.line == null)
            {
                break;
            }
            // Position at line end means no separator followed; otherwise position sits on a
            // separator and is stepped past. For example, with a separator after "a" and nothing
            // more, the next pass reads an empty field, giving ["a", ""].
            if (this.position == this.line.Length)
            {
                break;
            }
            this.position++;
        }
        // Drops entries left over from an earlier, longer record.
        if (fieldIndex < record.Count)
        {
            record.RemoveRange(fieldIndex, record.Count - fieldIndex);
        }
        return true;
    }
    private string ReadQuotedField()
    {
        // Skips the opening quote character.
        this.position++;
        StringBuilder result = new StringBuilder();
        for(;;)
        {
            // Reaching line end inside quotes continues the field on the next line; if input ends
            // there, the partial text is returned with line set to null.
            if (this.position == this.line.Length)
            {
                this.line = this.reader.ReadLine();
                this.position = 0;
                if (this.line == null)
                {
                    return result.ToString();
                }
                result.Append(Environment.NewLine);
                continue;
            }
            // With Q standing for the Second() character, a doubled QQ adds one literal Q and a
            // single Q closes the field, so QaQQbQ reads as aQb.
            if (this.line[this.position] == this.Second())
            {
                int nextPosition = this.position + 1;
                if (nextPosition >= this.line.Length || this.line[nextPosition] != this.Second())
                {
                    break;
                }
                this.position++;
            }
            result.Append(this.line[this.position++]);
        }
        // Position is still on the closing quote here, so this steps past it and appends any text
        // up to the next separator; QabQcd reads as abcd, with position left on the separator or
        // line end.
        if (this.position < this.line.Length)
        {
            this.position++;
            result.Append(this.ReadField());
        }
        return result.ToString();
    }
    private string ReadField()
    {
        int startIndex = this.position;
        // No separator found means the field runs to the end of the line; a separator right at the
        // start gives an empty field.
        this.position = this.line.IndexOf(this.First(), this.position);
        if (this.position == -1)
        {
            this.position = this.line.Length;
        }
        if (this.position > startIndex)
        {
            return this.line.Substring(startIndex, this.position - startIndex);
        }
        return string.Empty;
    }
    public void Dispose()
    {
        this.reader.Dispose();
    }
    private TextReader reader;
    private string line;
    private int position;
    private BlankLineMode blankLineMode;
}

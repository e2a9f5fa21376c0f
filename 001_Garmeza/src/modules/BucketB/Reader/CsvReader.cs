using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A CSV reader for reading fields from a CSV file.
/// Fields can be quoted, in which case they can contain delimiters and line breaks.
/// </summary>
internal sealed class CsvReader : CharPair, IDisposable
{
    /// <summary>
    /// Track the open file.
    /// </summary>
    private TextReader reader;

    /// <summary>
    /// Track the current line as text.
    /// </summary>
    private string currentLine = null;

    /// <summary>
    /// Track the current position inside the text line.
    /// </summary>
    private int position = 0;

    /// <summary>
    /// Track the settings for reading files.
    /// </summary>
    private EmptyLineMode emptyLineMode = EmptyLineMode.ReturnEmpty;

    /// <summary>
    /// Create a reader for a stream and add any delemiter settings.
    /// </summary>
    /// <param name="stream">The stream to read from.</param>
    /// <param name="settings">Any reader settings.</param>
    public CsvReader(TextReader stream, EmptyLineMode settings = EmptyLineMode.ReturnEmpty)
    {
        this.reader = stream;
        this.emptyLineMode = settings;
    }
    /// <summary>
    /// Create a reader for a file and add any delemiter settings.
    /// </summary>
    /// <param name="filePath">The full file path to read from.</param>
    /// <param name="settings">Any reader settings.</param>
    public CsvReader(string filePath, EmptyLineMode settings = EmptyLineMode.ReturnEmpty)
    {
        this.reader = new StreamReader(filePath);
        this.emptyLineMode = settings;
    }
    /// <summary>
    /// Read the next line from the stream and place them in a list of stings
    /// where each index is the parsed field from the line.
    /// <paramref name="fields"/> is a list to clear and fill.
    /// </summary>
    /// <returns>Flag to inidicate if the stream still contains lines.</returns>
    public bool ReadFields(List<string> fields)
    {
        if (fields == null)
        {
            throw new ArgumentNullException(ResourceStrings.LookupString(-337307490));
        }
        for (;;)
        {
            this.currentLine = this.reader.ReadLine();
            this.position = 0;
            if (this.currentLine == null)
            {
                return false;
            }
            if (this.currentLine.Length == 0)
            {
                switch (this.emptyLineMode)
                {
                    case EmptyLineMode.Skip:
                        continue;
                    case EmptyLineMode.ReturnEmpty:
                        fields.Clear();
                        return true;
                    case EmptyLineMode.Stop:
                        return false;
                }
            }
            break;
        }
        int count = 0;
        while (true)
        {
            string item = (this.position < this.currentLine.Length && this.currentLine[this.position] == this.GetSecond()) ? this.ReadQuotedField() : this.ReadUnquotedField();
            if (count < fields.Count)
            {
                fields[count] = item;
            }
            else
            {
                fields.Add(item);
            }
            count++;
            if (this.currentLine == null || this.position == this.currentLine.Length)
            {
                break;
            }
            this.position++;
        }
        if (count < fields.Count)
        {
            fields.RemoveRange(count, fields.Count - count);
        }
        return true;
    }
    /// <summary>
    /// Read a field between two quote characters.
    /// Doubled quote characters are read as escaped text.
    /// </summary>
    private string ReadQuotedField()
    {
        this.position++;
        StringBuilder stringBuilder = new StringBuilder();
        for (;;)
        {
            if (this.position == this.currentLine.Length)
            {
                this.currentLine = this.reader.ReadLine();
                this.position = 0;
                if (this.currentLine == null)
                {
                    return stringBuilder.ToString();
                }
                stringBuilder.Append(Environment.NewLine);
                continue;
            }
            if (this.currentLine[this.position] == this.GetSecond())
            {
                int next = this.position + 1;
                if (next >= this.currentLine.Length || this.currentLine[next] != this.GetSecond())
                {
                    break;
                }
                this.position++;
            }
            stringBuilder.Append(this.currentLine[this.position++]);
        }
        if (this.position < this.currentLine.Length)
        {
            this.position++;
            stringBuilder.Append(this.ReadUnquotedField());
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Move up to the next delimiter and grab text from the start to that position.
    /// </summary>
    private string ReadUnquotedField()
    {
        int start = this.position;
        this.position = this.currentLine.IndexOf(this.GetFirst(), this.position);
        if (this.position == -1)
        {
            this.position = this.currentLine.Length;
        }
        string result;
        if (this.position > start)
        {
            result = this.currentLine.Substring(start, this.position - start);
        }
        else
        {
            result = string.Empty;
        }
        return result;
    }
    /// <summary>
    /// Close the open stream.
    /// </summary>
    public void Dispose()
    {
        this.reader.Dispose();
    }
}

/*
 * Writes delimited rows to a TextWriter, using the separator from CharBuffer's First() and the
 * quote character from Second(). A field containing none of the Chars set is written unchanged.
 * Any other field has backslash-escaped quotes replaced with doubled quotes and is written through
 * the cached quote format. Dispose disposes the writer passed in or the StreamWriter opened on the
 * path.
 */
using System;
using System.IO;
using System.Collections.Generic;

#nullable enable

internal sealed class CsvWriter : CharBuffer, IDisposable
{
    private TextWriter? writer;
    private string? escapedQuote;
    private string? doubledQuote;
    private string? quotedFormat;

    public CsvWriter(TextWriter writer)
    {
        this.writer = writer;
    }

    public CsvWriter(string path)
    {
        this.writer = new StreamWriter(path);
    }

    public void WriteRow(IEnumerable<string> fields)
    {
        if (fields == null) throw new ArgumentNullException(nameof(fields));

        if (this.escapedQuote == null || this.escapedQuote[0] != Second())
        {
            this.escapedQuote = string.Format("\\{0}", Second());
            this.doubledQuote = string.Format("{0}{0}", Second());
            this.quotedFormat = string.Format("\"{0}\"", Second());
        }

        bool needComma = false;
        foreach (string field in fields)
        {
            // The separator goes before every field but the first, so three fields give two
            // separators.
            if (needComma)
                this.writer!.Write(First());

            needComma = true;

            if (field.IndexOfAny(Chars) == -1)
            {
                // No special characters found, write without any escaping
                this.writer!.Write(field);
                continue;
            }

            this.writer!.Write(this.quotedFormat!, field.Replace(this.escapedQuote!, this.doubledQuote!));
        }

        // The line ends even when fields is empty, which writes a blank row.
        this.writer!.WriteLine();
    }

    public void Dispose()
    {
        this.writer!.Dispose();
    }
}

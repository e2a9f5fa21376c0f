/*
 * Writes delimited text records to a TextWriter, either one passed in or a StreamWriter opened on
 * a path. Fields are joined by GetFirst(), and any field containing a character from chars is
 * wrapped by quotedFormat, with its quote characters escaped.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 区切り文字形式のファイルを書き込む
/// </summary>
internal sealed class CsvWriter : CharPair, IDisposable
{
    // 書込先
    private TextWriter writer;

    // 囲み文字
    private string quote;

    // エスケープした囲み文字
    private string escapedQuote;

    // 囲み文字で囲む書式
    private string quotedFormat;

    public CsvWriter(TextWriter writer)
    {
        this.writer = writer;
    }

    public CsvWriter(string path)
    {
        // Disposing this object also disposes the writer it was given.
        writer = new StreamWriter(path);
    }

    /// <summary>
    /// 1行分の項目を書き込む
    /// </summary>
    /// <param name="fields">項目一覧</param>
    public void WriteRecord(IEnumerable<string> fields)
    {
        if (fields == null)
        {
            throw new ArgumentNullException(ResourceStrings.LookupString(-337307503));
        }

        // The three quote strings are built lazily and rebuilt only when the first character of
        // quote differs from GetSecond().
        if (quote == null || quote[0] != GetSecond())
        {
            quote = string.Format(ResourceStrings.LookupString(-337315853), GetSecond());
            escapedQuote = string.Format(ResourceStrings.LookupString(-337307516), GetSecond());
            quotedFormat = string.Format(ResourceStrings.LookupString(-337307399), GetSecond());
        }

        bool first = true;
        foreach (string field in fields)
        {
            if (!first)
            {
                writer.Write(GetFirst());
            }
            first = false;

            // A null element in fields throws a NullReferenceException here.
            if (field.IndexOfAny(chars) == -1)
            {
                writer.Write(field);
            }
            else
            {
                writer.Write(quotedFormat, field.Replace(quote, escapedQuote));
            }
        }
        // An empty sequence still writes a line break.
        writer.WriteLine();
    }

    public void Dispose()
    {
        writer.Dispose();
    }
}

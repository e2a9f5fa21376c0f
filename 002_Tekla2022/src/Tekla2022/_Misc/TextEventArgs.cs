/*
 * Event arguments carrying one text string, read back through GetText.
 */
using System;

public sealed class TextEventArgs : EventArgs
{
    private readonly string text;

    public TextEventArgs(string log)
    {
        text = log;
    }

    public string GetText()
    {
        return text;
    }
}

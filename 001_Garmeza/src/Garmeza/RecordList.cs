/*
 * Holds Vector2D2 points and joins their formatted coordinates into text, one point per line.
 */
using System.Collections.Generic;

[SchemaVersion(1)]
[Payload(0)]
internal sealed class RecordList : List<Vector2D2>
{
    public string JoinValues(int digits)
    {
        string text = string.Empty;
        foreach (Vector2D2 current in this)
        {
            // Every line ends with a newline, including the last; an empty list yields an empty
            // string.
            text = text + current.FormatCoordinates(digits) + "\n";
        }
        return text;
    }
}

/// <summary>
/// What CsvRecordReader.ReadRecord does with a blank line.
/// </summary>
internal enum BlankLineMode
{
    /// <summary> A blank line is a record without fields. </summary>
    Default,
    /// <summary> A blank line is a record of one empty field. </summary>
    UseEmpty,
    /// <summary> Blank lines are skipped. </summary>
    SkipEmpty,
    /// <summary> A blank line ends the reading, as the end of the file does. </summary>
    SkipOrStop
}

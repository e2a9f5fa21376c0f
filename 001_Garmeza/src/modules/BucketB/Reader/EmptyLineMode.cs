/// <summary> What CsvReader does with an empty line: hand back an empty row (the default), skip it, or stop reading. </summary>
public enum EmptyLineMode
{
    ReturnEmpty = 0,
    Skip,
    Stop
}

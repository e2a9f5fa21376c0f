/// <summary>
/// Button sets for notice boxes; value 2 is not defined here.
/// </summary>
public enum MessageBoxButtons {
    OK = 0,
    OKCancel = 1,
    YesNoCancel = 3,
    YesNo = 4,
}

/// <summary>
/// Holds an operation's outcome as a success flag plus a message, both freely settable and unset
/// until assigned.
/// </summary>
internal class OperationResult : ListingBase
{
    private bool success;

    private string message;

    public bool Success
    {
        get { return this.success; }
        set { this.success = value; }
    }

    public string Message
    {
        get { return this.message; }
        set { this.message = value; }
    }
}

/// <summary>
/// Error whose message is never null, always using the AccessViolation code.
/// </summary>
sealed class ConfigKeys : GenerationException
{
    private static readonly string NotAvailable = "N/A";

    public ConfigKeys(string message)
        : base(message ?? NotAvailable, ErrorCode2.AccessViolation)
    {
    }
}

sealed class ConfigKeys : GenerationException
{
    private static readonly string NotAvailable = "N/A";
}

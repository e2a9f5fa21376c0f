/*
 * Severity levels from Low at 0, the default, to VeryCritical at 4.
 */
namespace PluginCore.RPC
{
    public enum SeverityEnum
    {
        Low = 0,
        Moderate = 1,
        High = 2,
        Critical = 3,
        VeryCritical = 4,
    }

}

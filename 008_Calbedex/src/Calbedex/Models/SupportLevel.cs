/*
 * Four support states, from Supported down to NoConfig, with Supported as the zero default.
 */
namespace ChangeSummary
{
    internal enum SupportLevel
    {
        Supported,
        Deprecated, 
        Unsupported,
        NoConfig
    }

}

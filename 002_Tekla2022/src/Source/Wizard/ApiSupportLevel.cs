/*
 * API support levels. Supported is 0, so an unset value reads as Supported.
 */
namespace Wizard
{
    internal enum ApiSupportLevel
    {
        Supported = 0,
        Deprecated = 1,
        Unsupported = 2,
        NoConfig = 3,
    }
}

/*
 * Box levels from None to Pro, numbered 1 to 5; zero names none.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum BoxLevelEnum
    {
        None = 1,
        Linked = 2,
        Light = 3,
        Standard = 4,
        Pro = 5
    }
}

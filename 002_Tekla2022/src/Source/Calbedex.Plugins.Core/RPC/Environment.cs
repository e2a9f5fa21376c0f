/*
 * Deployment environments by fixed number; None is 0, the value of an unset field.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum Environment
    {
        None = 0,
        Prod = 1,
        Dev = 2,
        Local = 3,
        LocalDev = 4,
        LocalProd = 5,
        DevSds = 6,
        Stage = 7,
        Regression = 8,
        Hotfix = 9,
    }
}

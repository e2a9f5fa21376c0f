/*
 * Holds a client version as a list of integer numbers.
 */
namespace Calbedex.Plugins.Core.RPC
{
    using System.Collections.Generic;

    public class VersionParser
    {
        public List<int> ClientVersionNumbers;
    }
}

using System;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Shared
{
    /// <summary>
    /// Used while other legacy functionality sits on top of int ids, this class allows for safe casting of the 'rpc_id'.
    /// 
    /// Computationally, the performance impact of this solution is a non-factor.
    /// So long as the rpc_id does not overflow the integer type, this will prove to be a satisfactory solution.
    /// </summary>
    public static class BimIdConversionCompatibity
    {
        public static int SafeRpcIdToInt(RPC_ID rpcId)
        {
            return SafeLongToInt(rpcId.ToLong());
        }

        public static int SafeLongToInt(this long l)
        {
            if (l > int.MaxValue || l < int.MinValue)
                throw new OverflowException(
                    $"FATAL BIM ID CONVERSION ERROR: The long value {l} cannot be safely converted to an int.");
            
            return (int) l;
        }
        
        public static long SafeToLong(int i) => i;
        public static RPC_ID SafeToRpcId(int i) => (RPC_ID)i;
    }
}

namespace Calbedex.Plugins.Core.Upload.RPC.Models;

/// <remarks>
/// This class is used to make serializable the KeyValuePair type.
/// </remarks>
internal class KeyValueRPC_IDObject
{
    public object Value { get; set; }
    public EntityId Key { get; set; }

    public override string ToString()
    {
        return Value as string;
    }
}

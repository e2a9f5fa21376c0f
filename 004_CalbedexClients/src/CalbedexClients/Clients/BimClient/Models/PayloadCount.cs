/*
 * Immutable count whose value CreateUploadSlots passes to the client.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class PayloadCount
    {
        public int Count { get; }

        public PayloadCount(int count)
        {
            Count = count;
        }
    }
}

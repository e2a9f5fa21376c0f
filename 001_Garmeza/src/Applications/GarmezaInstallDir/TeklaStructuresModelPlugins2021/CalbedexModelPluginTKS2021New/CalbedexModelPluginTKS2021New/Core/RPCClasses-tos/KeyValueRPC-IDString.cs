/*
 * Pairs an EntityId key with a string value in a mutable class; both properties pass straight
 * through to their fields, and Value stays null until assigned.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueRPC_IDString
    {
        public EntityId Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        private EntityId key;

        private string value;
    }
}

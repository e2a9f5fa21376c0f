/*
 * Pairs an int key with a string value; Key starts at 0 and Value at null, and both setters store
 * their input without checks.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueSharedIntString
    {
        public int Key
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

        private int key;

        private string value;
    }
}

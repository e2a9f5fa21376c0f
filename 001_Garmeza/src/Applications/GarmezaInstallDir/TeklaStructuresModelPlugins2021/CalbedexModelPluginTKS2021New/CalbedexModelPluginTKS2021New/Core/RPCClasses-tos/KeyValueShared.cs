/*
 * Pairs a string key with a string value with no checks, so null, empty or repeated keys are
 * stored as given, and a List of these pairs keeps duplicates.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueShared
    {
        public string Key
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

        private string key;

        private string value;
    }
}

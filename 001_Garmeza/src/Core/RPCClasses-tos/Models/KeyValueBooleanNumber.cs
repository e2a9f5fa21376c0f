/*
 * Pairs a bool key with an int value. The only constructor takes both values, so the type has no
 * parameterless constructor, and it assigns them through the properties, which store them
 * unchanged.
 */
namespace Calbedex.Plugins.Core.RPC.Models
{
    public class KeyValueBooleanNumber
    {
        public KeyValueBooleanNumber(bool key, int value)
        {
            this.Key = key;
            this.Value = value;
        }

        public bool Key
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

        public int Value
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

        private bool key;

        private int value;
    }
}

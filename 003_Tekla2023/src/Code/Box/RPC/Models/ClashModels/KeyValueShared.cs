/*
 * A plain pair of a string key and a string value.
 */
using System.Windows.Markup;

namespace PluginCore.RPC.Models
{
    public class KeyValueShared
    {
        public string Key;
        public string Value;
    }
}

/*
 * Same shape as KeyValueShared: one string key and one string value.
 */
namespace PluginCore.RPC
{
    public class KeyValueStringString
    {
        public string Key { get; set; }
        public string Value { get; set; }

    }
}

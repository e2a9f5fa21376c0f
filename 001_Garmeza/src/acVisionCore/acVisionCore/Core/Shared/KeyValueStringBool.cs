/*
 * Internal pair of a string key and a boolean value.
 */
namespace Calbedex.Plugins.Core.Shared.Models
{
    internal class KeyValueStringBool
    {
        public string Key { get; set; }
        public bool Value { get; set; }
    }
}

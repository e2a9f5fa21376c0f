/*
 * Mutable string key and value pair used in comment models.
 */
namespace Calbedex.Plugins.Core.Comments.Models {
    internal class KeyValueShared {
        public string Key;
        public string Value;
    }
}

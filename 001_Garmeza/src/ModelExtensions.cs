/*
 * Converts between KeyValueItem and KeyValueStringString in both directions, copying Key and Value
 * unchanged. Null maps to null either way.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;

static class ModelExtensions
{
    internal static KeyValueStringString ToKeyValue(this KeyValueItem item)
    {
        if (item == null)
        {
            return null;
        }
        return new KeyValueStringString(item.Key, item.Value);
    }

    internal static KeyValueItem FromKeyValue(this KeyValueStringString pair)
    {
        if (pair == null)
        {
            return null;
        }
        KeyValueItem item = new KeyValueItem();
        item.Key = pair.Key;
        item.Value = pair.Value;
        return item;
    }
}

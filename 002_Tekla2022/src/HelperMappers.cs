/*
 * Converts between KeyValueEntry and KeyValueStringString in both directions by carrying over Key
 * and Value. A null input returns null instead of throwing, so both methods can be applied to
 * optional values.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;

internal static class KeyValueExtensions 
{
    internal static KeyValueStringString ToStringPair(this KeyValueEntry p_KeyValueEntry)
    {
        if (p_KeyValueEntry == null)
        {
            return null;
        }

        return new KeyValueStringString(p_KeyValueEntry.Key,p_KeyValueEntry.Value);
    }

    internal static KeyValueEntry ToKeyValueNode(this KeyValueStringString p_KeyValueStringString)
    {
        if (p_KeyValueStringString == null)
        {
            return null;
        }

        // The object initializer needs KeyValueEntry to have a parameterless constructor and
        // settable Key and Value.
        return new KeyValueEntry()
        {
            Key = p_KeyValueStringString.Key,
            Value = p_KeyValueStringString.Value
        };
    }
}
